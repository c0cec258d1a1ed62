using System.Collections.Generic;
using System.ComponentModel;
using CalroVex.MercuryCommonTestService;

namespace CalroVex.MercuryCommonCalibrationService
{
    /// <summary>
    /// Interface for the calibration service of an instrument
    /// </summary>
    public interface ICalibrationService : INotifyPropertyChanged
    {
        /// <summary>
        /// The folder where the data files of the calibration runs go
        /// </summary>
        string FileDirectory { get; set; }

        List<ITest> GatherTests();
        void SaveTestsToLastUsedFile();
        void LoadLastUsedTests();
        void SelectCalibrationType(CalibrationTypes calibrationType);

        /// <summary>
        /// Checks the inputs and gives the tests to run, or null when the user declines
        /// </summary>
        List<ITest> StartCalibration();
    }
}
