using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryDsc.Nodes
{
    /// <summary>
    /// The front-end processor of a DSC, which measures the heat flow
    /// </summary>
    public class DSCFepNode : MercuryNode
    {
        private string _heatFlowType;

        public string HeatFlowType
        {
            get { return _heatFlowType; }
            set
            {
                _heatFlowType = value;
                RaisePropertyChanged("HeatFlowType");
            }
        }
    }
}
