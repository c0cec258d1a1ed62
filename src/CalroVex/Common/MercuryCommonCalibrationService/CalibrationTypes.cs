/*
 * Calibration kinds passed to SelectCalibrationType.
 */
namespace CalroVex.MercuryCommonCalibrationService
{
    public enum CalibrationTypes
    {
        Sample
    }
}
