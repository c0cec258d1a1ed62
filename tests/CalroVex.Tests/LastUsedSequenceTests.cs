using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CalroVex.InstrumentMercuryDsc;
using CalroVex.InstrumentMercuryDsc.Nodes;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;
using CalroVex.MercuryDSCCalibrationService;
using CalroVex.MercuryDSCTestService;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Stubs;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using Xunit;

namespace CalroVex.Tests
{
    public class LastUsedSequenceTests : DscTestBase
    {
        /// <summary>
        /// This is the file the service saves to and loads from in the device folder. The
        /// older-format test writes it directly.
        /// </summary>
        private const string FileName = "LastUsedCalSequence.calseq";

        /// <summary>
        /// Subscribe before the call under test. Names are kept in the order they are raised.
        /// </summary>
        private static List<string> RaisedNames(IDscCalibrationService service)
        {
            var names = new List<string>();
            service.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void SavedSequenceLoadsBackOnANewService()
        {
            var saved = NewService(NewInstrument());
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire", 400.0, 20.0);
            // The same template saved twice loads back as one shared object, but not as the
            // original one.
            saved.TzeroTests = new List<ITest> { tzero, tzero };
            saved.BaselineTest = Template(MercuryProcedureType.BaselineCycle, "none");
            saved.CellConstantCalTests = new List<ITest> { Template(MercuryProcedureType.KCellCal, "Indium") };
            saved.CellConstantVerifyTests = new List<ITest> { Template(MercuryProcedureType.KCellVer, "Tin"), Template(MercuryProcedureType.KCellVer, "Lead") };
            saved.TempVerifyTests = new List<ITest> { Template(MercuryProcedureType.TempVer, "Zinc", 450.0) };
            saved.RevCpTest = Template(MercuryProcedureType.TemperatureModulatedCalibration, "sapphire");
            saved.T1CalibrationTest = new List<ITest> { Template(MercuryProcedureType.DSCT1Calibration, "Indium"), Template(MercuryProcedureType.Idle, "Indium") };
            saved.BaselineCycleChecked = saved.TzeroChecked = saved.UseMfgBaselineTest = saved.CellConstChecked = true;
            saved.CellConstCalVerifyAfterCal = saved.TempVerifyCalIfFail = saved.RevCpChecked = saved.T1Checked = true;
            // Whatever is saved comes back on load. Whatever was never set or checked loads as
            // false, null or empty.
            saved.TempCalCalibrationMode = false;

            var log = Log(saved.SaveTestsToLastUsedFile);
            Assert.Contains("Information: [0x7E4] " + Resources.LastCalSequenceSaved, log);

            var loaded = NewService(NewInstrument());
            var raised = RaisedNames(loaded);
            loaded.LoadLastUsedTests();

            Assert.Contains("LastUsedLoaded", raised);
            // A good load raises LastUsedLoaded without ReInitialize.
            Assert.DoesNotContain("ReInitialize", raised);
            Assert.True(loaded.BaselineCycleChecked && loaded.TzeroChecked && loaded.UseMfgBaselineTest && loaded.CellConstChecked &&
                        loaded.CellConstCalVerifyAfterCal && loaded.TempVerifyCalIfFail && loaded.RevCpChecked && loaded.T1Checked);
            Assert.False(loaded.TzeroVerifyChecked || loaded.TempCalChecked || loaded.TempCalCalibrationMode || loaded.DirectCpChecked);
            Assert.Same(loaded.TzeroTests[0], loaded.TzeroTests[1]);
            var tzeroLoaded = (DscTest)loaded.TzeroTests[0];
            Assert.NotSame(tzero, tzeroLoaded);
            Assert.Equal(new[] { 48.0, 5.0, 3.0 }, new[] { tzeroLoaded.ReferencePan.PanMass.DoubleValue, tzeroLoaded.SampleCPan.SampleMass.DoubleValue, tzeroLoaded.SamplePanNumber });
            var ramp = (RampSegment)tzeroLoaded.Procedure.Segments[1];
            Assert.Equal(new[] { 20.0, 400.0 }, new[] { ramp.DoubleValue, ramp.EndTemperature });
            Assert.Equal(new[] { "Tin", "Lead" }, loaded.CellConstantVerifyTests.Select(test => ((InstrumentItemBase)test.Standard).UserName));
            Assert.Equal("DSCT1Calibration Idle", Types(loaded.T1CalibrationTest));
            Assert.Single(loaded.CellConstantCalTests);
            Assert.Single(loaded.TempVerifyTests);
            Assert.Empty(loaded.TempCalTests);
            Assert.IsType<DscTest>(loaded.RevCpTest);
            Assert.Null(loaded.DirectCpTest);
            Assert.Null(loaded.MfgBaselineTest);
        }

        /// <summary>
        /// A sequence file as older versions wrote it: Tzero and direct Cp checked, MFG baseline and stabilization on
        /// </summary>
        private void WriteOlderFile(int version, DscTest tzero, DscTest directCp, params DscTest[] t1Tests)
        {
            // The bytes must match what the loader reads, field by field. A version int comes
            // first. Each step then has a checked bool (some steps have a second bool), a present
            // flag, and, when present, a BinaryFormatter test.
            using (var memory = new MemoryStream())
            using (var writer = new BinaryWriter(memory))
            {
                System.Action<DscTest> writeTest = test =>
                {
                    writer.Write(test != null);
                    // The writer is flushed before the formatter writes onto the same stream, so
                    // the flag lands ahead of the object.
                    writer.Flush();
                    if (test != null) new BinaryFormatter().Serialize(memory, test);
                };
                writer.Write(version);
                writer.Write(false); writeTest(null);
                writer.Write(false); writeTest(null);
                writer.Write(true); writer.Write(false); writeTest(tzero);
                writer.Write(true); writeTest(null);
                writer.Write(true); writeTest(null);
                writer.Write(false); writer.Write(false); writer.Write(false); writer.Write(0); writer.Write(0);
                writer.Write(false); writer.Write(false); writer.Write(false); writer.Write(0); writer.Write(0);
                writer.Write(true); writeTest(directCp);
                writer.Write(false); writeTest(null);
                writer.Write(false); writer.Write(true);
                // Only version 3 carries T1: a checked bool, a bool that is true when two tests
                // follow, then the tests.
                if (version == 3)
                {
                    writer.Write(true);
                    writer.Write(t1Tests.Length == 2);
                    foreach (var test in t1Tests) writeTest(test);
                }
                writer.Flush();
                new DscDeviceStandIn(Folder).WriteFile(FileName, memory.ToArray());
            }
        }

        [Fact]
        public void OlderVersionsLoad()
        {
            ApplicationService.UserLevel = ApplicationUserLevel.Standard;
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            ((DscProcedure)tzero.Procedure).UseSampleA = true;
            // The file's procedure has sample A on, but the instrument below has sample B on.
            WriteOlderFile(2, tzero, Template(MercuryProcedureType.DirectHeat, "sapphire"));
            var multiSample = NewInstrument(true);
            ((DSCMultiSampleCortexNode)multiSample.Cortex).UseSampleB = true;
            var version2 = NewService(multiSample);
            version2.LoadLastUsedTests();

            // A version-2 file loaded by a Standard user leaves T1, MFG baseline and stabilization
            // off. The sample selection comes from the instrument, not from the stored procedure.
            Assert.True(version2.TzeroChecked && version2.DirectCpChecked && !version2.TempCalCalibrationMode && version2.CellConstantCalCalibrationMode);
            Assert.False(version2.UseMfgBaselineTest || version2.MfgStabilizationChecked || version2.T1Checked);
            Assert.All(new[] { version2.TzeroTests[0].Procedure, version2.DirectCpTest.Procedure }, procedure =>
                Assert.Equal(new[] { false, true, false }, new[] { ((IDscProcedure)procedure).UseSampleA, ((IDscProcedure)procedure).UseSampleB, ((IDscProcedure)procedure).UseSampleC }));

            ApplicationService.UserLevel = ApplicationUserLevel.Operator;
            WriteOlderFile(3, tzero, null, Template(MercuryProcedureType.DSCT1Calibration, "Indium"), Template(MercuryProcedureType.Idle, "Indium"));
            var version3 = NewService(NewInstrument());
            version3.LoadLastUsedTests();

            // The version-3 file loaded by an Operator turns on MFG baseline and stabilization,
            // and it brings both T1 tests back.
            Assert.True(version3.T1Checked && version3.UseMfgBaselineTest && version3.MfgStabilizationChecked);
            Assert.Equal("DSCT1Calibration Idle", Types(version3.T1CalibrationTest));
            Assert.Equal("Indium", ((InstrumentItemBase)version3.T1CalibrationTest[1].Standard).UserName);
        }

        [Fact]
        public void UnreadableFileIsLoggedAndReinitializes()
        {
            // A version int and a single bool are too short to load. Loading then logs at Debug
            // and ends by raising ReInitialize and then LastUsedLoaded.
            new DscDeviceStandIn(Folder).WriteFile(FileName, new byte[] { 4, 0, 0, 0, 1 });
            var service = NewService(NewInstrument());
            var raised = RaisedNames(service);

            var log = Log(service.LoadLastUsedTests);

            Assert.Contains("Debug: Could not load last used calibration file", log);
            Assert.Equal(new[] { "ReInitialize", "LastUsedLoaded" }, raised.Skip(raised.Count - 2));

            // With no file at all, loading raises nothing.
            Directory.Delete(Folder, true);
            raised.Clear();
            service.LoadLastUsedTests();
            Assert.Empty(raised);
        }

        [Fact]
        public void RefusedWriteIsAnAlert()
        {
            // A directory with the file's name makes the write fail. The save then logs an Alert
            // with WriteFailed and not the saved message.
            Directory.CreateDirectory(Path.Combine(Folder, FileName));
            var service = NewService(NewInstrument());
            var tzero = Template(MercuryProcedureType.DSCTzero, "sapphire");
            service.TzeroTests = new List<ITest> { tzero, tzero };

            var log = Log(service.SaveTestsToLastUsedFile);

            Assert.Contains("Alert: [0x2710] Failed uploading to instrument: WriteFailed", log);
            Assert.DoesNotContain(Resources.LastCalSequenceSaved, log);
        }
    }
}
