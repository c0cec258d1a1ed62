using System.ComponentModel;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Base of the nodes (boards) of an instrument
    /// </summary>
    public abstract class MercuryNode : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copied first so that a handler removed after the null check is never called as null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
