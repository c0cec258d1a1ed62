/*
 * Carries a file name and a byte buffer that the caller fills through Data. Execute copies the
 * buffer into an array and passes it to the device's WriteFile. DSCInstrument.SendCommand then
 * stores the outcome in Result.
 */
using System.Collections.Generic;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypes.Actions.Commands
{
    /// <summary>
    /// Writes Data into the named file on the instrument
    /// </summary>
    public class MercuryWriteFileCommand : MercuryCommand
    {
        private readonly List<byte> _data = new List<byte>();

        public MercuryWriteFileCommand(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public List<byte> Data
        {
            get { return _data; }
        }

        public override InstrumentCommandResult Execute(IMercuryDevice device)
        {
            // ToArray takes a copy at the moment of the call, so bytes added to Data afterwards
            // are not sent.
            return device.WriteFile(FileName, Data.ToArray());
        }
    }
}
