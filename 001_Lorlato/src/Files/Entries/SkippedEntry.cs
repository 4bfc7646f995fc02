/*
 * Stands for a span of the file kept only by position and length under the skip record ID; it can
 * be relocated but not serialized.
 */
using System;
using System.IO;
namespace Lorlato.Files.Entries
{
    public class SkippedEntry : Entry
    {
        public SkippedEntry(FileInfo aSourceFile, long aStart, long aLength)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.Skip, aLength))
        {

        }

        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            return new SkippedEntry(aSourceFile, aStart, this.Length);
        }

        /// <summary>
        /// Tells callers to avoid Serialize, which always throws for this entry.
        /// </summary>
        public override bool CanSerialize => false;

        public override void Serialize(byte[] aTarget, int aOffset = 0)
        {
            throw new InvalidOperationException("Entry does not support serialization");
        }
    }
}
