/*
 * A segment that holds the temperature; its DoubleValue is the time in minutes.
 */
using System;

namespace CalroVex.MercuryCommonTestService.Model
{
    [Serializable]
    public class IsoThermalSegment : Segment
    {
        public IsoThermalSegment(double time)
            : base(SegmentType.IsoThermal, time)
        {
        }
    }
}
