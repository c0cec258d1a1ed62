using System;

namespace CalroVex.InstrumentSupport.TrayAndPans
{
    /// <summary>
    /// A pan on the tray, with its mass and the mass of the material in it
    /// </summary>
    [Serializable]
    public class Pan
    {
        private readonly Mass _panMass = new Mass();
        private readonly Mass _sampleMass = new Mass();

        public MercuryPanTypesEnum PanType { get; set; }

        public int PanNumber { get; set; }

        public Mass PanMass
        {
            get { return _panMass; }
        }

        public Mass SampleMass
        {
            get { return _sampleMass; }
        }
    }
}
