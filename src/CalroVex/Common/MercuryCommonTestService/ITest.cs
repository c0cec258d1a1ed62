using System;
using System.Collections.Generic;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;

namespace CalroVex.MercuryCommonTestService
{
    /// <summary>
    /// A test (one run) of an instrument. Clone gives a deep copy.
    /// </summary>
    public interface ITest : ICloneable, IDisposable
    {
        /// <summary>
        /// The procedure type; setting it names the procedure too
        /// </summary>
        MercuryProcedureType TestType { get; set; }
        MercuryTestMode TestMode { get; set; }
        MercuryProcedure Procedure { get; set; }
        string ProcedureName { get; set; }
        string SampleName { get; set; }
        string Comments { get; set; }
        string Project { get; set; }
        string Operator { get; set; }
        Guid AutoCalibrationGuid { get; set; }
        Pan SamplePan { get; }
        int SamplePanNumber { get; set; }

        /// <summary>
        /// The calibration standard, an InstrumentItemBase
        /// </summary>
        object Standard { get; set; }

        string FileDirectory { get; set; }
        string[] Tokens { get; set; }

        /// <summary>
        /// Outcome of the last ValidateTest
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Sets the procedure type alone
        /// </summary>
        void TestTypeField(MercuryProcedureType testType);

        /// <summary>
        /// Takes the instrument's procedure for this test; signals, when given, replace its own
        /// </summary>
        void FromInstrument(MercuryProcedure procedure, KeyValuePair<int, string>[] signals);

        /// <summary>
        /// Checks that the procedure can run on the instrument and keeps the outcome in IsValid
        /// </summary>
        void ValidateTest();
    }
}
