using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.SimpleFileAccess
{
    internal class DoubleDataReader : MemoryMappedReader
    {
        public DoubleDataReader(MemoryMappedFile aMappedFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aMappedFile, aSource, aSection)
        {
        }

        /// <summary>
        /// Each channel sample takes 8 bytes.
        /// </summary>
        protected override int DataUnitSize => sizeof(double);
    }
}
