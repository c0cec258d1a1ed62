using System;

namespace CalroVex.MercuryCommonTestService.Model
{
    [Serializable]
    public abstract class Segment
    {
        protected Segment(SegmentType type, double doubleValue)
        {
            Type = type;
            DoubleValue = doubleValue;
        }

        public SegmentType Type { get; private set; }

        /// <summary>
        /// Ramp: the rate in °C/min; isothermal: the time in min
        /// </summary>
        public double DoubleValue { get; set; }
    }
}
