using System;

namespace CalroVex.InstrumentSupport
{
    /// <summary>
    /// An item that the user keeps for the instrument, such as a calibration standard (Indium)
    /// </summary>
    [Serializable]
    public class InstrumentItemBase
    {
        public InstrumentItemBase(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; set; }
    }
}
