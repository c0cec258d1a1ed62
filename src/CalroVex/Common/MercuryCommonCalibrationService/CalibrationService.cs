/*
 * Base class of the instrument calibration services. StartCalibration is the fixed entry point: it
 * runs the subclass's CheckForInputs and calls GatherTests only when that check passes. The
 * protected helpers let subclasses stamp tests with a shared calibration GUID and validate lists
 * of tests. They also write and read tests in a marker-prefixed binary form. Changes are announced
 * through RaisePropertyChanged, which FileDirectory uses on every set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CalroVex.MercuryCommonExecutionService;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryDeviceSupport;
using CalroVex.PublicInterfaces.HostSupportInterfaces;

namespace CalroVex.MercuryCommonCalibrationService
{
    /// <summary>
    /// Base of the calibration services of the instruments
    /// </summary>
    public abstract class CalibrationService : ICalibrationService
    {
        #region Data Members

        private string _fileDirectory;

        #endregion //Data Members

        #region Construction and Destruction

        protected CalibrationService(IMercuryInstrument instrument, ITestService testService,
                                     IExecutionService executionService)
        {
            Instrument = instrument;
            TestService = testService;
        }

        #endregion //Construction and Destruction

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //Events

        #region Functions

        #region Public Functions

        public abstract List<ITest> GatherTests();

        public abstract void SaveTestsToLastUsedFile();

        public abstract void LoadLastUsedTests();

        public abstract void SelectCalibrationType(CalibrationTypes calibrationType);

        public List<ITest> StartCalibration()
        {
            // GatherTests never runs when the check fails; the null tells the caller that nothing
            // started.
            return CheckForInputs() ? GatherTests() : null;
        }

        #endregion //Public Functions

        #region Protected Functions

        protected abstract bool CheckForInputs();

        protected abstract void ValidateAllTests();

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gives the test a new auto calibration GUID
        /// </summary>
        protected ITest ApplyGUID(ITest test)
        {
            // Wrapping the test in a one-item list reuses the list overload, so a single test gets
            // a fresh GUID of its own.
            ApplyGUID(new List<ITest> { test });
            return test;
        }

        /// <summary>
        /// Gives the tests one new auto calibration GUID, shared by all of them
        /// </summary>
        protected List<ITest> ApplyGUID(List<ITest> tests)
        {
            // Each call makes one GUID. For example, three tests passed together all receive the
            // same value, which ties them to one calibration; an empty list simply leaves it
            // unused.
            var guid = Guid.NewGuid();
            foreach (var test in tests)
            {
                test.AutoCalibrationGuid = guid;
            }
            return tests;
        }

        protected void ValidateListTests(List<ITest> tests)
        {
            // A null list and null entries are skipped. Every other test records its outcome in
            // its own IsValid.
            if (tests == null)
                return;
            foreach (var test in tests)
            {
                if (test != null) test.ValidateTest();
            }
        }

        /// <summary>
        /// Writes the test, or null, so that ReadTestFromStream gives it back
        /// </summary>
        protected void AddTestToStream(BinaryWriter stream, ITest test)
        {
            // The leading bool is the marker that ReadTestFromStream reads first; false stands for
            // a null test with nothing after it.
            stream.Write(test != null);
            if (test == null)
                return;
            // BinaryFormatter writes straight to BaseStream, so the writer is flushed first to
            // keep the marker ahead of the test bytes.
            stream.Flush();
            new BinaryFormatter().Serialize(stream.BaseStream, test);
        }

        protected ITest ReadTestFromStream(BinaryReader stream)
        {
            // Mirrors AddTestToStream: it reads the marker and deserializes only when the marker
            // is true. Tests must therefore be read back in the order they were written.
            return stream.ReadBoolean() ? (ITest)new BinaryFormatter().Deserialize(stream.BaseStream) : null;
        }

        #endregion //Protected Functions

        #endregion //Functions

        #region Properties

        protected IMercuryInstrument Instrument { get; private set; }

        protected ITestService TestService { get; private set; }

        protected INotificationService NotificationService
        {
            // Read from the test service on each access rather than stored here.
            get { return TestService.NotificationService; }
        }

        public string FileDirectory
        {
            get { return _fileDirectory; }
            set
            {
                // The notice is raised even when the new value equals the old one.
                _fileDirectory = value;
                RaisePropertyChanged("FileDirectory");
            }
        }

        #endregion //Properties
    }
}
