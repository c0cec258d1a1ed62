using System.Collections.Generic;
using System.Windows.Forms;
using CalroVex.InstrumentMercuryDsc;
using CalroVex.InstrumentMercuryDsc.Nodes;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.ThermalResources.Properties;
using Xunit;

namespace CalroVex.Tests
{
    public class CheckForInputsTests : DscTestBase
    {
        [Fact]
        public void MissingMassAsksBeforeStarting()
        {
            // A zero sample mass counts as missing. Indium is the second TempCal template, so the
            // warning names it "(2)".
            var service = NewService(NewInstrument());
            var indium = Template(MercuryProcedureType.TempCal, "Indium");
            indium.SamplePan.SampleMass.DoubleValue = 0.0;
            service.TempCalTests = new List<ITest> { Template(MercuryProcedureType.TempCal, "Zinc"), indium };
            service.TempCalChecked = true;
            List<ITest> tests = null;

            // Answering No cancels the run, and StartCalibration then gives null.
            var dialogs = AnswerDialogs(DialogResult.No, () => tests = service.StartCalibration());
            Assert.Null(tests);
            Assert.Equal(new[] { Resources.NoWeightWarning + "|" + string.Format(Resources.MissingMaterialWeight, Resources.Temperature + "(2) " + Resources.Template) },
                         dialogs);

            // Answering Yes starts the run despite the missing mass: one dialog opens and both
            // templates come back.
            Assert.Single(AnswerDialogs(DialogResult.Yes, () => tests = service.StartCalibration()));
            Assert.Equal(2, tests.Count);

            indium.SamplePan.SampleMass.DoubleValue = 5.0;
            // Once the mass is set, no dialog opens, so the No answer is never used.
            Assert.Empty(AnswerDialogs(DialogResult.No, () => tests = service.StartCalibration()));
            Assert.Equal(2, tests.Count);
        }

        [Fact]
        public void SlowRampToHighTemperatureWarns()
        {
            var service = NewService(NewInstrument());
            // Ending at 600 at rate 20 gives no warning. The same end at rate 10 below does warn,
            // so the check depends on the rate as well as the end temperature.
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire", 600.0, 20.0);
            service.TzeroTests = new List<ITest> { tzero, tzero };
            service.TzeroChecked = true;
            List<ITest> tests = null;

            Assert.Empty(AnswerDialogs(DialogResult.No, () => tests = service.StartCalibration()));
            Assert.NotNull(tests);

            // Segments[1] is the ramp Template adds, and its DoubleValue is the ramp rate.
            tzero.Procedure.Segments[1].DoubleValue = 10.0;
            var dialogs = AnswerDialogs(DialogResult.No, () => tests = service.StartCalibration());
            Assert.Equal(new[] { Resources.HighTemperatureWarning + "|" + Resources.HighTemperatureTzeroCheck }, dialogs);
            Assert.Null(tests);

            // Continuing past the warning is logged, and both Tzero runs are returned.
            var log = Log(() => AnswerDialogs(DialogResult.Yes, () => tests = service.StartCalibration()));
            Assert.Contains("User continued TZero calibration even though warned about high temperature.", log);
            Assert.Equal(2, tests.Count);
        }

        [Fact]
        public void MultiSampleListsEveryMissingMassInOneDialog()
        {
            // On a multi-sample instrument, every missing mass from every checked step goes into
            // one dialog. The entries are joined by ", " and use the DSC wording, and the TempCal
            // entry is counted from 1.
            var instrument = NewInstrument(true);
            var cortex = (DSCMultiSampleCortexNode)instrument.Cortex;
            cortex.UseSampleA = cortex.UseSampleB = true;
            var service = NewService(instrument);
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            tzero.ReferencePan.SampleMass.DoubleValue = 0.0;
            service.TzeroTests = new List<ITest> { tzero, tzero };
            var zinc = Template(MercuryProcedureType.TempCal, "Zinc");
            ((DscProcedure)zinc.Procedure).UseSampleB = true;
            zinc.SampleBPan.SampleMass.DoubleValue = 0.0;
            service.TempCalTests = new List<ITest> { zinc };
            service.DirectCpTest = Template(MercuryProcedureType.DirectHeat, "sapphire");
            service.DirectCpTest.ReferencePan.PanMass.DoubleValue = 0.0;
            service.TzeroChecked = service.TempCalChecked = service.DirectCpChecked = service.InT4PMode = true;

            var dialogs = AnswerDialogs(DialogResult.No, () => service.StartCalibration());

            var missing = string.Join(", ", Resources.Tzero + " " + Resources.Reference + " " + Resources.Mass,
                                      Resources.TemperatureCalibration + "(1) " + Resources.SampleBMass,
                                      Resources.DirectHeatCapacity + " " + Resources.SReferencePanMass);
            Assert.Equal(new[] { Resources.NoWeightWarning + "|" + string.Format(Resources.MissingMaterialWeightDSC, missing) }, dialogs);
        }
    }
}
