/*
 * Procedure kinds a test can run; DSCInstrument adds modulation signals only for
 * TemperatureModulatedCalibration.
 */
namespace CalroVex.MercuryCommonTestService.Enums
{
    public enum MercuryProcedureType
    {
        CellConditioning,
        BaselineCycle,
        StabilizationCal,
        DSCTzero,
        Idle,
        MfrBaselineCorrection,
        DSCT1Calibration,
        KCellCal,
        KCellVer,
        TempCal,
        TempVer,
        DirectHeat,
        TemperatureModulatedCalibration
    }
}
