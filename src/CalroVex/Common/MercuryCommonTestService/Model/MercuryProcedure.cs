using System;
using System.Collections.Generic;

namespace CalroVex.MercuryCommonTestService.Model
{
    /// <summary>
    /// Base of the procedures: the segments to run and the signals to record
    /// </summary>
    [Serializable]
    public abstract class MercuryProcedure
    {
        private readonly List<Segment> _segments = new List<Segment>();

        protected MercuryProcedure()
        {
            Signals = new KeyValuePair<int, string>[0];
        }

        public KeyValuePair<int, string>[] Signals { get; set; }

        public List<Segment> Segments
        {
            get { return _segments; }
        }
    }
}
