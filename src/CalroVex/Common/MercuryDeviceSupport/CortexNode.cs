using CalroVex.Utils.DataFileSupport;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// The main node of an instrument: it reads the device's files
    /// </summary>
    public class CortexNode : MercuryNode
    {
        private readonly IMercuryDevice _device;
        private string _coolerType;

        public CortexNode(IMercuryDevice device)
        {
            _device = device;
        }

        public string CoolerType
        {
            get { return _coolerType; }
            set
            {
                _coolerType = value;
                RaisePropertyChanged("CoolerType");
            }
        }

        /// <summary>
        /// Reads the file from the device into its Data; false when the device has no such file
        /// </summary>
        public bool ReadFile(MercuryFile file)
        {
            var data = _device.ReadFile(file.FileName);
            if (data == null)
                return false;
            file.Data.AddRange(data);
            return true;
        }
    }
}
