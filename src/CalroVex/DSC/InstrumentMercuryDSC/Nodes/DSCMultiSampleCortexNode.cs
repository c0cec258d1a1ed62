/*
 * A cortex node for a multi-sample cell, which adds flags for samples A, B and C. DSCInstrument
 * builds it when isMultiSample is true and reports IsMultiSample only while Cortex is of this
 * type. Each setter passes its property name to RaisePropertyChanged, even when the value does not
 * change. File reading stays with the base CortexNode through the same device.
 */
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryDsc.Nodes
{
    /// <summary>
    /// The cortex of a multi-sample DSC, with the samples that are in use
    /// </summary>
    public class DSCMultiSampleCortexNode : CortexNode
    {
        private bool _useSampleA;
        private bool _useSampleB;
        private bool _useSampleC;

        public DSCMultiSampleCortexNode(IMercuryDevice device)
            : base(device)
        {
        }

        public bool UseSampleA
        {
            get { return _useSampleA; }
            set
            {
                _useSampleA = value;
                RaisePropertyChanged("UseSampleA");
            }
        }

        public bool UseSampleB
        {
            get { return _useSampleB; }
            set
            {
                _useSampleB = value;
                RaisePropertyChanged("UseSampleB");
            }
        }

        public bool UseSampleC
        {
            get { return _useSampleC; }
            set
            {
                _useSampleC = value;
                RaisePropertyChanged("UseSampleC");
            }
        }
    }
}
