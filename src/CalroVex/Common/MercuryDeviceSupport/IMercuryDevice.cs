using CalroVex.InstrumentMercuryTypes.Actions.Commands;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// The controller of an instrument, which holds its files
    /// </summary>
    public interface IMercuryDevice
    {
        InstrumentCommandResult WriteFile(string fileName, byte[] data);

        /// <summary>
        /// The file's bytes, or null when the device has no such file
        /// </summary>
        byte[] ReadFile(string fileName);
    }
}
