/*
 * A serializable DSC test that holds a procedure, a reference pan, pans for samples A, B and C,
 * and naming metadata. Clone makes a deep copy by running the whole object graph through
 * BinaryFormatter, so everything it reaches must be serializable: the pans, the procedure's
 * segments and the standard. Setting TestType also renames the procedure, while TestTypeField
 * changes only the type. ValidateTest checks the procedure's segments against the cell's
 * temperature range and leaves the verdict in IsValid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CalroVex.InstrumentMercuryDsc;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.MercuryCommonTestService.Model;

namespace CalroVex.MercuryDSCTestService
{
    /// <summary>
    /// A DSC test: its procedure, the reference pan and the pans of samples A, B and C
    /// </summary>
    [Serializable]
    public class DscTest : IDscTest, IDscMultiSampleSupport
    {
        #region Constants

        //Temperature range of the DSC cell, in °C
        private const double MinimumCellTemperature = -180.0;
        /// <summary>
        /// These inclusive bounds are the only range that ValidateTest accepts for a ramp's end
        /// temperature.
        /// </summary>
        private const double MaximumCellTemperature = 725.0;

        #endregion //Constants

        #region Data Members

        /// <summary>
        /// Each test creates its own pans; clones receive copies, not shared pans.
        /// </summary>
        private readonly Pan _samplePan = new Pan();
        private readonly Pan _referencePan = new Pan();
        private readonly Pan _sampleBPan = new Pan();
        private readonly Pan _sampleCPan = new Pan();
        private MercuryProcedureType _testType;

        #endregion //Data Members

        #region Construction and Destruction

        public DscTest(MercuryTestStatus status)
        {
            Status = status;
            // A new DscProcedure has no segments, so ValidateTest gives false until segments are
            // added.
            Procedure = new DscProcedure();
        }

        /// <summary>
        /// Lets go of the procedure and the standard
        /// </summary>
        public void Dispose()
        {
            // ValidateTest reads Procedure.Segments, so it throws NullReferenceException once
            // Dispose has run.
            Procedure = null;
            Standard = null;
        }

        #endregion //Construction and Destruction

        #region Functions

        /// <summary>
        /// A deep copy
        /// </summary>
        public object Clone()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                // Rewinding is required; without it, Deserialize would start at the end of the
                // stream and fail.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        public void TestTypeField(MercuryProcedureType testType)
        {
            // Leaves ProcedureName as it is, unlike the TestType setter.
            _testType = testType;
        }

        public void FromInstrument(MercuryProcedure procedure, KeyValuePair<int, string>[] signals)
        {
            Procedure = procedure;
            // Null signals keep whatever signals the incoming procedure already has.
            if (signals != null)
                Procedure.Signals = signals;
        }

        /// <summary>
        /// Valid when the procedure has segments and the cell can run each: ramps at a positive rate
        /// to a temperature in the cell's range, isothermals of zero or more minutes
        /// </summary>
        public void ValidateTest()
        {
            var segments = Procedure.Segments;
            // An empty segment list is invalid. For example, the Indium template's 1.0 min
            // isothermal passes (≥ 0) and its 10 °C/min ramp to 180 °C passes (> 0 and within
            // range), so IsValid is true. A ramp to 800 °C, or at a rate of 0, would make it
            // false.
            IsValid = segments.Any() && segments.All(segment => segment.Type == SegmentType.Ramp
                ? segment.DoubleValue > 0 &&
                  ((RampSegment)segment).EndTemperature >= MinimumCellTemperature &&
                  ((RampSegment)segment).EndTemperature <= MaximumCellTemperature
                : segment.DoubleValue >= 0);
        }

        #endregion //Functions

        #region Properties

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public MercuryTestStatus Status { get; private set; }

        /// <summary>
        /// Setting it names the procedure after the type
        /// </summary>
        public MercuryProcedureType TestType
        {
            get { return _testType; }
            set
            {
                TestTypeField(value);
                // A new DscTriosPluginDelegate supplies the name each time the type is set.
                ProcedureName = new DscTriosPluginDelegate().GetTestTypeName(value);
            }
        }

        public MercuryTestMode TestMode { get; set; }
        public MercuryProcedure Procedure { get; set; }
        public string ProcedureName { get; set; }
        public string SampleName { get; set; }
        public string SampleBName { get; set; }
        public string SampleCName { get; set; }
        public string Comments { get; set; }
        public string Project { get; set; }
        public string Operator { get; set; }
        public Guid AutoCalibrationGuid { get; set; }
        public object Standard { get; set; }
        public string FileDirectory { get; set; }
        public string[] Tokens { get; set; }
        /// <summary>
        /// False until ValidateTest runs, and not recomputed when the segments change.
        /// </summary>
        public bool IsValid { get; private set; }

        public Pan SamplePan
        {
            get { return _samplePan; }
        }

        public Pan ReferencePan
        {
            get { return _referencePan; }
        }

        public Pan SampleBPan
        {
            get { return _sampleBPan; }
        }

        public Pan SampleCPan
        {
            get { return _sampleCPan; }
        }

        /// <summary>
        /// The pan-number properties read and write the pans themselves, so a number set here and
        /// the one on the Pan are the same value.
        /// </summary>
        public int SamplePanNumber
        {
            get { return SamplePan.PanNumber; }
            set { SamplePan.PanNumber = value; }
        }

        public int ReferencePanNumber
        {
            get { return ReferencePan.PanNumber; }
            set { ReferencePan.PanNumber = value; }
        }

        public int SampleBPanNumber
        {
            get { return SampleBPan.PanNumber; }
            set { SampleBPan.PanNumber = value; }
        }

        public int SampleCPanNumber
        {
            get { return SampleCPan.PanNumber; }
            set { SampleCPan.PanNumber = value; }
        }

        #endregion //Properties
    }
}
