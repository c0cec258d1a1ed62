/*
 * A segment that ramps at DoubleValue °C/min up to EndTemperature. DscTest.ValidateTest requires a
 * positive rate and an end from -180 to 725 °C.
 */
using System;

namespace CalroVex.MercuryCommonTestService.Model
{
    [Serializable]
    public class RampSegment : Segment
    {
        public RampSegment(double rate, double endTemperature)
            : base(SegmentType.Ramp, rate)
        {
            EndTemperature = endTemperature;
        }

        /// <summary>
        /// In °C
        /// </summary>
        public double EndTemperature { get; set; }
    }
}
