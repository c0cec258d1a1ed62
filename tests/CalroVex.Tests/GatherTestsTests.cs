using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryDSCTestService;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Utils;
using Xunit;

namespace CalroVex.Tests
{
    public class GatherTestsTests : DscTestBase
    {
        [Fact]
        public void GathersCheckedStepsAsCopiesInOrder()
        {
            var service = NewService(NewInstrument());
            var conditioning = Template(MercuryProcedureType.BaselineCycle, "none");
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            var indium = Template(MercuryProcedureType.TempCal, "Indium");
            var zinc = Template(MercuryProcedureType.TempCal, "Zinc", 450.0);
            service.CellConditioningTest = conditioning;
            // The Tzero list holds the same template twice, and it still gathers as two separate
            // runs.
            service.TzeroTests = new List<ITest> { tzero, tzero };
            service.TempCalTests = new List<ITest> { indium, zinc };
            service.DirectCpTest = Template(MercuryProcedureType.DirectHeat, "sapphire");
            service.CellConditioningChecked = service.TzeroChecked = service.TempCalChecked = service.DirectCpChecked = true;
            // Every gathered test gets this directory and the default tokens.
            service.FileDirectory = "/data/cal";

            var tests = service.GatherTests();

            // The order is fixed by step: conditioning, Tzero, temperature calibration, direct Cp.
            // The BaselineCycle template comes out as CellConditioning.
            Assert.Equal("CellConditioning DSCTzero DSCTzero TempCal TempCal DirectHeat", Types(tests));
            Assert.Equal("Cell Conditioning", tests[0].ProcedureName);
            Assert.Equal(new[] { "Time", "Temperature", "Heat Flow" }, tests[0].Procedure.Signals.Select(signal => signal.Value));
            Assert.Equal(MercuryTestMode.Experiment, tests[1].TestMode);
            // Tzero runs are gathered with sample and reference masses at zero, even though the
            // template holds 5 and 48.
            Assert.Equal(0.0, tests[1].SamplePan.SampleMass.DoubleValue);
            Assert.Equal(0.0, ((IDscTest)tests[1]).ReferencePan.PanMass.DoubleValue);
            // Temperature calibration runs take their sample name from the standard instead of the
            // template's "template".
            Assert.Equal(new[] { "Indium", "Zinc" }, new[] { tests[3].SampleName, tests[4].SampleName });
            // Conditioning has no auto-calibration GUID. Runs of one step share a GUID, and each
            // step gets its own non-empty one.
            Assert.Equal(Guid.Empty, tests[0].AutoCalibrationGuid);
            Assert.Equal(tests[1].AutoCalibrationGuid, tests[2].AutoCalibrationGuid);
            Assert.Equal(tests[3].AutoCalibrationGuid, tests[4].AutoCalibrationGuid);
            var stepGuids = new[] { tests[1], tests[3], tests[5] }.Select(test => test.AutoCalibrationGuid).ToList();
            Assert.Equal(3, stepGuids.Distinct().Count());
            Assert.DoesNotContain(Guid.Empty, stepGuids);
            Assert.All(tests, test => Assert.Equal("/data/cal", test.FileDirectory));
            Assert.All(tests, test => Assert.Equal(ApplicationService.DefaultTokens, test.Tokens));

            // The gathered tests are copies, so changing one leaves the template's mass and
            // segments as they were.
            tests[3].SamplePan.SampleMass.DoubleValue = 99.0;
            tests[3].Procedure.Segments.Clear();
            Assert.DoesNotContain(tests, test => service.TempCalTests.Contains(test) || test == conditioning || test == tzero);
            Assert.Equal(5.0, indium.SamplePan.SampleMass.DoubleValue);
            Assert.Equal(2, indium.Procedure.Segments.Count);
        }

