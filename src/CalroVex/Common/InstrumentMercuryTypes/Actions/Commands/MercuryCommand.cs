using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypes.Actions.Commands
{
    public abstract class MercuryCommand
    {
        public InstrumentCommandResult Result { get; set; }

        /// <summary>
        /// Carries the command out on the device
        /// </summary>
        public abstract InstrumentCommandResult Execute(IMercuryDevice device);
    }
}
