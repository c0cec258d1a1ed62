using System.Collections.Generic;
using CalroVex.MercuryCommonCalibrationService;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryDSCTestService;

namespace CalroVex.MercuryDSCCalibrationService
{
    /// <summary>
    /// Interface for the calibration service class for DSC
    /// </summary>
    public interface IDscCalibrationService : ICalibrationService
    {
        #region CalibrationTests
        //Tzero & T1 calibration
        List<ITest> TzeroTests { get; set; }
        List<ITest> T1CalibrationTest { get; set; }

        //Temp calibration & verification
        List<ITest> TempCalTests { get; set; }
        List<ITest> TempVerifyTests { get; set; }

        //Cell constant calibration & verification
        List<ITest> CellConstantCalTests { get; set; }
        List<ITest> CellConstantVerifyTests { get; set; }

        //Heat capacity calibration
        IDscTest DirectCpTest { get; set; }
        IDscTest RevCpTest { get; set; }

        #endregion

        #region Common tests
        /// <summary>
        /// Gain, Direct Cp Dsc compliance test
        /// </summary>
        IDscTest CellConditioningTest { get; set; }

        /// <summary>
        /// Maintenance Baseline, used only for cal 5 and 7
        /// </summary>
        IDscTest BaselineTest { get; set; }

        /// <summary>
        /// MFG Baseline Test. Used only during calibration
        /// </summary>
        IDscTest MfgBaselineTest { get; set; }

        /// <summary>
        /// MFG Stabilize Test. Used during calibration
        /// </summary>
        IDscTest MfgStabilizationTest { get; set; }

        /// <summary>
        /// Is the Cell Conditioning test enabled for this calset
        /// </summary>
        bool CellConditioningChecked { get; set; }

        /// <summary>
        /// Is the Baseline Cycle test enabled for this calset
        /// </summary>
        bool BaselineCycleChecked { get; set; }

        /// <summary>
        /// Whether to use the standard or MFG version of the test while in CalibrationMode
        /// </summary>
        bool UseMfgBaselineTest { get; set; }

        /// <summary>
        /// Whether to show the stabilization test while in CalibrationMode
        /// </summary>
        bool MfgStabilizationChecked { get; set; }
        #endregion

        #region Test selection
        bool TzeroChecked { get; set; }
        bool TzeroVerifyChecked { get; set; }

        bool T1Checked { get; set; }

        bool TempCalChecked { get; set; }
        bool CellConstChecked { get; set; }

        /// <summary>
        /// Whether Direct Cp Test is enabled for this calset
        /// </summary>
        bool DirectCpChecked { get; set; }

        /// <summary>
        /// Whether Reverse Cp Test is enabled for this calset
        /// </summary>
        bool RevCpChecked { get; set; }
        #endregion

        #region Temp Cal 
        /// <summary>
        /// Whether temperature cal runs in calibration mode (plot on DSCPlot) or measurement mode (plot on crosshair plot)
        /// </summary>
        bool TempCalCalibrationMode { get; set; }

        /// <summary>
        /// Whether to verify temperature after cal
        /// </summary>
        bool TempCalVerifyAfterCal { get; set; }

        /// <summary>
        /// Whether to compensate temperature setting is verification fails
        /// </summary>
        bool TempVerifyCalIfFail { get; set; }
        #endregion

        #region Cell Constant
        /// <summary>
        /// Whether cell constant cal runs in calibration mode (plot on DSCPlot) or measurement mode (plot on crosshair plot)
        /// </summary>
        bool CellConstantCalCalibrationMode { get; set; }

        /// <summary>
        /// Whether to verify cell constant after cal
        /// </summary>
        bool CellConstCalVerifyAfterCal { get; set; }

        /// <summary>
        /// Whether to compensate cell constant setting is verification fails. Is not enabled.
        /// </summary>
        bool CellConstVerifyCalIfFail { get; set; }
        #endregion

        bool InT4PMode { get;  set; }
    }
}
