/*
 * The outcome of a device write, stored on MercuryCommand.Result.
 */
namespace CalroVex.InstrumentMercuryTypes.Actions.Commands
{
    public enum InstrumentCommandResult
    {
        NoError,
        WriteFailed
    }
}
