/*
 * The status passed to CreateTest; DscTest keeps it read-only.
 */
namespace CalroVex.MercuryCommonTestService.Enums
{
    public enum MercuryTestStatus
    {
        MercuryReadyForNextStep
    }
}
