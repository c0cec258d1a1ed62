using System;
using CalroVex.MercuryCommonTestService.Model;

namespace CalroVex.InstrumentMercuryDsc
{
    /// <summary>
    /// A DSC procedure, with the samples of a multi-sample cell that it runs
    /// </summary>
    [Serializable]
    public class DscProcedure : MercuryProcedure, IDscProcedure
    {
        public bool UseSampleA { get; set; }
        public bool UseSampleB { get; set; }
        public bool UseSampleC { get; set; }
    }
}
