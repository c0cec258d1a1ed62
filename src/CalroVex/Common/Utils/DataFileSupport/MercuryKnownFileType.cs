namespace CalroVex.Utils.DataFileSupport
{
    public enum MercuryKnownFileType
    {
        /// <summary>
        /// The last used calibration sequence
        /// </summary>
        LastUsedCalSeq
    }
}
