// Stand-in for the DSC instrument's controller (the device that holds the instrument's files).
// It is not the instrument: it keeps the files written to it in a folder and hands them back.
using System;
using System.IO;
using CalroVex.InstrumentMercuryTypes.Actions.Commands;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.Stubs
{
    public class DscDeviceStandIn : IMercuryDevice
    {
        private readonly string _folder;

        public DscDeviceStandIn(string folder)
        {
            _folder = folder;
        }

        public InstrumentCommandResult WriteFile(string fileName, byte[] data)
        {
            try
            {
                Directory.CreateDirectory(_folder);
                File.WriteAllBytes(Path.Combine(_folder, fileName), data);
                return InstrumentCommandResult.NoError;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return InstrumentCommandResult.WriteFailed;
            }
        }

        public byte[] ReadFile(string fileName)
        {
            var path = Path.Combine(_folder, fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
