namespace CalroVex.InstrumentMercuryDSC
{
    public interface IDSCInstrument
    {
        /// <summary>
        /// Whether the cell holds samples A, B and C
        /// </summary>
        bool IsMultiSample { get; }
    }
}
