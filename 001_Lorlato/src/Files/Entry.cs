using System.IO;

namespace Lorlato.Files
{
    /// <summary>
    /// Records are read from a backing file, and contain zero or more <see cref="EntryRecord" />s.
    /// </summary>
    public abstract class Entry : FileDataBlock
    {
        /// <summary>
        /// Every <see cref="Entry" /> contains a point of data of a parseable type.
        /// </summary>
        public readonly EntryRecord EntryRecord;

        /// <summary>
        /// Constructor for derived types: the length of the block is taken from <paramref name="aEntryRecord" />.
        /// </summary>
        protected internal Entry(FileInfo aSourceFile, long aStart, EntryRecord aEntryRecord)
            : base(aSourceFile, aStart, aEntryRecord.Length)
        {
            // The block length comes from the record's Length, which counts the 8-byte record
            // itself, so the block covers header and payload together. A record carrying the
            // still-appending length gives a block whose IsAppending is true.
            EntryRecord = aEntryRecord;
        }

        /// <summary>
        /// Determines if this <see cref="Entry" /> type should be serialized in some specific scenario (such that we do not need to define special cases for each type).
        /// 
        /// These determinations are made on a per-type basis.
        /// </summary>
        public virtual bool CanSerialize => true;
    } // class Entry
} // namespace Lorlato.Files