        [Fact]
        public void VerifiesThenCalibratesWhenCalibrationModeIsOff()
        {
            var service = NewService(NewInstrument());
            service.CellConstantCalTests = new List<ITest> { Template(MercuryProcedureType.KCellCal, "Indium") };
            service.CellConstantVerifyTests = new List<ITest> { Template(MercuryProcedureType.KCellVer, "Tin") };
            service.TempCalTests = new List<ITest> { Template(MercuryProcedureType.TempCal, "Zinc") };
            service.TempVerifyTests = new List<ITest> { Template(MercuryProcedureType.TempVer, "Lead") };
            service.CellConstChecked = service.TempCalChecked = true;
            // With calibration mode off and cal-if-fail on, each checked step runs its verify test
            // first and then its calibration, both under one GUID.
            service.CellConstantCalCalibrationMode = service.TempCalCalibrationMode = false;
            service.CellConstVerifyCalIfFail = service.TempVerifyCalIfFail = true;

            var tests = service.GatherTests();

            Assert.Equal("KCellVer KCellCal TempVer TempCal", Types(tests));
            Assert.Equal(new[] { "Tin", "Indium", "Lead", "Zinc" }, tests.Select(test => test.SampleName));
            Assert.Equal(tests[0].AutoCalibrationGuid, tests[1].AutoCalibrationGuid);
            Assert.Equal(tests[2].AutoCalibrationGuid, tests[3].AutoCalibrationGuid);
            Assert.NotEqual(tests[0].AutoCalibrationGuid, tests[2].AutoCalibrationGuid);
        }

        [Fact]
        public void TzeroVerifyIsForStandardUsersAndMfgBaselineForOthers()
        {
            var service = NewService(NewInstrument());
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            // The MFG baseline run copies sample name, comments, project and operator from the
            // Tzero template, and it shares the Tzero GUID.
            tzero.Comments = "weekly";
            tzero.Project = "cell 2";
            tzero.Operator = "Ann";
            service.TzeroTests = new List<ITest> { tzero, tzero };
            service.MfgBaselineTest = Template(MercuryProcedureType.MfrBaselineCorrection, "none");
            // For an Operator the MFG baseline is appended. For a Standard user the Tzero verify
            // appears instead, as an Idle run in Default mode.
            service.TzeroChecked = service.TzeroVerifyChecked = service.UseMfgBaselineTest = true;

            var operatorTests = service.GatherTests();
            Assert.Equal("DSCTzero DSCTzero MfrBaselineCorrection", Types(operatorTests));
            var baseline = operatorTests[2];
            Assert.Equal(operatorTests[0].AutoCalibrationGuid, baseline.AutoCalibrationGuid);
            Assert.Equal(new[] { "template", "weekly", "cell 2", "Ann" },
                         new[] { baseline.SampleName, baseline.Comments, baseline.Project, baseline.Operator });

            ApplicationService.UserLevel = ApplicationUserLevel.Standard;
            var standardTests = service.GatherTests();
            Assert.Equal("DSCTzero DSCTzero Idle", Types(standardTests));
            Assert.Equal(MercuryTestMode.Default, standardTests[2].TestMode);

            // Without the verify only the two Tzero runs remain, and the service's own Tzero list
            // still holds two, so gathering did not add to it.
            service.TzeroVerifyChecked = false;
            Assert.Equal(2, service.GatherTests().Count);
            Assert.Equal(2, service.TzeroTests.Count);
        }

        [Fact]
        public void MultiSampleTakesNamesFromStandardsAndZeroesTzeroPans()
        {
            // On a multi-sample instrument, Tzero runs have pans B and C set to number 0 with zero
            // masses, and they gain a "Heat Flow C" signal.
            var service = NewService(NewInstrument(true));
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            service.TzeroTests = new List<ITest> { tzero, tzero };
            service.CellConstantCalTests = new List<ITest> { Template(MercuryProcedureType.KCellCal, "Indium") };
            service.TzeroChecked = service.CellConstChecked = true;

            var tests = service.GatherTests();

            var run = (DscTest)tests[0];
            Assert.All(new[] { run.SampleBPan, run.SampleCPan }, pan =>
            {
                Assert.Equal(0, pan.PanNumber);
                Assert.Equal(0.0, pan.PanMass.DoubleValue);
                Assert.Equal(0.0, pan.SampleMass.DoubleValue);
            });
            Assert.Equal(0.0, tzero.SampleCPan.PanMass.DoubleValue);
            Assert.Contains("Heat Flow C", run.Procedure.Signals.Select(signal => signal.Value));
            // The cell-constant run takes its B and C sample names from the standard as well.
            var cellConstant = (DscTest)tests.Last();
            Assert.Equal(new[] { "Indium", "Indium", "Indium" },
                         new[] { cellConstant.SampleName, cellConstant.SampleBName, cellConstant.SampleCName });
        }
    }
}
