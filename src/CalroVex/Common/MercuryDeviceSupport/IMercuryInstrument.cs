using CalroVex.InstrumentMercuryTypes.Actions.Commands;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;

namespace CalroVex.MercuryDeviceSupport
{
    public interface IMercuryInstrument
    {
        CortexNode Cortex { get; }
        MercuryNode FEP { get; }

        /// <summary>
        /// Sends the command to the device and gives it back with its result
        /// </summary>
        T SendCommand<T>(T command) where T : MercuryCommand;

        /// <summary>
        /// A new procedure of that type with the signals that the instrument records
        /// </summary>
        MercuryProcedure GetProcedureOfType(MercuryProcedureType procedureType);
    }
}
