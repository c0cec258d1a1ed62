/*
 * Sample flags of a multi-sample procedure, implemented by DscProcedure.
 */
namespace CalroVex.InstrumentMercuryDsc
{
    public interface IDscProcedure
    {
        bool UseSampleA { get; set; }
        bool UseSampleB { get; set; }
        bool UseSampleC { get; set; }
    }
}
