/*
 * Segment kinds; DscTest.ValidateTest checks ramps and isothermals differently.
 */
namespace CalroVex.MercuryCommonTestService.Model
{
    public enum SegmentType
    {
        Ramp,
        IsoThermal
    }
}
