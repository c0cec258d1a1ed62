/*
 * Names one of the instrument's known files through a static type-to-name map and collects its
 * bytes. CortexNode.ReadFile asks the device for the file by FileName and appends the returned
 * bytes to Data.
 */
using System.Collections.Generic;

namespace CalroVex.Utils.DataFileSupport
{
    /// <summary>
    /// A file known to the instrument, with the data read from it
    /// </summary>
    public class MercuryFile
    {
        private static readonly Dictionary<MercuryKnownFileType, string> FileNames =
            new Dictionary<MercuryKnownFileType, string>
            {
                { MercuryKnownFileType.LastUsedCalSeq, "LastUsedCalSequence.calseq" }
            };

        /// <summary>
        /// Bytes are appended, never replaced, so reading the same MercuryFile twice leaves two
        /// copies of the content.
        /// </summary>
        private readonly List<byte> _data = new List<byte>();

        public MercuryFile(MercuryKnownFileType fileType)
        {
            // The indexer throws KeyNotFoundException for a file type that is missing from
            // FileNames.
            FileName = FileNames[fileType];
        }

        public string FileName { get; private set; }

        public List<byte> Data
        {
            get { return _data; }
        }
    }
}
