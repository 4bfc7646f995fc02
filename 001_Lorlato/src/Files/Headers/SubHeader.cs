/*
 * Reads and writes a fixed 1024-byte header block holding up to 126 entry records. Serialize lays
 * down the magic bytes, then the serialized entry records, then a CRC32 over the first 1016 bytes
 * of the block. Deserialize checks the magic bytes and reads the 126 records. It rejects the block
 * if the stored CRC differs from one recomputed over the same 1016 bytes. Clones copy the record
 * array into a new header at the given location.
 */
using System;
using System.IO;
using System.Linq;

namespace Lorlato.Files.Headers
{
    public class SubHeader : FileDataBlock, IFileHeader
    {
        public const int Size = 1024;
        public const int EntryCapacity = 126;
        internal const int CrcSpace = 1016;

        public EntryRecord[] EntryRecords { get; }

        public SubHeader(FileInfo aSourceFile, long aStart)
            : base(aSourceFile, aStart, Size)
        {
            // The array always has 126 slots; Deserialize and the clones fill it by copying into
            // it.
            EntryRecords = new EntryRecord[EntryCapacity];
        }

        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            if (aOffset < 0 || aOffset + Size > aTarget.Length)
            {
                throw new IndexOutOfRangeException("Reads outside of array");
            }
            int lCurrentOffset = aOffset;
            fixed (byte* startingPtr = &aTarget[0])
            {
                // The magic bytes and records must be written before the checksum, since the CRC
                // is computed from the bytes already in aTarget.
                MagicNumbers.LorlatoFileMagicBytes.CopyTo(aTarget, aOffset);
                lCurrentOffset = lCurrentOffset + MagicNumbers.LorlatoFileMagicBytes.Length;


                var lEntrydata = EntryRecord.Serialize(EntryRecords);
                lEntrydata.CopyTo(aTarget, lCurrentOffset);
                lCurrentOffset = lCurrentOffset + lEntrydata.Length;

                // The checksum covers the first 1016 bytes of the block; the CRC itself is stored
                // as 4 bytes right after the records.
                var computedCheckSum = CRC32.Compute(aTarget.Skip(aOffset).Take(CrcSpace).ToArray());

                *(int*)(startingPtr + lCurrentOffset) = (int)computedCheckSum;
                lCurrentOffset = lCurrentOffset + 4;
            }
        }

        public static unsafe SubHeader Deserialize(byte[] aSourceBytes, int aOffset = 0, FileInfo aSourceFile = null, long aStart = -1L)
        {
            if (aOffset < 0 || aOffset + Size > aSourceBytes.Length)
            {
                throw new IndexOutOfRangeException("Reads outside of array");
            }
            SubHeader lResult = null;
            Func<int, char> lCharGet = a => (char)aSourceBytes[aOffset + a];

            int lCurrentOffset = aOffset;
            fixed (byte* startingPtr = &aSourceBytes[0])
            {

                for (int i = 0; i < MagicNumbers.LorlatoFileMagicBytes.Length; i++)
                {
                    // Stops at the first mismatching magic byte and reports the block's leading
                    // bytes as characters in the exception.
                    if (startingPtr[lCurrentOffset] != MagicNumbers.LorlatoFileMagicBytes[i])
                    {
                        throw HeaderParseException.InvalidMagicNumbers(Enumerable.Range(0, 8).Select(lCharGet).ToArray(), aSourceFile);
                    }
                    lCurrentOffset++;
                }
                var lRecords = EntryRecord.Deserialize(aSourceBytes, EntryCapacity, lCurrentOffset);

                // Skips past the records by their fixed size to reach the stored CRC.
                lCurrentOffset = lCurrentOffset + (EntryCapacity * EntryRecord.Size);


                var lCRC = *(UInt32*)(startingPtr + lCurrentOffset);
                lCurrentOffset = lCurrentOffset + 4;

                var lComputedCrc = CRC32.Compute(aSourceBytes.Skip(aOffset).Take(CrcSpace).ToArray());

                // A mismatch throws BadChecksumException carrying both values, and no header is
                // returned.
                if (lComputedCrc != lCRC)
                {
                    throw new BadChecksumException<UInt32>("Subheader", lComputedCrc, lCRC);
                }
                lResult = new SubHeader(aSourceFile, aStart);
                lRecords.CopyTo(lResult.EntryRecords, 0);
            }
            return lResult;
        }

        public override bool Equals(object aObj)
        {
            if (!base.Equals(aObj)) { return false; }
            var lOtherHeader = (SubHeader)aObj;

            // Headers are equal when the base comparison holds and all entry records match.
            return EntryRecord.AreEqual(lOtherHeader.EntryRecords, this.EntryRecords);
        }

        public SubHeader Clone()
        {
            return (SubHeader)CloneToNewLocation(SourceFile, Start);
        }

        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            var subheader = new SubHeader(aSourceFile, aStart);
            // Copies the records into the clone's own array, so replacing a slot in one header
            // does not affect the other.
            this.EntryRecords.CopyTo(subheader.EntryRecords, 0);
            return subheader;
        }
    }
}
