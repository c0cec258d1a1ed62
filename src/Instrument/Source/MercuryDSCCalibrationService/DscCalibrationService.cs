/*
 * Turns the user's choice of DSC calibration steps into an ordered list of runnable tests, and
 * keeps that choice across sessions in a binary file stored on the instrument. Each step has a
 * checked flag plus a template test or a list of template tests. GatherTests normalizes type,
 * signals and pan data on the templates and emits cloned copies. SaveTestsToLastUsedFile and
 * LoadLastUsedTests write and read the same fields in the same fixed order, with LastUsedVersion
 * deciding which trailing fields the loader expects. Before a run, CheckForInputs asks for
 * confirmation on hot temperature programs and zero masses, and any HeatFlowType or CoolerType
 * change on the instrument revalidates the stored tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalroVex.InstrumentMercuryDSC;
using CalroVex.InstrumentMercuryDsc;
using CalroVex.InstrumentMercuryDsc.Nodes;
using CalroVex.InstrumentMercuryTypes.Actions.Commands;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryCommonCalibrationService;
using CalroVex.MercuryCommonExecutionService;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryDSCTestService;
using CalroVex.PublicInterfaces.HostSupportInterfaces;
using CalroVex.PublicInterfaces.Utils.Enums;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.Utils.DataFileSupport;
using CalroVex.Utils.MainApp;

namespace CalroVex.MercuryDSCCalibrationService
{
    /// <summary>
    /// Calibration service for DSC instruments. Every public property setter raises a change
    /// notification carrying the property's own name, and LoadLastUsedTests also raises the names
    /// "TzeroTests", "ReInitialize" and "LastUsedLoaded" itself, so views bound to these names
    /// refresh after a load.
    /// </summary>
    internal class DscCalibrationService : CalibrationService, IDscCalibrationService
    {
        #region Static Data Members

        #region Constants

        #endregion //Constants

        #endregion //Static Data Members

        #region Data Members

        #region indeterminate data members

        /// <summary>
        /// When cell constant calibration mode is off and this is true, GatherTests emits the
        /// verify tests first and the calibration tests after them, instead of the verify tests
        /// alone.
        /// </summary>
        private bool _cellConstVerifyCalIfFail;
        /// <summary>
        /// Temperature counterpart of _cellConstVerifyCalIfFail: when calibration mode is off it
        /// makes GatherTests emit verify tests followed by calibration tests.
        /// </summary>
        private bool _tempVerifyCalIfFail;
        /// <summary>
        /// The instrument passed to the constructor. Several methods cast it to DSCInstrument to
        /// read IsMultiSample, so those paths need a DSC instrument.
        /// </summary>
        private IMercuryInstrument _instrument;

        #endregion //indeterminate data members


        #region deterministic data members

        /// <summary>
        /// Starts as an empty list, not null. LoadLastUsedTests disposes its tests and swaps in a
        /// new list, so code holding the old list reference sees disposed tests after a load.
        /// </summary>
        private List<ITest> _cellConstantCalTests = new List<ITest>();
        /// <summary>
        /// Same lifetime as _cellConstantCalTests: it starts empty and is disposed and replaced on
        /// load.
        /// </summary>
        private List<ITest> _cellConstantVerifyTests = new List<ITest>();
        /// <summary>
        /// Format version written as the first Int32 of the last-used file. The loader reads the
        /// two mode flags only when the version is at least 2, and reads T1 data in one layout for
        /// version 3 and another for anything above 3. Raise this value whenever the write order in
        /// SaveTestsToLastUsedFile changes.
        /// </summary>
        private const int LastUsedVersion = 4;

        #endregion //deterministic data members

        #region backing store for public properties

        private IDscTest _baselineTest;
        private IDscTest _mfgBaselineTest;
        private IDscTest _cellConditioningTest;
        private bool _cellConstCalVerifyAfterCal;
        private IDscTest _directCpTest;
        private IDscTest _mfgStabilizationTest;
        private IDscTest _revCpTest;
        /// <summary>
        /// Holds one or two T1 tests. With two, GatherTests rebuilds the second from the first on
        /// every call.
        /// </summary>
        private List<ITest> _t1CalibrationTest = new List<ITest>();
        private List<ITest> _tempCalTests = new List<ITest>();
        private List<ITest> _tempVerifyTests = new List<ITest>();
        /// <summary>
        /// Index layout used by GatherTests: 0 is the run copy rebuilt on each gather, 1 is the
        /// user-edited template, and an optional 2 is the verify entry. GatherTests,
        /// SaveTestsToLastUsedFile and CheckForInputs all index [1], so those paths need at least
        /// two entries.
        /// </summary>
        private List<ITest> _tzeroTests = new List<ITest>();
        private bool _tempCalVerifyAfterCal;

        private bool _baselineCycleChecked;
        private bool _useMfgBaselineTest;
        /// <summary>
        /// True (the default) means GatherTests starts the temperature step with calibration tests.
        /// False makes verification tests lead.
        /// </summary>
        private bool _tempCalCalibrationMode = true;
        /// <summary>
        /// Cell constant counterpart of _tempCalCalibrationMode, also true by default.
        /// </summary>
        private bool _cellConstantCalCalibrationMode = true;
        private bool _cellConditioningChecked;
        private bool _cellConstChecked;
        private bool _directCpChecked;
        private bool _mfgStabilizationChecked;
        private bool _revCpChecked;
        private bool _t1Checked;
        private bool _tempCalChecked;
        private bool _tzeroChecked;
        /// <summary>
        /// Read in this class only by CheckForInputs. There it switches from checking sample mass
        /// alone to also checking reference and sample pan masses.
        /// </summary>
        private bool _inT4PMode;
        private bool _tzeroVerifyChecked;
        #endregion //backing store for public properties

        #endregion //Data Members

        #region Construction and Destruction

        /// <summary>
        /// Passes all three services to the base and keeps the instrument so that later code can
        /// cast it to DSC types. The instrument must already expose non-null Cortex and FEP nodes,
        /// because both are dereferenced here.
        /// </summary>
        public DscCalibrationService(IMercuryInstrument instrumentService, ITestService testService,
                                     IExecutionService executionService)
            : base(instrumentService, testService, executionService)
        {
            _instrument = instrumentService;
            // The same handler is attached to two nodes, so a matching property change raised by
            // either one revalidates all tests.
            _instrument.Cortex.PropertyChanged += InstrumentPropertyChanged;
            _instrument.FEP.PropertyChanged += InstrumentPropertyChanged;
        }

        /// <summary>
        /// Revalidates only for the two property names checked below. The comparison is an exact
        /// string match, so a renamed property on the nodes would stop triggering validation.
        /// </summary>
        private void InstrumentPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "HeatFlowType" ||
                args.PropertyName == "CoolerType")
                ValidateAllTests();
        }

        #endregion //Construction and Destruction

        #region Functions

        #region Public Functions

        /// <summary>
        /// Builds the run list in a fixed order: conditioning, baseline, stabilization, Tzero
        /// (optionally followed by the manufacturer baseline), T1, cell constant, temperature,
        /// direct Cp, reversing Cp. Templates are changed in place (type, signals, zeroed pans, the
        /// rebuilt Tzero index 0) and then cloned, so the returned tests can be edited without
        /// touching the templates. The templates themselves still keep those changes.
        /// </summary>
        public override List<ITest> GatherTests()
        {
            var tests = new List<ITest>();

            if (CellConditioningChecked)
            {
                EnsureTestSignalsAndType(CellConditioningTest, MercuryProcedureType.CellConditioning);
                // Adds a clone so that run-time edits stay off the template; the template has
                // already been corrected to the CellConditioning type.
                tests.Add(CellConditioningTest.Clone() as IDscTest);
            }

            if (BaselineCycleChecked)
            {
                EnsureTestSignalsAndType(BaselineTest, MercuryProcedureType.BaselineCycle);
                tests.Add(BaselineTest.Clone() as IDscTest);
            }

            if (MfgStabilizationChecked)
            {
                EnsureTestSignalsAndType(MfgStabilizationTest, MercuryProcedureType.StabilizationCal);
                // The stabilization template itself gets pan number 0, an aluminum reference pan
                // and zero sample pan masses, so these values persist and are saved to the
                // last-used file.
                MfgStabilizationTest.ReferencePanNumber = 0;
                MfgStabilizationTest.ReferencePan.PanType = MercuryPanTypesEnum.Aluminum;
                MfgStabilizationTest.SamplePanNumber = 0;
                MfgStabilizationTest.SamplePan.PanMass.DoubleValue = 0.0;
                MfgStabilizationTest.SamplePan.SampleMass.DoubleValue = 0.0;
                // Unlike conditioning and baseline, this clone is passed through ApplyGUID before
                // it is added.
                tests.Add(ApplyGUID(MfgStabilizationTest.Clone() as IDscTest));
            }


            // Everything in this block indexes TzeroTests[1], the template, and needs at least two
            // entries. LoadLastUsedTests guarantees two by adding the loaded test twice.
            if (TzeroChecked)
            {
                EnsureTestSignalsAndType(TzeroTests[1], MercuryProcedureType.DSCTzero);
                // The run copy is cloned from the template at index 1. Index 0 is rebuilt rather
                // than edited so that each gather starts from the template's current state.
                var test = (IDscTest)TzeroTests[1].Clone();
                // FromInstrument loads the instrument's Tzero procedure so the copy gets every
                // signal. Because that replaces the procedure, the template's procedure is put
                // back a few lines below, and this call must stay before that assignment.
                test.FromInstrument(Instrument.GetProcedureOfType(MercuryProcedureType.DSCTzero), null); //added to get in all signals
                test.TestMode = MercuryTestMode.Experiment; //when in experiment mode it moves tray. needed for check tray
                test.TestType = MercuryProcedureType.DSCTzero;
                // Restores the user's segments after FromInstrument. Removing this would run the
                // instrument's stock Tzero procedure instead of the edited one.
                test.Procedure = TzeroTests[1].Procedure;//still needed for MP to work on these segments when added with icon
                // The run copy gets pan number 0 and zero pan and sample masses on both reference
                // and sample pans, whatever the template holds.
                test.ReferencePanNumber = 0;
                test.ReferencePan.PanType = MercuryPanTypesEnum.Aluminum;
                test.ReferencePan.SampleMass.DoubleValue = 0.0;
                test.ReferencePan.PanMass.DoubleValue = 0.0;
                test.SamplePanNumber = 0;
                test.SamplePan.PanMass.DoubleValue = 0.0;
                test.SamplePan.SampleMass.DoubleValue = 0.0;

                // Multi-sample instruments carry B and C pans as well. These get the same zeroing,
                // through IDscMultiSampleSupport, so the run copy must implement that interface.
                if (((DSCInstrument)_instrument).IsMultiSample)
                {
                    ((IDscMultiSampleSupport)test).SampleBPanNumber = 0;
                    ((IDscMultiSampleSupport)test).SampleBPan.PanNumber = 0;
                    ((IDscMultiSampleSupport)test).SampleBPan.PanType = MercuryPanTypesEnum.Aluminum;
                    ((IDscMultiSampleSupport)test).SampleBPan.SampleMass.DoubleValue = 0.0;
                    ((IDscMultiSampleSupport)test).SampleBPan.PanMass.DoubleValue = 0.0;
                    ((IDscMultiSampleSupport)test).SampleCPanNumber = 0;
                    ((IDscMultiSampleSupport)test).SampleCPan.PanNumber = 0;
                    ((IDscMultiSampleSupport)test).SampleCPan.PanType = MercuryPanTypesEnum.Aluminum;
                    ((IDscMultiSampleSupport)test).SampleCPan.SampleMass.DoubleValue = 0.0;
                    ((IDscMultiSampleSupport)test).SampleCPan.PanMass.DoubleValue = 0.0;
                }

                // Overwrites whatever index 0 held before, including the shared reference
                // LoadLastUsedTests puts there, so the run copy and the template become separate
                // objects.
                TzeroTests[0] = test;

                // On the template only the pan masses are zeroed. Sample masses stay, because
                // CheckForInputs reads the template's sample masses to decide whether to warn.
                var tzero = (IDscTest)TzeroTests[1];
                tzero.ReferencePan.PanMass.DoubleValue = 0.0;
                tzero.SamplePan.PanMass.DoubleValue = 0.0;

                if (((DSCInstrument)_instrument).IsMultiSample)
                {
                    ((IDscMultiSampleSupport)tzero).SampleBPan.PanMass.DoubleValue = 0.0;

                    ((IDscMultiSampleSupport)tzero).SampleCPan.PanMass.DoubleValue = 0.0;
                }

                // The verify entry is kept only for Standard-level users. If the list has just the
                // two base entries, index 0 is cloned into slot 2; if slot 2 exists, it is reused.
                // For example, a first gather with verify on grows the list from 2 to 3, and a
                // second gather keeps 3.
                if (TzeroVerifyChecked && ApplicationService.UserLevel == ApplicationUserLevel.Standard)
                {
                    if (TzeroTests.Count != 3)
                        TzeroTests.Add(TzeroTests[0].Clone() as IDscTest);
                    // The verify entry uses Default mode and Idle type, so it differs from the
                    // Experiment-mode Tzero run at index 0.
                    TzeroTests[2].TestMode = MercuryTestMode.Default;
                    TzeroTests[2].TestType = MercuryProcedureType.Idle;

                    // The verify entry's own signals are copied out first, because the next
                    // assignment replaces its procedure and with it the signal array.
                    var signalsList = new List<KeyValuePair<int, string>>(TzeroTests[2].Procedure.Signals);

                    // The procedure comes from a fresh clone of index 0, so the verify entry runs
                    // the same segments without sharing the procedure object, and then gets its
                    // earlier signals back.
                    TzeroTests[2].Procedure = ((ITest)TzeroTests[0].Clone()).Procedure;
                    TzeroTests[2].Procedure.Signals = signalsList.ToArray();
                }
                else if (TzeroTests.Count == 3 && !TzeroVerifyChecked)
                {
                    TzeroTests.RemoveAt(2);
                }

                // ApplyGUID receives a new list holding the same test objects, so anything it sets
                // on them is visible in TzeroTests. The deep clones are what enter the run list.
                tests.AddRange(TestService.DeepCloneTests(ApplyGUID(TzeroTests.ToList())));

                // The manufacturer baseline follows the Tzero entries only for non-Standard users.
                // LoadLastUsedTests also forces UseMfgBaselineTest off for Standard users.
                if (UseMfgBaselineTest && ApplicationService.UserLevel != ApplicationUserLevel.Standard)
                {
                    //Set properties to match TzeroTests
                    EnsureTestSignalsAndType(MfgBaselineTest, MercuryProcedureType.MfrBaselineCorrection);
                    // Copies the GUID and the identifying text fields from index 0 after ApplyGUID
                    // has run on it, so the baseline carries the same AutoCalibrationGuid and
                    // labels as the Tzero run.
                    MfgBaselineTest.AutoCalibrationGuid = TzeroTests[0].AutoCalibrationGuid;
                    MfgBaselineTest.SampleName = TzeroTests[0].SampleName;
                    MfgBaselineTest.Comments = TzeroTests[0].Comments;
                    MfgBaselineTest.Project = TzeroTests[0].Project;
                    MfgBaselineTest.Operator = TzeroTests[0].Operator;
                    MfgBaselineTest.ReferencePanNumber = 0;
                    MfgBaselineTest.ReferencePan.PanMass.DoubleValue = 0.0;
                    MfgBaselineTest.ReferencePan.SampleMass.DoubleValue = 0.0;
                    MfgBaselineTest.ReferencePan.PanType = MercuryPanTypesEnum.Aluminum;
                    MfgBaselineTest.SamplePanNumber = 0;
                    MfgBaselineTest.SamplePan.PanMass.DoubleValue = 0.0;
                    MfgBaselineTest.SamplePan.SampleMass.DoubleValue = 0.0;
                    MfgBaselineTest.Operator = TzeroTests[0].Operator;

                    if (ApplicationService.UserLevel != ApplicationUserLevel.Standard)
                        tests.Add(MfgBaselineTest.Clone() as IDscTest);
                }
            }

            // With two entries, the second is rebuilt from the first on every gather. The first is
            // corrected to the T1 type and cloned into slot 1, and the clone becomes an Idle,
            // Default-mode test that runs the first's procedure with its own earlier signals. A
            // single entry is emitted without type or signal correction.
            if (T1Checked)
            {
                if (T1CalibrationTest.Count == 2)
                {
                    EnsureTestSignalsAndType(T1CalibrationTest[0], MercuryProcedureType.DSCT1Calibration);
                    T1CalibrationTest[1] = T1CalibrationTest[0].Clone() as IDscTest;
                    T1CalibrationTest[1].TestMode = MercuryTestMode.Default; //Concern on 4P with T1 not moving position
                    T1CalibrationTest[1].TestType = MercuryProcedureType.Idle;


                    // Signals are captured before the procedure swap for the same reason as in the
                    // Tzero verify entry: assigning the procedure would otherwise lose them.
                    var signalsList = new List<KeyValuePair<int, string>>(T1CalibrationTest[1].Procedure.Signals);

                    T1CalibrationTest[1].Procedure = ((ITest)T1CalibrationTest[0].Clone()).Procedure;
                    T1CalibrationTest[1].Procedure.Signals = signalsList.ToArray();
                }

                // ApplyGUID runs on a new list holding the same T1 objects, and deep clones are
                // emitted. This happens with one entry or two.
                tests.AddRange(TestService.DeepCloneTests(ApplyGUID(T1CalibrationTest.ToList())));
            }

            // Four orderings are possible. In calibration mode with verify-after, cal tests come
            // then verify tests. In calibration mode alone, cal tests only. With calibration mode
            // off and verify-cal-if-fail, verify tests come then cal tests. Otherwise, verify
            // tests only. For example, CellConstantCalCalibrationMode false and
            // CellConstVerifyCalIfFail true with 2 verify and 1 cal test emits 3 tests, verify
            // first.
            if (CellConstChecked)
            {
                if (CellConstantCalTests != null)
                {
                    // ToList makes a new list holding the same test objects, so the type and
                    // signal correction still lands on the stored templates.
                    EnsureTestSignalsAndType(CellConstantCalTests.ToList(), MercuryProcedureType.KCellCal);
                }

                if (CellConstantVerifyTests != null)
                {
                    EnsureTestSignalsAndType(CellConstantVerifyTests.ToList(), MercuryProcedureType.KCellVer);
                }

                if (CellConstantCalCalibrationMode)
                {
                    if (CellConstCalVerifyAfterCal)
                    {
                        // Both lists must be non-null for the combined sequence; empty lists are
                        // allowed and simply add nothing.
                        if ((CellConstantCalTests != null) && (CellConstantVerifyTests != null))
                        {
                            // In the combined branches, sample names are set on deep copies, so
                            // the templates keep their names. In the single-list branches,
                            // renaming is done on the templates themselves before cloning.
                            var copies = TestService.DeepCloneTests(CellConstantCalTests.ToList());
                            copies.AddRange(TestService.DeepCloneTests(CellConstantVerifyTests.ToList()));
                            foreach (var test in copies)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(copies)));
                        }
                    }
                    else
                    {
                        // An empty cal list adds nothing. No verify tests are substituted in that
                        // case.
                        if (CellConstantCalTests != null && CellConstantCalTests.Any())
                        {
                            foreach (var test in CellConstantCalTests)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(CellConstantCalTests.ToList())));
                        }
                    }
                }
                else
                {
                    if (CellConstVerifyCalIfFail)
                    {
                        if ((CellConstantCalTests != null) && (CellConstantVerifyTests != null))
                        {
                            var copies = TestService.DeepCloneTests(CellConstantVerifyTests.ToList());
                            copies.AddRange(TestService.DeepCloneTests(CellConstantCalTests.ToList()));
                            foreach (var test in copies)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(copies)));
                        }
                    }
                    else
                    {
                        // Verify-only path: the stored verify templates are renamed in place and
                        // then deep cloned into the run list.
                        if (CellConstantVerifyTests != null && CellConstantVerifyTests.Any())
                        {
                            foreach (var test in CellConstantVerifyTests)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(CellConstantVerifyTests)));
                        }
                    }
                }
            }

            // Same four-way ordering as the cell constant step, driven by the temperature mode and
            // option flags and by the TempCal and TempVer lists.
            if (TempCalChecked)
            {
                if (TempCalTests != null)
                {
                    EnsureTestSignalsAndType(TempCalTests, MercuryProcedureType.TempCal);
                }

                if (TempVerifyTests != null)
                {
                    EnsureTestSignalsAndType(TempVerifyTests, MercuryProcedureType.TempVer);
                }

                if (TempCalCalibrationMode)
                {
                    if (TempCalVerifyAfterCal)
                    {
                        // Both temperature lists must be non-null for the cal-then-verify
                        // sequence; empty lists add nothing.
                        if ((TempCalTests != null) && (TempVerifyTests != null))
                        {
                            var copies = TestService.DeepCloneTests(TempCalTests);
                            copies.AddRange(TestService.DeepCloneTests(TempVerifyTests));
                            foreach (var test in copies)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(copies)));
                        }
                    }
                    else
                    {
                        // Calibration-only path: the temperature cal templates get their sample
                        // names set in place before cloning.
                        if (TempCalTests != null && TempCalTests.Any())
                        {
                            foreach (var test in TempCalTests)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(TempCalTests)));
                        }
                    }
                }
                else
                {
                    if (TempVerifyCalIfFail)
                    {
                        // Verify-then-calibrate path: verify copies come before cal copies, and
                        // names are set on the copies only.
                        if ((TempCalTests != null) && (TempVerifyTests != null))
                        {
                            var copies = TestService.DeepCloneTests(TempVerifyTests);
                            copies.AddRange(TestService.DeepCloneTests(TempCalTests));
                            foreach (var test in copies)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(copies)));
                        }
                    }
                    else
                    {
                        // Verify-only path: the stored verify templates are renamed in place and
                        // then deep cloned.
                        if (TempVerifyTests != null && TempVerifyTests.Any())
                        {
                            foreach (var test in TempVerifyTests)
                            {
                                ReNameTempCalKCellSampleName(test);
                            }
                            tests.AddRange(TestService.DeepCloneTests(ApplyGUID(TempVerifyTests)));
                        }
                    }
                }
            }

            // Whichever branch the multi-sample and user-level test picks, the template is typed
            // as DirectHeat and a clone passed through ApplyGUID is added.
            if (DirectCpChecked)
            {
                if (!((IDSCInstrument)Instrument).IsMultiSample || (((IDSCInstrument)Instrument).IsMultiSample && ApplicationService.UserLevel <= ApplicationUserLevel.Operator))
                {
                    EnsureTestSignalsAndType(DirectCpTest, MercuryProcedureType.DirectHeat);
                    tests.Add(ApplyGUID(DirectCpTest.Clone() as IDscTest));
                }
                else
                {
                    EnsureTestSignalsAndType(DirectCpTest, MercuryProcedureType.DirectHeat);
                    tests.Add(ApplyGUID(DirectCpTest.Clone() as IDscTest));
                }
            }
            // The reversing Cp template is typed as TemperatureModulatedCalibration before its
            // GUID-applied clone is added.
            if (RevCpChecked)
            {
                EnsureTestSignalsAndType(RevCpTest, MercuryProcedureType.TemperatureModulatedCalibration);
                tests.Add(ApplyGUID(RevCpTest.Clone() as IDscTest));
            }

            // Runs last so every gathered test, from any branch, gets the service's FileDirectory
            // and the application's default tokens.
            foreach (var test in tests)
            {
                test.FileDirectory = FileDirectory;
                test.Tokens = ApplicationService.DefaultTokens;
            }

            return tests;
        }

        /// <summary>
        /// Serializes flags and templates in one fixed order with a UTF-8 BinaryWriter and sends
        /// the bytes to the instrument in a single write command. LoadLastUsedTests reads fields
        /// positionally, so any change here must be mirrored there and must raise LastUsedVersion.
        /// Failures are reported as notifications, not thrown.
        /// </summary>
        public override void SaveTestsToLastUsedFile()
        {
            try
            {
                var bytesList = new List<byte>();
                using (var memStream = new MemoryStream())
                using (var stream = new BinaryWriter(memStream, Encoding.UTF8))
                {
                    // The version comes first, so the loader can tell which optional trailing
                    // fields follow.
                    stream.Write(LastUsedVersion);
                    stream.Write(BaselineCycleChecked);
                    AddTestToStream(stream, BaselineTest);
                    stream.Write(CellConditioningChecked);
                    AddTestToStream(stream, CellConditioningTest);
                    stream.Write(TzeroChecked);
                    stream.Write(TzeroVerifyChecked);
                    // Only the Tzero template at index 1 is stored. The loader adds it back at
                    // both index 0 and index 1. An index exception here, when fewer than two
                    // entries exist, ends in the catch below as an alert.
                    AddTestToStream(stream, TzeroTests[1]);
                    stream.Write(UseMfgBaselineTest);
                    AddTestToStream(stream, MfgBaselineTest);
                    stream.Write(MfgStabilizationChecked);
                    AddTestToStream(stream, MfgStabilizationTest);
                    stream.Write(CellConstChecked);
                    stream.Write(CellConstCalVerifyAfterCal);
                    stream.Write(CellConstVerifyCalIfFail);

                    // Lists are written as a count followed by that many tests. A null list is
                    // written as count 0, so the loader builds an empty list instead of a null
                    // one.
                    stream.Write(CellConstantCalTests != null ? CellConstantCalTests.Count : 0);
                    if (CellConstantCalTests != null)
                    {
                        foreach (var test in CellConstantCalTests)
                        {
                            AddTestToStream(stream, test);
                        }
                    }

                    stream.Write(CellConstantVerifyTests != null ? CellConstantVerifyTests.Count : 0);
                    if (CellConstantVerifyTests != null)
                    {
                        foreach (var test in CellConstantVerifyTests)
                        {
                            AddTestToStream(stream, test);
                        }
                    }

                // The temperature section repeats the cell constant layout: three flags, then the
                // count-prefixed cal list, then the count-prefixed verify list.
                stream.Write(TempCalChecked);
                    stream.Write(TempCalVerifyAfterCal);
                    stream.Write(TempVerifyCalIfFail);
                    stream.Write(TempCalTests != null ? TempCalTests.Count : 0);
                    if (TempCalTests != null)
                    {
                        foreach (var test in TempCalTests)
                        {
                            AddTestToStream(stream, test);
                        }
                    }

                    stream.Write(TempVerifyTests != null ? TempVerifyTests.Count : 0);
                    if (TempVerifyTests != null)
                    {
                        foreach (var test in TempVerifyTests)
                        {
                            AddTestToStream(stream, test);
                        }
                    }

                    stream.Write(DirectCpChecked);
                    AddTestToStream(stream, DirectCpTest);
                    stream.Write(RevCpChecked);
                    AddTestToStream(stream, RevCpTest);
                    // The two mode flags are the fields the loader reads only when the file
                    // version is at least 2.
                    stream.Write(TempCalCalibrationMode);
                    stream.Write(CellConstantCalCalibrationMode);
                    stream.Write(T1Checked);
                    // T1 is written as an Int32 count followed by the tests, which is the layout
                    // the loader expects for versions above 3.
                    stream.Write(T1CalibrationTest.Count);
                    foreach (var test in T1CalibrationTest)
                    {
                        AddTestToStream(stream, test);
                    }
                    // The buffer is copied out of the memory stream before the writers are
                    // disposed, and it becomes the payload of the write command.
                    bytesList.AddRange(memStream.ToArray());
                }
                // The instrument stores the blob under this file name. LoadLastUsedTests reads it
                // back through the LastUsedCalSeq known file type.
                var writeCommand = new MercuryWriteFileCommand("LastUsedCalSequence.calseq");
                writeCommand.Data.AddRange(bytesList);
                var cmd = _instrument.SendCommand(writeCommand);
                // Any result other than NoError raises an alert naming the result and returns
                // early, so the saved-information notice appears only after a successful write.
                if (cmd.Result != InstrumentCommandResult.NoError)
                {
                    MainAppNotify.NotifyNoDialog(NotificationLevel.Alert, 0x2710,
                                                 "Failed uploading to instrument: " + cmd.Result, null, false);
                    return;
                }
                MainAppNotify.NotifyNoDialog(NotificationLevel.Information, 0x7E4, Resources.LastCalSequenceSaved,
                                                 null, false);
            }
            catch (Exception exe)
            {
                // The message is built from the exception's InnerException, and the method returns
                // normally after the alert.
                var sBuilder = new StringBuilder("Failed to send last used cal to the instrument due to exception: ");
                sBuilder.Append(exe.InnerException);
                MainAppNotify.NotifyNoDialog(NotificationLevel.Alert, 0x2710, sBuilder.ToString(), null, false);
            }
        }

        /// <summary>
        /// Reads the last-used file from the instrument and restores flags and templates in the
        /// exact order SaveTestsToLastUsedFile wrote them. If the file cannot be read, nothing
        /// changes and no notification is raised. If parsing throws, fields assigned before the
        /// failure stay loaded and "ReInitialize" is raised. "LastUsedLoaded" is raised after both
        /// a successful parse and a caught failure.
        /// </summary>
        public override void LoadLastUsedTests()
        {
            var lastUsedTestFile = new MercuryFile(MercuryKnownFileType.LastUsedCalSeq);

            //when cant read the file use create a new test.
            //otherwise use the last used cal
            if (!Instrument.Cortex.ReadFile(lastUsedTestFile))
                return;
            try
            {
                using (var ms = new MemoryStream(lastUsedTestFile.Data.ToArray()))
                {
                    // BinaryReader defaults to UTF-8, matching the encoding the writer used.
                    var br = new BinaryReader(ms);

                    // The version is kept so that trailing sections are read only when this file
                    // format contains them.
                    var version = br.ReadInt32();
                    BaselineCycleChecked = br.ReadBoolean();
                    BaselineTest = ReadTestFromStream(br) as IDscTest;
                    CellConditioningChecked = br.ReadBoolean();
                    CellConditioningTest = ReadTestFromStream(br) as IDscTest;
                    TzeroChecked = br.ReadBoolean();
                    TzeroVerifyChecked = br.ReadBoolean();
                    // The list is rebuilt from scratch with the single stored template. This
                    // replaces any Tzero entries from before, including a verify entry.
                    TzeroTests = new List<ITest> { ReadTestFromStream(br) };

                    if (TzeroTests.Count > 0 && TzeroTests[0] != null)
                    {
                        // On a multi-sample cortex, the loaded procedure takes the cortex's
                        // current A, B and C selections instead of the ones saved with it.
                        if (Instrument.Cortex is DSCMultiSampleCortexNode)
                        {
                            ((IDscProcedure)TzeroTests[0].Procedure).UseSampleA = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleA;
                            ((IDscProcedure)TzeroTests[0].Procedure).UseSampleB = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleB;
                            ((IDscProcedure)TzeroTests[0].Procedure).UseSampleC = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleC;
                        }
                    }

                    // The same object is added a second time, so index 0 and index 1 are one test
                    // until GatherTests replaces index 0. This also satisfies code that indexes
                    // TzeroTests[1].
                    TzeroTests.Add(TzeroTests[0]);
                    RaisePropertyChanged("TzeroTests");


                    UseMfgBaselineTest = br.ReadBoolean();
                    MfgBaselineTest = ReadTestFromStream(br) as IDscTest;
                    
                    // Standard-level users cannot keep the manufacturer baseline on after a load,
                    // even if the file had it checked.
                    if (ApplicationService.UserLevel == ApplicationUserLevel.Standard && UseMfgBaselineTest)
                        UseMfgBaselineTest = false;

                    MfgStabilizationChecked = br.ReadBoolean();
                    MfgStabilizationTest = ReadTestFromStream(br) as IDscTest;
                    // The same rule applies to stabilization: a Standard-level user loads it
                    // unchecked.
                    if (ApplicationService.UserLevel == ApplicationUserLevel.Standard
                        && MfgStabilizationChecked)
                    {
                        MfgStabilizationChecked = false;
                    }
                    CellConstChecked = br.ReadBoolean();

                    CellConstCalVerifyAfterCal = br.ReadBoolean();
                    CellConstVerifyCalIfFail = br.ReadBoolean();

                    // The count is read before the old tests are disposed, so the position in the
                    // stream stays aligned with the write order.
                    var numCCal = br.ReadInt32();
                    // The previous cell constant tests are disposed before the list is replaced.
                    if (CellConstantCalTests != null && CellConstantCalTests.Any())
                    {
                        foreach (var item in CellConstantCalTests)
                        {
                            item.Dispose();
                        }
                    }
                    CellConstantCalTests = new List<ITest>();
                    // The stored count drives the reads. For example, a count of 3 reads three
                    // tests in order, and a count of 0 leaves an empty list.
                    for (var i = 0; i < numCCal; i++)
                    {
                        CellConstantCalTests.Add(ReadTestFromStream(br));
                    }
                    RaisePropertyChanged("CellConstantCalTests");

                    // The verify list follows the same pattern: count, dispose the old tests, then
                    // read that many.
                    var numCCV = br.ReadInt32();
                    if (CellConstantVerifyTests != null && CellConstantVerifyTests.Any())
                    {
                        foreach (var item in CellConstantVerifyTests)
                        {
                            item.Dispose();
                        }
                    }
                    CellConstantVerifyTests = new List<ITest>();
                    for (var i = 0; i < numCCV; i++)
                    {
                            CellConstantVerifyTests.Add(ReadTestFromStream(br));
                    }
                    RaisePropertyChanged("CellConstantVerifyTests");

                    TempCalChecked = br.ReadBoolean();
                    TempCalVerifyAfterCal = br.ReadBoolean();
                    TempVerifyCalIfFail = br.ReadBoolean();

                    // Temperature lists are restored the same way as the cell constant lists.
                    var numTempCal = br.ReadInt32();
                    if (TempCalTests != null && TempCalTests.Any())
                    {
                        foreach (var item in TempCalTests)
                        {
                            item.Dispose();
                        }
                    }
                    TempCalTests = new List<ITest>();
                    for (var i = 0; i < numTempCal; i++)
                    {
                        TempCalTests.Add(ReadTestFromStream(br));
                    }
                    RaisePropertyChanged("TempCalTests");

                    var numTempCalVer = br.ReadInt32();
                    if (TempVerifyTests != null && TempVerifyTests.Any())
                    {
                        foreach (var item in TempVerifyTests)
                        {
                            item.Dispose();
                        }
                    }
                    TempVerifyTests = new List<ITest>();
                    for (var i = 0; i < numTempCalVer; i++)
                    {
                        TempVerifyTests.Add(ReadTestFromStream(br));
                    }
                    RaisePropertyChanged("TempVerifyTests");

                    DirectCpChecked = br.ReadBoolean();
                    DirectCpTest = ReadTestFromStream(br) as IDscTest;
                    // Like the Tzero template, the direct Cp procedure takes the multi-sample
                    // cortex's current sample selections.
                    if (DirectCpTest != null)
                    {
                        if (Instrument.Cortex is DSCMultiSampleCortexNode)
                        {
                            ((IDscProcedure)DirectCpTest.Procedure).UseSampleA = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleA;
                            ((IDscProcedure)DirectCpTest.Procedure).UseSampleB = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleB;
                            ((IDscProcedure)DirectCpTest.Procedure).UseSampleC = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleC;
                        }
                    }
                    RevCpChecked = br.ReadBoolean();
                    RevCpTest = ReadTestFromStream(br) as IDscTest;
                    // The reversing Cp procedure gets the same sample-selection override on a
                    // multi-sample cortex.
                    if (RevCpTest != null)
                    {
                        if (Instrument.Cortex is DSCMultiSampleCortexNode)
                        {
                            ((IDscProcedure)RevCpTest.Procedure).UseSampleA = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleA;
                            ((IDscProcedure)RevCpTest.Procedure).UseSampleB = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleB;
                            ((IDscProcedure)RevCpTest.Procedure).UseSampleC = ((DSCMultiSampleCortexNode)Instrument.Cortex).UseSampleC;
                        }
                    }
                    // Version 1 files end before these flags, so the current mode values are kept
                    // (both true by default).
                    if (version >= 2)
                    {
                        TempCalCalibrationMode = br.ReadBoolean();
                        CellConstantCalCalibrationMode = br.ReadBoolean();
                    }

                    // Version 3 stores T1 as a flag followed by one or two tests. On a
                    // multi-sample cortex nothing is read, and T1 becomes an empty list.
                    if (version == 3)
                    {
                        T1Checked = br.ReadBoolean();
                        var tempT1CalibrationTest = new List<ITest>();
                        var twoTests = br.ReadBoolean();
                        if (twoTests && !(Instrument.Cortex is DSCMultiSampleCortexNode))
                        {
                            tempT1CalibrationTest.Add(ReadTestFromStream(br));
                            tempT1CalibrationTest.Add(ReadTestFromStream(br));
                        }
                        else
                        {
                            if (!(Instrument.Cortex is DSCMultiSampleCortexNode)) // it will never be in V4
                            {
                                tempT1CalibrationTest.Add(ReadTestFromStream(br));
                            }
                        }
                        T1CalibrationTest = tempT1CalibrationTest;
                    }

                    // Versions above 3, including the current 4, store an Int32 count followed by
                    // that many T1 tests, matching SaveTestsToLastUsedFile.
                    if (version > 3)
                    {
                        T1Checked = br.ReadBoolean();
                        var tempT1CalibrationTest = new List<ITest>();
                        var count = br.ReadInt32();
                        for (var i = 0; i < count; i++) // once reaching here it will never be multi sample
                        {
                            tempT1CalibrationTest.Add(ReadTestFromStream(br));
                        }
                        T1CalibrationTest = tempT1CalibrationTest;
                    }
                }
            }
            catch (Exception exe)
            {
                // The failure is only logged as a debug message; the user sees no dialog.
                NotificationService.LogDebugMessage(
                    "Could not load last used calibration file due to exception, defaulting to new experiments: " +
                    exe.InnerException, false);
                // Tells listeners to rebuild their defaults, because the fields may be partly
                // loaded.
                RaisePropertyChanged("ReInitialize");
            }

            // Raised after a successful parse and after a caught parse failure, but not when the
            // file could not be read.
            RaisePropertyChanged("LastUsedLoaded");
        }
        #endregion //Public Functions

        #region Private Functions

        /// <summary>
        /// A null test is ignored. If the type differs, it is set through TestTypeField and the
        /// procedure name is taken from the plugin delegate's name for that type. The signals are
        /// then always replaced with those of a throwaway test built from the instrument's
        /// procedure of that type, and that throwaway test is disposed. This runs before every
        /// clone in GatherTests, so emitted tests carry the instrument's current signal set.
        /// </summary>
        private void EnsureTestSignalsAndType(ITest test, MercuryProcedureType testType)
        {
            if (test == null) return;
            if (test.TestType != testType)
            {
                test.TestTypeField(testType);
                test.ProcedureName = TestService.TriosPluginDelegate.GetTestTypeName(testType);
            }

            var testWithSignal = TestService.CreateTest(MercuryTestStatus.MercuryReadyForNextStep);
            testWithSignal.FromInstrument(Instrument.GetProcedureOfType(testType), null);
            test.Procedure.Signals = testWithSignal.Procedure.Signals;

            // A Tzero test always gets an aluminum reference pan. This cast needs an IDscTest
            // whenever the type is DSCTzero.
            if (test.TestType == MercuryProcedureType.DSCTzero) //DSC T0 needs a ref pan
                (test as IDscTest).ReferencePan.PanType = MercuryPanTypesEnum.Aluminum;

            testWithSignal.Dispose();
        }

        /// <summary>
        /// List overload: a null list is a no-op, and each entry, including null ones, goes through
        /// the single-test version.
        /// </summary>
        private void EnsureTestSignalsAndType(List<ITest> tests, MercuryProcedureType testType)
        {
            if (tests == null)
                return;
            foreach (var t in tests)
            {
                EnsureTestSignalsAndType(t, testType);
            }
        }

       

        /// <summary>
        /// Pre-run check that returns false as soon as the user answers No to any prompt. The
        /// high-temperature prompts for T1 and Tzero appear first, one at a time. All missing-mass
        /// entries are then collected and shown in one final prompt. The method returns true when
        /// nothing needs confirming or the user answers Yes each time.
        /// </summary>
        protected override bool CheckForInputs()
        {
            var missingMaterialItems = new List<String>();
            // Only the first T1 test is examined. The warning needs the first ramp to end at 550
            // or above, plus either a ramp DoubleValue below 20.0 or a final isothermal
            // DoubleValue above 1. For example, end 600 with value 10 prompts; end 600 with value
            // 20 and final value 1 does not; end 500 never prompts.
            if (T1Checked && T1CalibrationTest != null && T1CalibrationTest.Count > 0)
            {
                var firstRampSeg =
                    (RampSegment)T1CalibrationTest[0].Procedure.Segments.FirstOrDefault(
                        x => x.Type == SegmentType.Ramp);
                // Expects at least one isothermal segment in the procedure, because Last with a
                // predicate throws InvalidOperationException when none matches.
                var finalIsoSeg =
                    (IsoThermalSegment)
                    T1CalibrationTest[0].Procedure.Segments.Last(x => x.Type == SegmentType.IsoThermal);

                if (firstRampSeg.EndTemperature >= 550)
                {
                    if (firstRampSeg.DoubleValue < 20.0 || finalIsoSeg.DoubleValue > 1)
                    {
                        var result = TAMessageBox.Show(MainApp.App.MainForm,
                                                       Resources.HighTemperatureWarning,
                                                       Resources.HighTemperatureT1Check,
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Warning,
                                                       String.Empty);

                        if (result == DialogResult.No)
                        {
                            return false;
                        }
                        // Choosing Yes is recorded in the debug log and the checks continue.
                        TestService.NotificationService.LogDebugMessage(
                            "User continued T1 calibration even though warned about high temperature.");
                    }
                }
            }
            // The Tzero checks read the template at index 1 and use the same temperature
            // thresholds as the T1 check.
            if (TzeroTests != null && TzeroChecked)
            {
                var firstRampSeg =
                    (RampSegment)TzeroTests[1].Procedure.Segments.FirstOrDefault(
                        x => x.Type == SegmentType.Ramp);
                var finalIsoSeg =
                    (IsoThermalSegment)
                    TzeroTests[1].Procedure.Segments.Last(x => x.Type == SegmentType.IsoThermal);

                if (firstRampSeg.EndTemperature >= 550)
                {
                    if (firstRampSeg.DoubleValue < 20.0 || finalIsoSeg.DoubleValue > 1)
                    {
                        var result = TAMessageBox.Show(MainApp.App.MainForm,
                                                       Resources.HighTemperatureWarning,
                                                       Resources.HighTemperatureTzeroCheck,
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Warning,
                                                       String.Empty);

                        if (result == DialogResult.No)
                        {
                            return false;
                        }
                        TestService.NotificationService.LogDebugMessage(
                            "User continued TZero calibration even though warned about high temperature.");
                    }
                }
                // On multi-sample instruments the reference sample mass is required. The else-if
                // chain then adds at most one sample entry: the first of A, B, C in that order
                // that is enabled and has zero sample mass.
                if (((DSCInstrument)Instrument).IsMultiSample)
                {
                    if (((IDscTest)TzeroTests[1]).ReferencePan.SampleMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.Tzero + " " + Resources.Reference + " " + Resources.Mass);
                    }
                    if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleA) &&
                        TzeroTests[1].SamplePan.SampleMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.Tzero + " " + Resources.SampleA + " " + Resources.Mass);
                    }
                    else if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleB) &&
                        ((IDscMultiSampleSupport) TzeroTests[1]).SampleBPan.SampleMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.Tzero + " " + Resources.SampleB + " " + Resources.Mass);
                    }
                    else if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleC) &&
                        ((IDscMultiSampleSupport) TzeroTests[1]).SampleCPan.SampleMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.Tzero + " " + Resources.SampleC + " " + Resources.Mass);
                    }
                }
                else
                {
                    // On single-sample instruments, a zero reference or sample mass adds one plain
                    // Tzero entry.
                    if (((IDscTest)TzeroTests[1]).ReferencePan.SampleMass.DoubleValue == 0.0 ||
                        TzeroTests[1].SamplePan.SampleMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.Tzero);
                    }
                }
            }

            // This section only runs when temperature calibration is checked and the list is
            // non-empty. The first test's reference pan mass and sample-use flags stand in for the
            // whole list.
            if (TempCalTests != null && TempCalChecked &&
                TempCalTests.Any())
            {

                // Multi-sample: a zero reference pan mass adds only that entry and skips the
                // per-sample checks. Otherwise each enabled sample adds one entry per test with
                // zero sample mass and one per test with zero pan mass, numbered from 1. For
                // example, a third test with zero sample A mass is listed with "(3)".
                if (((DSCInstrument)Instrument).IsMultiSample)
                {
                    if (((IDscTest)TempCalTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.TemperatureCalibration + " " + Resources.SReferencePanMass);
                    }
                    else
                    {
                        if (((DscProcedure)TempCalTests.FirstOrDefault().Procedure).UseSampleA)
                        {
                            // The number comes from IndexOf, so it is the first position of that
                            // test object in the list.
                            missingMaterialItems.AddRange(TempCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleAMass));
                            missingMaterialItems.AddRange(TempCalTests.Where(test => test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleA + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)TempCalTests.FirstOrDefault().Procedure).UseSampleB)
                        {
                            missingMaterialItems.AddRange(TempCalTests.Where(test => ((DscTest)test).SampleBPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleBMass));
                            missingMaterialItems.AddRange(TempCalTests.Where(test => ((DscTest)test).SampleBPan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleB + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)TempCalTests.FirstOrDefault().Procedure).UseSampleC)
                        {
                            missingMaterialItems.AddRange(TempCalTests.Where(test => ((DscTest)test).SampleCPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.Mass));
                            missingMaterialItems.AddRange(TempCalTests.Where(test => ((DscTest)test).SampleCPan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureCalibration + "(" + (TempCalTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.PanMass));
                        }
                    }
                }
                else
                {
                    // Single-sample in T4P mode needs the first test's reference pan mass. After
                    // that, each test missing either sample mass or pan mass adds a single
                    // numbered entry.
                    if (InT4PMode)
                    {
                        if (((IDscTest)TempCalTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0.0)
                        {
                            missingMaterialItems.Add(Resources.TemperatureCalibration+ " " + Resources.SReferencePanMass);
                        }
                        else
                        {
                            missingMaterialItems.AddRange(TempCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0 || test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.Temperature + "(" + (TempCalTests.IndexOf(test) + 1) + ")"));
                        }
                    }
                    else
                    {
                        // Outside T4P mode only the sample mass is checked, one numbered entry per
                        // test.
                        missingMaterialItems.AddRange(TempCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.Temperature + "(" + (TempCalTests.IndexOf(test) + 1) + ")"));
                    }
                }
            }

            // Temperature verification tests are also gated by TempCalChecked, because both lists
            // belong to the one temperature step in GatherTests.
            if (TempVerifyTests != null && TempCalChecked &&
                TempVerifyTests.Any())
            {
                if (((DSCInstrument)Instrument).IsMultiSample)
                {
                    if (((IDscTest)TempVerifyTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.TemperatureVerification + " " + Resources.SReferencePanMass);
                    }
                    else
                    {
                        if (((DscProcedure)TempVerifyTests.FirstOrDefault().Procedure).UseSampleA)
                        {
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureVerification +
                                                   "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleAMass));
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureVerification +
                                                   "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleA + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)TempVerifyTests.FirstOrDefault().Procedure).UseSampleB)
                        {
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => ((DscTest)test).SampleBPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureVerification +
                                                   "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleBMass));
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => ((DscTest)test).SampleBPan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureVerification +
                                                   "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleB + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)TempVerifyTests.FirstOrDefault().Procedure).UseSampleC)
                        {
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => ((DscTest)test).SampleCPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureVerification +
                                                   "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.Mass));
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => ((DscTest)test).SampleCPan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureVerification +
                                                  "(" + (TempVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.PanMass));
                        }
                    }
                }
                else
                {
                    if (InT4PMode)
                    {
                        if (((IDscTest)TempVerifyTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0.0)
                        {
                            missingMaterialItems.Add(Resources.TemperatureVerification + " " + Resources.SReferencePanMass);
                        }
                        else
                        {
                            missingMaterialItems.AddRange(TempVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0 || test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.TemperatureVerification + "(" + (TempVerifyTests.IndexOf(test) + 1) + ")"));

                        }
                    }
                    else
                    {
                        missingMaterialItems.AddRange(TempVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.TemperatureVerification + "(" + (TempVerifyTests.IndexOf(test) + 1) + ")"));
                    }
                }
            }

            // The cell constant calibration checks follow the temperature pattern, labeled with
            // the CellConstant resource.
            if (CellConstantCalTests != null && CellConstChecked && CellConstantCalTests.Any())
            {
                if (((DSCInstrument)Instrument).IsMultiSample)
                {
                    if (((IDscTest)CellConstantCalTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.CellConstantCalibration + " " + Resources.SReferencePanMass);
                    }
                    else
                    {
                        if (((DscProcedure)CellConstantCalTests.FirstOrDefault().Procedure).UseSampleA)
                        {
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.CellConstant +
                                                   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleAMass));
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.CellConstant +
                                                   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleA + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)CellConstantCalTests.FirstOrDefault().Procedure).UseSampleB)
                        {
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => ((DscTest)test).SampleBPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.CellConstant +
                                                   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleBMass));
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => ((DscTest)test).SampleBPan.PanMass.DoubleValue == 0).Select(test => Resources.CellConstant +
                                                   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleB + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)CellConstantCalTests.FirstOrDefault().Procedure).UseSampleC)
                        {
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => ((DscTest)test).SampleCPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.CellConstant +
                                                   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.Mass));
                            missingMaterialItems.AddRange(CellConstantCalTests.Where(test => ((DscTest)test).SampleCPan.PanMass.DoubleValue == 0).Select(test => Resources.CellConstant + "(" + (CellConstantCalTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.PanMass));
                        }
                    }
                }
                else
                {
                    if (InT4PMode)
                    {
                         if (((IDscTest)CellConstantCalTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0.0)
                    {
                        missingMaterialItems.Add(Resources.CellConstantCalibration + " " +Resources.SReferencePanMass);
                    }
                    else if (CellConstantCalTests.Any())
                    {
                        missingMaterialItems.AddRange(CellConstantCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0 || test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.CellConstant +  "(" + (CellConstantCalTests.IndexOf(test) + 1) + ")"));
                    }
                    }
                    else
                    {
                        missingMaterialItems.AddRange(CellConstantCalTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.CellConstant +   "(" + (CellConstantCalTests.IndexOf(test) + 1) + ")"));
                    }
                }
            }
            
                // The cell constant verification checks follow the same pattern, gated by
                // CellConstChecked and labeled with the VerifyCellConstant resource.
                if (CellConstantVerifyTests != null && CellConstChecked && CellConstantVerifyTests.Any())
                {
                    if (((DSCInstrument)Instrument).IsMultiSample)
                    {
                    if (((IDscTest)CellConstantVerifyTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.CellConstantVerification + " " + Resources.SReferencePanMass);
                    }
                    else
                    {
                        if (((DscProcedure)CellConstantVerifyTests.FirstOrDefault().Procedure).UseSampleA)
                        {
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.VerifyCellConstant +  
                                                   "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleAMass));
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.VerifyCellConstant +    "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleA + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)CellConstantVerifyTests.FirstOrDefault().Procedure).UseSampleB)
                        {
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => ((DscTest)test).SampleBPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.VerifyCellConstant +    "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleBMass));
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => ((DscTest)test).SampleBPan.PanMass.DoubleValue == 0).Select(test => Resources.VerifyCellConstant +    "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleB + " " + Resources.PanMass));
                        }
                        if (((DscProcedure)CellConstantVerifyTests.FirstOrDefault().Procedure).UseSampleC)
                        {
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => ((DscTest)test).SampleCPan.SampleMass.DoubleValue == 0.0).Select(test => Resources.VerifyCellConstant +    "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.Mass));
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => ((DscTest)test).SampleCPan.PanMass.DoubleValue == 0).Select(test => Resources.VerifyCellConstant +    "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ") " + Resources.SampleC + " " + Resources.PanMass));
                        }
                    }
                }
                else
                {
                    if (InT4PMode)
                    {
                        if (((IDscTest)CellConstantVerifyTests.FirstOrDefault()).ReferencePan.PanMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.CellConstantVerification + " " + Resources.SReferencePanMass);
                        }
                        else if (CellConstantVerifyTests.Any())
                        {
                            missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0 || test.SamplePan.PanMass.DoubleValue == 0).Select(test => Resources.VerifyCellConstant +  "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ")"));
                        }
                    }
                    else
                    {
                        missingMaterialItems.AddRange(CellConstantVerifyTests.Where(test => test.SamplePan.SampleMass.DoubleValue == 0.0).Select(test => Resources.VerifyCellConstant +   "(" + (CellConstantVerifyTests.IndexOf(test) + 1) + ")"));
                    }
                }
            }

            // Direct Cp in T4P mode: on multi-sample instruments a zero reference pan mass adds
            // only that entry. Otherwise each enabled sample is checked separately for sample mass
            // and pan mass, up to six entries. On single-sample instruments any of the three
            // masses being zero adds one entry. Outside T4P mode only the sample mass is checked.
            if (DirectCpTest != null && DirectCpChecked)
            {
                if (InT4PMode)
                {
                if (((DSCInstrument)Instrument).IsMultiSample)
                {
                    if (DirectCpTest.ReferencePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SReferencePanMass);
                    }
                    else
                    {
                        // The enabled samples come from the multi-sample cortex, not from the
                        // test's procedure, so this cast needs a DSCMultiSampleCortexNode.
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleA)
                            && DirectCpTest.SamplePan.SampleMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleAMass);
                        }
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleA)
                            && DirectCpTest.SamplePan.PanMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleA +
                                                     " " + Resources.PanMass);
                        }
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleB)
                            && ((IDscMultiSampleSupport) DirectCpTest).SampleBPan.SampleMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleB +
                                                     " " + Resources.Mass);
                        }
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleB)
                            && ((IDscMultiSampleSupport) DirectCpTest).SampleBPan.PanMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleB +
                                                     " " + Resources.PanMass);
                        }
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleC)
                            && ((IDscMultiSampleSupport) DirectCpTest).SampleCPan.SampleMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleC +
                                                     " " + Resources.Mass);
                        }
                        if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleC)
                            && ((IDscMultiSampleSupport) DirectCpTest).SampleCPan.PanMass.DoubleValue == 0)
                        {
                            missingMaterialItems.Add(Resources.DirectHeatCapacity + " " + Resources.SampleC +
                                                     " " + Resources.PanMass);
                        }
                    }
                }
                else
                {
                    if (DirectCpTest.ReferencePan.PanMass.DoubleValue == 0
                        || DirectCpTest.SamplePan.SampleMass.DoubleValue == 0
                        || DirectCpTest.SamplePan.PanMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.DirectHeatCapacity);
                    }
                }
                    }
                else
                {
                    if (DirectCpTest.SamplePan.SampleMass.DoubleValue == 0)
                    {
                        missingMaterialItems.Add(Resources.DirectHeatCapacity);
                    }
                }
            }
            // Reversing Cp uses the same T4P, multi-sample and single-sample rules as direct Cp.
            if (RevCpTest != null && RevCpChecked)
            {
                    if (InT4PMode)
                    {
                        if (((DSCInstrument)Instrument).IsMultiSample)
                        {
                            if (RevCpTest.ReferencePan.PanMass.DoubleValue == 0)
                            {
                                missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                         Resources.SReferencePanMass);
                            }
                            else
                            {
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleA)
                                    && RevCpTest.SamplePan.SampleMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleAMass);
                                }
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleA)
                                    && RevCpTest.SamplePan.PanMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleA + " " + Resources.PanMass);
                                }
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleB)
                                    && ((IDscMultiSampleSupport) RevCpTest).SampleBPan.SampleMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleB + " " + Resources.Mass);
                                }
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleB)
                                    && ((IDscMultiSampleSupport) RevCpTest).SampleBPan.PanMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleB + " " + Resources.PanMass);
                                }
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleC)
                                    && ((IDscMultiSampleSupport) RevCpTest).SampleCPan.SampleMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleC + " " + Resources.Mass);
                                }
                                if ((((DSCMultiSampleCortexNode) Instrument.Cortex).UseSampleC)
                                    && ((IDscMultiSampleSupport) RevCpTest).SampleCPan.PanMass.DoubleValue == 0)
                                {
                                    missingMaterialItems.Add(Resources.ReversingHeatCapacity + " " +
                                                             Resources.SampleC + " " + Resources.PanMass);
                                }
                            }
                        }
                        else
                        {
                            if (RevCpTest.ReferencePan.PanMass.DoubleValue == 0
                                || RevCpTest.SamplePan.SampleMass.DoubleValue == 0
                                || RevCpTest.SamplePan.PanMass.DoubleValue == 0)
                            {
                                missingMaterialItems.Add(Resources.ReversingHeatCapacity);
                            }
                        }
                    }
                    else
                    {
                        if (RevCpTest.SamplePan.SampleMass.DoubleValue == 0)
                        {
                        missingMaterialItems.Add(Resources.ReversingHeatCapacity);                    
                    }
                }
            }
            // One Yes/No prompt lists every missing item joined by ", ". The single-sample message
            // adds the singular or plural template word after the list: one item takes Template,
            // and two or more take Templates.
            if (missingMaterialItems.Count > 0)
            {
                if ((Instrument as DSCInstrument).IsMultiSample)
                {
                    if (TAMessageBox.Show(MainApp.App.MainForm,
                        Resources.NoWeightWarning,
                        string.Format(Resources.MissingMaterialWeightDSC, string.Join(", ", missingMaterialItems)),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        string.Empty) == DialogResult.No)
                        return false;
                }
                else
                {
                    if (TAMessageBox.Show(MainApp.App.MainForm,
                         Resources.NoWeightWarning,
                         string.Format(Resources.MissingMaterialWeight, string.Join(", ", missingMaterialItems) + " " + (missingMaterialItems.Count > 1 ? Resources.Templates : Resources.Template)),
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Warning,
                         string.Empty) == DialogResult.No)
                        return false;
                }
               
            }

            return true;
        }

        /// <summary>
        /// Only calibration and verification tests of the temperature and cell constant kinds are
        /// renamed; other types are left untouched. The sample name comes from the test's Standard,
        /// which must be an InstrumentItemBase. On multi-sample instruments, samples B and C get
        /// the same name.
        /// </summary>
        private void ReNameTempCalKCellSampleName(ITest test)
        {
            if (test.TestType == MercuryProcedureType.KCellCal ||
                        test.TestType == MercuryProcedureType.TempCal ||
                        test.TestType == MercuryProcedureType.KCellVer ||
                        test.TestType == MercuryProcedureType.TempVer)
            {
                test.SampleName = ((InstrumentItemBase)test.Standard).UserName;
                if (((DSCInstrument)_instrument).IsMultiSample)
                {
                    ((IDscMultiSampleSupport) test).SampleBName = ((InstrumentItemBase)test.Standard).UserName;
                    ((IDscMultiSampleSupport) test).SampleCName = ((InstrumentItemBase)test.Standard).UserName;
                }
            }
        }
       
        /// <summary>
        /// Each stored test list and single template is validated. Null single templates are
        /// skipped. Triggered from the instrument property handler on heat flow or cooler type
        /// changes.
        /// </summary>
        protected override void ValidateAllTests()
        {
                ValidateListTests(TzeroTests);
                // The T1 list is passed as a copy. The validated test objects are the same, but
                // the stored list itself cannot be changed by the validator.
                ValidateListTests(T1CalibrationTest.ToList());
                ValidateListTests(TempCalTests);
                ValidateListTests(TempVerifyTests);
                ValidateListTests(CellConstantCalTests);
                ValidateListTests(CellConstantVerifyTests);
                if (DirectCpTest != null) DirectCpTest.ValidateTest();
                if (RevCpTest != null) RevCpTest.ValidateTest();
                if (CellConditioningTest != null) CellConditioningTest.ValidateTest();
                if (BaselineTest != null) BaselineTest.ValidateTest();
                if (MfgBaselineTest != null) MfgBaselineTest.ValidateTest();
                if (MfgStabilizationTest != null) MfgStabilizationTest.ValidateTest();
        }


        /// <summary>
        /// Only the Sample calibration type has an effect here, turning on the cell constant step.
        /// No type turns steps off.
        /// </summary>
        public override void SelectCalibrationType(CalibrationTypes calibrationType)
        {
            if (calibrationType == CalibrationTypes.Sample)
            {
                CellConstChecked = true;
            }
        }
        #endregion //Private Functions

        #endregion //Functions

        #region Properties
        /// <summary>
        /// the tzeros created in the tzero chooser
        /// </summary>
        public List<ITest> TzeroTests
        {
            get
            {
                return _tzeroTests;
            }
            set
            {
                _tzeroTests = value;
                RaisePropertyChanged("TzeroTests");
            }
        }

        /// <summary>
        /// the tests for temp cal
        /// </summary>
        public List<ITest> TempCalTests
        {
            get
            {
                return _tempCalTests;
            }
            set
            {
                _tempCalTests = value;
                RaisePropertyChanged("TempCalTests");
            }
        }

        /// <summary>
        /// the tests for temp verify
        /// </summary>
        public List<ITest> TempVerifyTests
        {
            get
            {
                return _tempVerifyTests;
            }
            set
            {
                _tempVerifyTests = value;
                RaisePropertyChanged("TempVerifyTests");
            }
        }

        /// <summary>
        /// the tests used to verify cell const
        /// </summary>
        public List<ITest> CellConstantVerifyTests
        {
            get
            {
                return _cellConstantVerifyTests;
            }
            set
            {
                _cellConstantVerifyTests = value;
                RaisePropertyChanged("CellConstantVerifyTests");
            }
        }

        /// <summary>
        /// the tests for cell const cal
        /// </summary>
        public List<ITest> CellConstantCalTests
        {
            get
            {
                return _cellConstantCalTests;
            }
            set
            {
                _cellConstantCalTests = value;
                RaisePropertyChanged("CellConstantCalTests");
            }
        }

        /// <summary>
        /// the test for the direct cp test
        /// </summary>
        public IDscTest DirectCpTest
        {
            get
            {
                return _directCpTest;
            }
            set
            {
                _directCpTest = value;
                RaisePropertyChanged("DirectCpTest");
            }
        }

        /// <summary>
        /// the test for the stabilization cal
        /// </summary>
        public IDscTest MfgStabilizationTest
        {
            get
            {
                return _mfgStabilizationTest;
            }
            set
            {
                _mfgStabilizationTest = value;
                RaisePropertyChanged("MfgStabilizationTest");
            }
        }

        /// <summary>
        /// the test for the reversing cp test
        /// </summary>
        public IDscTest RevCpTest
        {
            get
            {
                return _revCpTest;
            }
            set
            {
                _revCpTest = value;
                RaisePropertyChanged("RevCpTest");
            }
        }

        /// <summary>
        /// the test for the cell conditioning
        /// </summary>
        public IDscTest CellConditioningTest
        {
            get
            {
                return _cellConditioningTest;
            }
            set
            {
                _cellConditioningTest = value;
                RaisePropertyChanged("CellConditioningTest");
            }
        }

        /// <summary>
        /// the test for manufacturer baseline
        /// </summary>
        public IDscTest MfgBaselineTest
        {
            get
            {
                return _mfgBaselineTest;
            }
            set
            {
                _mfgBaselineTest = value;
                RaisePropertyChanged("MfgBaselineTest");
            }
        }

        /// <summary>
        /// the baseline cycle test
        /// </summary>
        public IDscTest BaselineTest
        {
            get
            {
                return _baselineTest;
            }
            set
            {
                _baselineTest = value;
                RaisePropertyChanged("BaselineTest");
            }
        }

        /// <summary>
        /// this contains the T1 standard and the T1 unknown if one exists
        /// </summary>
        public List<ITest> T1CalibrationTest
        {
            get
            {
                return _t1CalibrationTest;
            }
            set
            {
                _t1CalibrationTest = value;
                RaisePropertyChanged("T1CalibrationTest");
            }
        }

        /// <summary>
        /// Keeping track of the calibration mode for temperature. Calibrate if true.
        /// </summary>
        public bool TempCalCalibrationMode
        {
            get { return _tempCalCalibrationMode; }
            set
            {
                _tempCalCalibrationMode = value;
                RaisePropertyChanged("TempCalCalibrationMode");
            }
        }

        /// <summary>
        /// Keeping track of the verify after cal state for temperature. Verify after if true.
        /// </summary>
        public bool TempCalVerifyAfterCal
        {
            get { return _tempCalVerifyAfterCal; }
            set
            {
                _tempCalVerifyAfterCal = value;
                RaisePropertyChanged("TempCalVerifyAfterCal");
            }
        }

        /// <summary>
        /// Keeping track of the calibration mode for cell const. Calibrate if true.
        /// </summary>
        public bool CellConstantCalCalibrationMode
        {
            get { return _cellConstantCalCalibrationMode; }
            set
            {
                _cellConstantCalCalibrationMode = value;
                RaisePropertyChanged("CellConstantCalCalibrationMode");
            }
        }

        /// <summary>
        /// Keeping track of the verify after cal state for cell const. Verify after if true.
        /// </summary>
        public bool CellConstCalVerifyAfterCal
        {
            get { return _cellConstCalVerifyAfterCal; }
            set
            {
                _cellConstCalVerifyAfterCal = value;
                RaisePropertyChanged("CellConstCalVerifyAfterCal");
            }
        }

        /// <summary>
        /// Keeping track of the verify then cal state for cell const. Verify and then cal if true.
        /// </summary>
        public bool CellConstVerifyCalIfFail
        {
            get { return _cellConstVerifyCalIfFail; }
            set
            {
                _cellConstVerifyCalIfFail = value;
                RaisePropertyChanged("CellConstVerifyCalIfFail");
            }
        }

        /// <summary>
        /// Keeping track of the verify then cal state for temperature. Verify and then cal if true.
        /// </summary>
        public bool TempVerifyCalIfFail
        {
            get { return _tempVerifyCalIfFail; }
            set
            {
                _tempVerifyCalIfFail = value;
                RaisePropertyChanged("TempVerifyCalIfFail");
            }
        }

        /// <summary>
        /// Selects the stricter pan-mass checks in CheckForInputs. Nothing in this class sets it.
        /// </summary>
        public bool InT4PMode
        {
            get { return _inT4PMode; }
            set
            {
                _inT4PMode = value;
                RaisePropertyChanged("InT4PMode");
            }
        }

        /// <summary>
        /// Gates the conditioning clone in GatherTests and is saved and restored with the last-used
        /// file.
        /// </summary>
        public bool CellConditioningChecked
        {
            get { return _cellConditioningChecked; }
            set
            {
                _cellConditioningChecked = value;
                RaisePropertyChanged("CellConditioningChecked");
            }
        }

        /// <summary>
        /// Gates the baseline cycle clone in GatherTests. It is the first flag after the version in
        /// the last-used file.
        /// </summary>
        public bool BaselineCycleChecked
        {
            get { return _baselineCycleChecked; }
            set
            {
                _baselineCycleChecked = value;
                RaisePropertyChanged("BaselineCycleChecked");
            }
        }

        /// <summary>
        /// Gates the whole Tzero block in GatherTests, the manufacturer baseline inside it, and the
        /// Tzero high-temperature and mass checks.
        /// </summary>
        public bool TzeroChecked
        {
            get { return _tzeroChecked; }
            set
            {
                _tzeroChecked = value;
                RaisePropertyChanged("TzeroChecked");
            }
        }

        /// <summary>
        /// In GatherTests it adds the third Tzero entry only for Standard-level users; with it off,
        /// an existing third entry is removed.
        /// </summary>
        public bool TzeroVerifyChecked
        {
            get { return _tzeroVerifyChecked; }
            set
            {
                _tzeroVerifyChecked = value;
                RaisePropertyChanged("TzeroVerifyChecked");
            }
        }

        /// <summary>
        /// Gates both the T1 run entries and the T1 high-temperature check.
        /// </summary>
        public bool T1Checked
        {
            get { return _t1Checked; }
            set
            {
                _t1Checked = value;
                RaisePropertyChanged("T1Checked");
            }
        }

        /// <summary>
        /// Gates both the temperature calibration and the temperature verification mass checks, as
        /// well as the temperature step in GatherTests.
        /// </summary>
        public bool TempCalChecked
        {
            get { return _tempCalChecked; }
            set
            {
                _tempCalChecked = value;
                RaisePropertyChanged("TempCalChecked");
            }
        }

        /// <summary>
        /// Also turned on by SelectCalibrationType for the Sample type. It gates both cell constant
        /// lists in GatherTests and CheckForInputs.
        /// </summary>
        public bool CellConstChecked
        {
            get { return _cellConstChecked; }
            set
            {
                _cellConstChecked = value;
                RaisePropertyChanged("CellConstChecked");
            }
        }

        /// <summary>
        /// Gates the direct Cp clone and its mass checks.
        /// </summary>
        public bool DirectCpChecked
        {
            get { return _directCpChecked; }
            set
            {
                _directCpChecked = value;
                RaisePropertyChanged("DirectCpChecked");
            }
        }
        /// <summary>
        /// Forced false on load for Standard-level users, even when the saved file has it on.
        /// </summary>
        public bool MfgStabilizationChecked
        {
            get { return _mfgStabilizationChecked; }
            set
            {
                _mfgStabilizationChecked = value;
                RaisePropertyChanged("MfgStabilizationChecked");
            }
        }

        /// <summary>
        /// Gates the reversing Cp clone and its mass checks.
        /// </summary>
        public bool RevCpChecked
        {
            get { return _revCpChecked; }
            set
            {
                _revCpChecked = value;
                RaisePropertyChanged("RevCpChecked");
            }
        }

        /// <summary>
        /// Forced false on load for Standard-level users, and ignored by GatherTests for them.
        /// </summary>
        public bool UseMfgBaselineTest
        {
            get { return _useMfgBaselineTest; }
            set
            {
                _useMfgBaselineTest = value;
                RaisePropertyChanged("UseMfgBaselineTest");
            }
        }

        #endregion //Properties
    }
}
