/*
 * A DSC instrument over one device. The constructor fixes the cortex kind, and that kind alone
 * decides IsMultiSample. SendCommand runs a command against the device and stores the result on
 * the command. GetProcedureOfType builds a DscProcedure whose numbered signals depend on the cell
 * kind and the procedure type.
 */
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercuryDsc;
using CalroVex.InstrumentMercuryDsc.Nodes;
using CalroVex.InstrumentMercuryTypes.Actions.Commands;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryDSC
{
    /// <summary>
    /// A DSC instrument, talking to its device
    /// </summary>
    public class DSCInstrument : IMercuryInstrument, IDSCInstrument
    {
        private readonly IMercuryDevice _device;

        public DSCInstrument(IMercuryDevice device, bool isMultiSample)
        {
            _device = device;
            // Cortex is set only here, so IsMultiSample stays the same for the instrument's whole
            // life.
            Cortex = isMultiSample ? new DSCMultiSampleCortexNode(device) : new CortexNode(device);
            FEP = new DSCFepNode();
        }

        public CortexNode Cortex { get; private set; }

        public MercuryNode FEP { get; private set; }

        public bool IsMultiSample
        {
            get { return Cortex is DSCMultiSampleCortexNode; }
        }

        public T SendCommand<T>(T command) where T : MercuryCommand
        {
            // The same command object comes back, with its outcome in Result.
            command.Result = command.Execute(_device);
            return command;
        }

        public MercuryProcedure GetProcedureOfType(MercuryProcedureType procedureType)
        {
            // Starts from three base signals; a multi-sample cell adds two and modulated
            // calibration adds two more. No other procedure type changes the list.
            var signals = new List<string> { "Time", "Temperature", "Heat Flow" };
            if (IsMultiSample)
                signals.AddRange(new[] { "Heat Flow B", "Heat Flow C" });
            if (procedureType == MercuryProcedureType.TemperatureModulatedCalibration)
                signals.AddRange(new[] { "Modulated Temperature", "Reversing Heat Flow" });

            var procedure = new DscProcedure();
            // Signals are numbered from 1 in list order. For example, a multi-sample cell running
            // TemperatureModulatedCalibration gets Heat Flow B as 4, Heat Flow C as 5 and
            // Reversing Heat Flow as 7. The procedure has no segments yet.
            procedure.Signals = signals.Select((name, index) => new KeyValuePair<int, string>(index + 1, name)).ToArray();
            return procedure;
        }
    }
}
