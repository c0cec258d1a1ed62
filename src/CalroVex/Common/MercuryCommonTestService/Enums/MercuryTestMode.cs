/*
 * Test modes; a new DscTest starts in Default, the zero value.
 */
namespace CalroVex.MercuryCommonTestService.Enums
{
    public enum MercuryTestMode
    {
        Default,
        Experiment
    }
}
