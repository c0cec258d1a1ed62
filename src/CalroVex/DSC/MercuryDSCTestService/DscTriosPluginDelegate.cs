/*
 * Turns a DSC procedure type into the name shown for its test: some cases return fixed English
 * text, others a string read from the thermal resources, and every type not listed falls back to
 * the enum member's own name.
 */
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.MercuryDSCTestService
{
    /// <summary>
    /// What the DSC plug-in tells of its tests
    /// </summary>
    public class DscTriosPluginDelegate : ITriosPluginDelegate
    {
        public string GetTestTypeName(MercuryProcedureType testType)
        {
            switch (testType)
            {
                case MercuryProcedureType.CellConditioning:
                    return "Cell Conditioning";
                case MercuryProcedureType.BaselineCycle:
                    return "Baseline Cycle";
                case MercuryProcedureType.StabilizationCal:
                    return "MFG Stabilization";
                // Names taken from Resources can follow the resource culture, while the literal
                // strings in the other cases stay the same in every culture.
                case MercuryProcedureType.DSCTzero:
                    return Resources.Tzero;
                case MercuryProcedureType.MfrBaselineCorrection:
                    return "MFG Baseline";
                case MercuryProcedureType.DSCT1Calibration:
                    return "T1 Calibration";
                case MercuryProcedureType.KCellCal:
                    return Resources.CellConstantCalibration;
                case MercuryProcedureType.KCellVer:
                    return Resources.CellConstantVerification;
                case MercuryProcedureType.TempCal:
                    return Resources.TemperatureCalibration;
                case MercuryProcedureType.TempVer:
                    return Resources.TemperatureVerification;
                case MercuryProcedureType.DirectHeat:
                    return Resources.DirectHeatCapacity;
                case MercuryProcedureType.TemperatureModulatedCalibration:
                    return Resources.ReversingHeatCapacity;
                // Other procedure types come back through ToString as their member name, and an
                // undefined numeric value comes back as its digits, so the result is never null.
                default:
                    return testType.ToString();
            }
        }
    }
}
