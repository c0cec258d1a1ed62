using System;

namespace CalroVex.InstrumentSupport.TrayAndPans
{
    [Serializable]
    public class Mass
    {
        /// <summary>
        /// In mg; 0 when not entered
        /// </summary>
        public double DoubleValue { get; set; }
    }
}
