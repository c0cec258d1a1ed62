/*
 * Runs one DSC calibration from the command line. It sets up the host statics and builds a
 * calibration service over a DSC instrument whose device files sit in the chosen folder. It then
 * restores the last used sequence, or fills in new Tzero, temperature and cell constant templates.
 * Finally it starts the calibration, prints each gathered test and saves the sequence back. The
 * PropertyChanged handler must be attached before LoadLastUsedTests, because the "LastUsedLoaded"
 * notice is the only sign that the load found a sequence.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CalroVex.InstrumentMercuryDSC;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;
using CalroVex.MercuryDSCCalibrationService;
using CalroVex.MercuryDSCTestService;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.Stubs;
using CalroVex.Utils;
using CalroVex.Utils.MainApp;

namespace CalroVex.Examples
{
    /// <summary>
    /// The caller's part: a calibration sequence on a DSC whose files are kept in the folder of the first argument
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Without an argument, the device files go in a DscDevice folder under the user's temp
            // path.
            var folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "DscDevice");
            // Sends Trace output to the console; this covers everything MainAppNotify and
            // NotificationService log.
            Trace.Listeners.Add(new ConsoleTraceListener());
            // Gives MainApp.App a context whose main form can own any dialog the service shows.
            MainApp.App = new ApplicationContext(new Form { Text = "Thermal Analysis" });
            ApplicationService.UserLevel = ApplicationUserLevel.Operator;
            ApplicationService.DefaultTokens = new[] { "SampleName", "Date" };

            var testService = new TestService();
            var service = DscCalibrationServiceFactory.Create(
                new DSCInstrument(new DscDeviceStandIn(folder), false), testService, null);
            service.FileDirectory = Path.Combine(folder, "Data");

            var loaded = false;
            // The |= keeps the flag true once it is set, so notices that arrive later cannot clear
            // it.
            service.PropertyChanged += (sender, e) => loaded |= e.PropertyName == "LastUsedLoaded";
            service.LoadLastUsedTests();
            Console.WriteLine(loaded ? "Loaded the last used sequence from " + folder : "No last used sequence: new templates");
            if (!loaded)
            {
                // The same tzero object fills both Tzero slots, so its 22.1 mg reference sample
                // mass appears in each.
                var tzero = Template(testService, MercuryProcedureType.DSCTzero, "Tzero", 400.0);
                tzero.ReferencePan.SampleMass.DoubleValue = 22.1;
                service.TzeroTests = new List<ITest> { tzero, tzero };
                service.TempCalTests = new List<ITest>
                {
                    Template(testService, MercuryProcedureType.TempCal, "Indium", 180.0),
                    Template(testService, MercuryProcedureType.TempCal, "Zinc", 450.0)
                };
                service.CellConstantCalTests = new List<ITest> { Template(testService, MercuryProcedureType.KCellCal, "Indium", 180.0) };
                // The chained assignment turns on all three calibration kinds.
                service.TzeroChecked = service.TempCalChecked = service.CellConstChecked = true;
            }

            // A null result means CheckForInputs refused the inputs; otherwise the result is the
            // list from GatherTests.
            var tests = service.StartCalibration();
            if (tests == null)
                Console.WriteLine("The calibration was not started");
            else
                foreach (var test in tests)
                    Console.WriteLine("{0,-10} {1,-8} {2}", test.TestType, test.SampleName, test.AutoCalibrationGuid);

            // Runs whether or not the calibration started.
            service.SaveTestsToLastUsedFile();
        }

        /// <summary>
        /// The cast needs the test service to create IDscTest tests such as DscTest; otherwise it
        /// throws InvalidCastException. For example, Zinc gets a 1 min isothermal and then a 10
        /// °C/min ramp to 450 °C. That end temperature lies inside the -180 to 725 °C range that
        /// DscTest.ValidateTest accepts.
        /// </summary>
        private static IDscTest Template(ITestService testService, MercuryProcedureType type, string standard, double endTemperature)
        {
            var test = (IDscTest)testService.CreateTest(MercuryTestStatus.MercuryReadyForNextStep);
            test.TestType = type;
            test.SampleName = standard;
            test.Standard = new InstrumentItemBase(standard);
            // Masses are in mg: 5.2 of standard in a 48.3 pan, against a 48.1 reference pan whose
            // sample mass stays 0.
            test.SamplePan.SampleMass.DoubleValue = 5.2;
            test.SamplePan.PanMass.DoubleValue = 48.3;
            test.ReferencePan.PanMass.DoubleValue = 48.1;
            test.Procedure.Segments.Add(new IsoThermalSegment(1.0));
            test.Procedure.Segments.Add(new RampSegment(10.0, endTemperature));
            return test;
        }
    }
}
