using System;
using System.IO;
using Lorlato.NaCl.Channels;

namespace Lorlato.Files.BlockVectors {
    /// <summary>
    /// Marks the raw sample region on disk; it is a placeholder for position and length only, and
    /// it is never serialized.
    /// </summary>
    public class BlockVectorData : Entry {
        public BlockVectorData(FileInfo aSourceFile = null, long aStart = -1, long aLength = 0)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.BlockVectorData, aLength)) {
        }

        /// <summary>
        /// This is a little bit of a "smell", but we need it so we can
        /// quickly grab the block vector's header information.
        /// </summary>
        public BlockVectorHeader BlockVectorHeader {
            get;
            set;
        }

        /// <summary>
        /// Tracks which header extension belongs to this data.
        /// </summary>
        public BlockVectorHeaderExtension BlockVectorHeaderExtension {
            get;
            set;
        }

        /// <summary>
        /// The clone keeps the length but drops the header and extension links.
        /// </summary>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
            return new BlockVectorData(aSourceFile, aStart, this.Length);
        }

        public override bool CanSerialize {
            get {
                return false;
            }
        }

        public override void Serialize(byte[] aTarget, int aOffset = 0) {
            throw new InvalidOperationException("Entry does not support serialization");
        }

        /// <summary>
        /// Used as the length of a region still being appended, which is 2^56 - 1.
        /// </summary>
        /// <summary>
        /// Ends appending to this entry in its open file: the entry's record takes the length written so far.
        /// </summary>
        /// <returns>The entry with its final length.</returns>
        public BlockVectorData CompleteAppends() => LorlatoFile.CompleteAppends(this);

        public const long AppendingLength = 72057594037927935L; // Maximum Possible Length
    }
}
