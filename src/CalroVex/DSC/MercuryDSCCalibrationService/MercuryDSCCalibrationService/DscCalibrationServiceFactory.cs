/*
 * Builds DscCalibrationService and hands it out only as IDscCalibrationService. The instrument,
 * test service and execution service pass through unchanged; the example passes null for the
 * execution service.
 */
using CalroVex.MercuryCommonExecutionService;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.MercuryDSCCalibrationService
{
    /// <summary>
    /// The way in to the DSC calibration service
    /// </summary>
    public static class DscCalibrationServiceFactory
    {
        public static IDscCalibrationService Create(IMercuryInstrument instrument, ITestService testService,
                                                    IExecutionService executionService)
        {
            return new DscCalibrationService(instrument, testService, executionService);
        }
    }
}
