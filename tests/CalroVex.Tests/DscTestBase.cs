using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalroVex.Tests
{
    /// <summary>
    /// The program's part: a DSC on a device folder of its own, the test service and the calibration service
    /// </summary>
    public abstract class DscTestBase
    {
        /// <summary>
        /// The folder is new for each test instance, so no test reads a last-used sequence file
        /// written by another.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "dsc-" + Guid.NewGuid().ToString("N"));
        protected readonly TestService TestService = new TestService();

        /// <summary>
        /// MainApp and ApplicationService are static, so each test resets them. The tests also run
        /// one at a time, because they share these statics and the Trace listeners.
        /// </summary>
        protected DscTestBase()
        {
            MainApp.App = new ApplicationContext(new Form());
            // Operator is the baseline level. Tests that switch to Standard rely on this reset for
            // the next test.
            ApplicationService.UserLevel = ApplicationUserLevel.Operator;
            ApplicationService.DefaultTokens = new[] { "SampleName" };
        }

        protected DSCInstrument NewInstrument(bool isMultiSample = false)
        {
            return new DSCInstrument(new DscDeviceStandIn(Folder), isMultiSample);
        }

        protected IDscCalibrationService NewService(DSCInstrument instrument)
        {
            return DscCalibrationServiceFactory.Create(instrument, TestService, null);
        }

        /// <summary>
        /// A template with masses, an isothermal and a ramp
        /// </summary>
        protected DscTest Template(MercuryProcedureType type, string standard, double endTemperature = 180.0, double rate = 10.0)
        {
            // All four pans get pan 3, pan mass 48 and sample mass 5, so the missing-mass check
            // passes unless a test zeroes one. Segments[0] is the isothermal and Segments[1] is
            // the ramp.
            var test = (DscTest)TestService.CreateTest(MercuryTestStatus.MercuryReadyForNextStep);
            test.TestType = type;
            test.SampleName = "template";
            test.Standard = new InstrumentItemBase(standard);
            foreach (var pan in new[] { test.SamplePan, test.ReferencePan, test.SampleBPan, test.SampleCPan })
            {
                pan.PanNumber = 3;
                pan.PanMass.DoubleValue = 48.0;
                pan.SampleMass.DoubleValue = 5.0;
            }
            test.Procedure.Segments.Add(new IsoThermalSegment(1.0));
            test.Procedure.Segments.Add(new RampSegment(rate, endTemperature));
            return test;
        }

        /// <summary>
        /// The tests' types, in order
        /// </summary>
        protected static string Types(IEnumerable<ITest> tests)
        {
            return string.Join(" ", tests.Select(test => test.TestType));
        }

        /// <summary>
        /// What the program's log records while the action runs
        /// </summary>
        protected static string Log(Action action)
        {
            // The listener is removed even if the action throws, and it is flushed before the text
            // is read.
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try { action(); }
            finally { Trace.Listeners.Remove(listener); listener.Flush(); }
            return writer.ToString();
        }

        /// <summary>
        /// Runs the action, answering each dialog it opens; gives each dialog's caption and text
        /// (Mono's message box form keeps its text in msgbox_text)
        /// </summary>
        protected static List<string> AnswerDialogs(DialogResult answer, Action action)
        {
            var seen = new List<string>();
            // A WinForms timer ticks on this thread only while a message loop runs, as it does
            // while a modal dialog is up. Each tick records every open form and closes it with the
            // given answer.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // A form without a msgbox_text field is recorded as its caption followed
                        // by "|" alone.
                        seen.Add(form.Text + "|" + (text == null ? null : text.GetValue(form)));
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }
    }
}
