using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.SimpleFileAccess
{
    internal class ShortDataReader : MemoryMappedReader
    {
        public ShortDataReader(MemoryMappedFile aMappedFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aMappedFile, aSource, aSection)
        {
        }

        /// <summary>
        /// Each channel sample takes 2 bytes.
        /// </summary>
        protected override int DataUnitSize => sizeof(short);
    }
}
