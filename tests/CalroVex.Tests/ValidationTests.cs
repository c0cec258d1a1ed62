/*
 * Tests that the DSC calibration service re-checks its assigned test templates when instrument
 * settings change, and that choosing sample calibration turns on the cell-constant check. Each
 * test builds a new instrument and service through the base-class helpers.
 */
using System.Collections.Generic;
using CalroVex.InstrumentMercuryDsc.Nodes;
using CalroVex.MercuryCommonCalibrationService;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;
using Xunit;

namespace CalroVex.Tests
{
    public class ValidationTests : DscTestBase
    {
        [Fact]
        public void InstrumentChangeRevalidatesTheTemplates()
        {
            var instrument = NewInstrument();
            var service = NewService(instrument);
            var valid = Template(MercuryProcedureType.TempCal, "Indium");
            var tooHot = Template(MercuryProcedureType.TempCal, "Zinc", 800.0);
            var empty = Template(MercuryProcedureType.DirectHeat, "sapphire");
            // Clearing every segment leaves a procedure with no steps, which must be reported
            // invalid.
            empty.Procedure.Segments.Clear();
            service.TempCalTests = new List<ITest> { valid, tooHot };
            service.DirectCpTest = empty;

            // The asserts come after a cooler-type change, so validity is checked after an
            // instrument setting changes, not only when templates are assigned.
            instrument.Cortex.CoolerType = "RCS 90";
            Assert.True(valid.IsValid);
            Assert.False(tooHot.IsValid);
            Assert.False(empty.IsValid);

            ((RampSegment)tooHot.Procedure.Segments[1]).EndTemperature = 725.0;
            valid.Procedure.Segments[0].DoubleValue = -1.0;
            ((DSCFepNode)instrument.FEP).HeatFlowType = "T4P";
            Assert.True(tooHot.IsValid);
            Assert.False(valid.IsValid);
        }

        [Fact]
        public void SampleCalibrationChecksCellConstant()
        {
            var service = NewService(NewInstrument());

            service.SelectCalibrationType(CalibrationTypes.Sample);

            Assert.True(service.CellConstChecked);
        }
    }
}
