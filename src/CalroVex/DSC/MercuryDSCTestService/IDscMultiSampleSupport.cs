using CalroVex.InstrumentSupport.TrayAndPans;

namespace CalroVex.MercuryDSCTestService
{
    /// <summary>
    /// The samples B and C of a test on a multi-sample DSC
    /// </summary>
    public interface IDscMultiSampleSupport
    {
        Pan SamplePan { get; }
        Pan SampleBPan { get; }
        Pan SampleCPan { get; }
        int SampleBPanNumber { get; set; }
        int SampleCPanNumber { get; set; }
        string SampleBName { get; set; }
        string SampleCName { get; set; }
    }
}
