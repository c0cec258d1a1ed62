/*
 * Makes a DSC test also expose its reference pan and that pan's number.
 */
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryCommonTestService;

namespace CalroVex.MercuryDSCTestService
{
    public interface IDscTest : ITest
    {
        Pan ReferencePan { get; }
        int ReferencePanNumber { get; set; }
    }
}
