namespace CalroVex.MercuryCommonExecutionService
{
    /// <summary>
    /// The service that runs the tests on the instrument; the calibration services are handed it
    /// </summary>
    public interface IExecutionService
    {
    }
}
