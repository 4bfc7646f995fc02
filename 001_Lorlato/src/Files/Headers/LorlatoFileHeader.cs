/*
 * Models the 1024-byte primary header of a Lorlato file and converts it to and from bytes. With 8
 * magic bytes and 8-byte entries, the fields are: magic, data type (2), major and minor version (2
 * each), notes start (8), legacy notes length (4), entries start (8), 123 entries (984), and a
 * CRC32 (4) over the 1018 bytes before it. Serialize and Deserialize walk these fields in the same
 * order, so a change to one must be mirrored in the other. Records beyond the 123 slots go into
 * SubHeader blocks, and extension methods write any IFileHeader back at its file position.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.Headers
{
    /// <summary>
    /// Defines the Header of an Lorlato File.
    /// </summary>
    public class LorlatoFileHeader : FileDataBlock, IFileHeader
    {

        /// <summary>
        /// Fixed header length, and also the default entries start, since the entries of a
        /// current-format file begin right after the header.
        /// </summary>
        public const int Size = 1024;
        /// <summary>
        /// Number of entry slots in the header. EntryRecords below is allocated with the same
        /// literal 123, so the two must change together.
        /// </summary>
        public const int EntryCapacity = 123;

        /// <summary>
        /// Bytes covered by the checksum, from the header start up to the CRC field: 8 + 2 + 2 + 2
        /// + 8 + 4 + 8 + 984 = 1018.
        /// </summary>
        internal const int CrcSpace = 1018;

        internal const long CorrectStart = 0;
        /// <summary>
        /// Written in place of a missing notes start and read back as null. It is also the start
        /// position the MCS and Valretix readers give their blocks, and the only start besides 0
        /// that the constructor accepts.
        /// </summary>
        internal const long NullNotesStart = -1;

        /// <summary>
        /// Null means there are no notes. Serialize writes null as -1, and Deserialize maps -1 back
        /// to null.
        /// </summary>
        public long? HeadNotesStart { get; internal set; }

        public readonly BlockVectorDataType? PrimaryBlockVectorDataType;
        public readonly ushort HeaderVersionMajor;
        public readonly ushort HeaderVersionMinor;

        /// <summary>
        /// Position in the file where the entries start . For NonLegacy Files, this is 1024
        /// </summary>
        public long EntriesStart;
        public EntryRecord[] EntryRecords { get; } = new EntryRecord[123];
        LorlatoFileHeader(
            FileInfo aSourceFile,
            long aStart = 0,
            long aEntriesStart = Size,
            ushort aHeaderVersionMajor = 1,
            ushort aHeaderVersionMinor = 3,
            BlockVectorDataType? aPrimaryBlockVectorDataType = null
        ) : base(aSourceFile, aStart, Size)
        {
            // Only the two allowed starts pass. CloneToNewLocation also goes through this check,
            // so a copy can be placed only at 0 or -1.
            if (aStart != CorrectStart && aStart != NullNotesStart)
            {
                throw new ArgumentException("Invalid Lorlato Header Location");
            }

            HeaderVersionMajor = aHeaderVersionMajor;
            HeaderVersionMinor = aHeaderVersionMinor;
            EntriesStart = aEntriesStart;

            PrimaryBlockVectorDataType = aPrimaryBlockVectorDataType;
        }

        /// <summary>
        /// Fills the header's 123 slots with the given records followed by one Terminate record,
        /// then moves any overflow into SubHeaders of up to 126 (EntryCapacity + 3) records each.
        /// For 300 records there are 301 to place: 123 go in the header, 126 in the first SubHeader
        /// and 52 in a second. The Terminate record lands wherever the last record goes, so the
        /// header itself holds one only when everything fits.
        /// </summary>
        public static LorlatoFileHeader GenererateHeaderSetForRecords(
            FileInfo aSourceFile, EntryRecord[] aEntryRecords,
            out SubHeader[] aSubHeaders,
            BlockVectorDataType? aPrimaryDataType = null
        )
        {
            var lHeader = new LorlatoFileHeader(aSourceFile, 0, Size, 1, 3, aPrimaryDataType);

            var lExtraEntries = new System.Collections.Generic.Queue<EntryRecord>(aEntryRecords);
            lExtraEntries.Enqueue(new EntryRecord(EntryRecordID.Terminate, 0));

            var lSubHeaders = new System.Collections.Generic.List<SubHeader>();

            int i = 0;
            while (lExtraEntries.Count > 0 && i < EntryCapacity)
            {
                lHeader.EntryRecords[i++] = lExtraEntries.Dequeue();
            }

            if (lExtraEntries.Count > 0)
            {
                do
                {
                    i = 0;
                    // Sub-headers are built at start -1; no file position is given to them here.
                    var lInnerHeader = new SubHeader(aSourceFile, NullNotesStart);
                    lSubHeaders.Add(lInnerHeader);

                    for (
                        int j = Math.Min(EntryCapacity + 3, lExtraEntries.Count);
                        i < j;
                        i++
                    )
                    {
                        lInnerHeader.EntryRecords[i] = lExtraEntries.Dequeue();
                    }
                }
                while (lExtraEntries.Count > 0);
            }

            aSubHeaders = lSubHeaders.ToArray();
            return lHeader;
        }

        /// <summary>
        /// Every value comes from the caller. The MCS and Valretix readers pass start -1 and
        /// version 0.0. The legacy reader passes start 0 and major version 0 with the file's own
        /// minor version.
        /// </summary>
        public static LorlatoFileHeader GenerateForLegacy(FileInfo aSourceFile,
            long aStart,
            long aEntriesStart,
            ushort aHeaderVersionMajor,
            ushort aHeaderVersionMinor,
            BlockVectorDataType? aPrimaryBlockVectorDataType = null
        )
        {
            return new LorlatoFileHeader(aSourceFile, aStart, aEntriesStart, aHeaderVersionMajor, aHeaderVersionMinor, aPrimaryBlockVectorDataType);

        }

        /// <summary>
        /// Serializes the object's MAGIC_NUMBERS, and INTERNAL_DATA section. Also calculates and writes the Check Sum.
        /// </summary>
        /// <param name="aTarget">Byte Buffer into which to write.</param>
        /// <param name="aOffset">Position in the buffer at which to start writing.</param>
        public override void Serialize(byte[] aTarget, int aOffset = 0)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, Size);
            int lOffset = aOffset;

            // Fields are written through a pinned pointer at their native size, in the machine's
            // byte order, in the same sequence Deserialize reads them.
            unsafe
            {
                fixed (byte* Target = aTarget)
                {
                    //magic number - 8 ASCII Bytes
                    MagicNumbers.LorlatoFileMagicBytes.CopyTo(aTarget, aOffset);
                    lOffset += MagicNumbers.LorlatoFileMagicBytes.Length;

                    //data blockType - uint16 - short in 2 bytes
                    *(BlockVectorDataType*)(Target + lOffset) = PrimaryBlockVectorDataType.GetValueOrDefault();
                    lOffset += LengthOfAUInt16;

                    *(ushort*)(Target + lOffset) = this.HeaderVersionMajor;
                    lOffset += LengthOfAUInt16;

                    *(ushort*)(Target + lOffset) = this.HeaderVersionMinor;
                    lOffset += LengthOfAUInt16;

                    //notes start long in 8 bytes; -1 when there are none
                    *(long*)(Target + lOffset) = this.HeadNotesStart ?? NullNotesStart;
                    lOffset += LengthOfAnInt64;

                    //legacy notes length
                    *(Int32*)(Target + lOffset) = 600;
                    lOffset += LengthOfAnInt32;

                    *(long*)(Target + lOffset) = this.EntriesStart;
                    lOffset += LengthOfAnInt64;

                    // The entry serializer returns the byte count it wrote, which moves the offset
                    // to the CRC position, 1018 bytes past aOffset. The checksum is computed only
                    // after every field is in the buffer, and the last 2 of the 1024 bytes are
                    // never written.
                    lOffset += EntryRecord.Serialize(this.EntryRecords, aTarget, lOffset);
                    //copy header and generate checksum
                    UInt32 lCRC32 = CRC32.Compute(
                        aTarget.Skip(aOffset).Take(CrcSpace).ToArray()
                    );
                    *(UInt32*)(Target + lOffset) = lCRC32;
                    lOffset += LengthOfAnInt32;
                } //close unsafe context
            }
        }

        internal static LorlatoFileHeader Deserialize(FileStream aFileStream, FileInfo aFileInfo)
        {
            // Always reads from offset 0, whatever the stream position was.
            aFileStream.Seek(LorlatoFileHeader.CorrectStart, SeekOrigin.Begin);
            var buffer = new byte[LorlatoFileHeader.Size];
            aFileStream.Read(buffer, 0, LorlatoFileHeader.Size);
            return Deserialize(buffer, 0, aFileInfo);
        }


        public static unsafe LorlatoFileHeader Deserialize(
            byte[] aSourceBytes,
            int aOffset = 0,
            FileInfo aSourceFile = null
        )
        {

            // Needs 1024 readable bytes from aOffset; a negative offset is rejected as well.
            if (aOffset < 0 || aOffset + LorlatoFileHeader.Size > aSourceBytes.Length)
            {
                throw new IndexOutOfRangeException("Reads outside of array");
            }

            LorlatoFileHeader lHeader = null;

            var lOffset = aOffset;

            fixed (byte* Source = aSourceBytes)
            {
                // Compares byte by byte. On the first mismatch, the error shows the first 8 bytes
                // as characters.
                for (int i = 0; i < MagicNumbers.LorlatoFileMagicBytes.Length; i++)
                {
                    if (Source[lOffset] != MagicNumbers.LorlatoFileMagicBytes[i])
                    {
                        throw HeaderParseException.InvalidMagicNumbers(
                            Enumerable.Range(0, 8)
                            .Select(a => (char)aSourceBytes[aOffset + a]).ToArray(),
                            aSourceFile
                        );
                    }
                    lOffset++;
                }

                var lDataBlockType = (BlockVectorDataType)(*(ushort*)(Source + lOffset));
                lOffset += LengthOfAUInt16;

                var lMajorHeader = (ushort)(*(ushort*)(Source + lOffset));
                lOffset += LengthOfAUInt16;

                var lMinorHeader = (ushort)(*(ushort*)(Source + lOffset));
                lOffset += LengthOfAUInt16;

                var lNullNotesStart = (Int64) (*(Int64*)(Source + lOffset));
                lOffset += LengthOfAnInt64;

                var lLegacyNotesLength = (uint)(*(Int32*)(Source + lOffset));
                lOffset += LengthOfAnInt32;

                var lEntriesStart = (Int64)(*(Int64*)(Source + lOffset));
                lOffset += LengthOfAnInt64;

                // Reads all 123 slots, including any Terminate padding, and steps over them at 8
                // bytes each.
                var lEntryRecords = EntryRecord.Deserialize(aSourceBytes, LorlatoFileHeader.EntryCapacity, lOffset);
                lOffset += LengthOfAnInt64 * LorlatoFileHeader.EntryCapacity;

                var lChecksum = (uint)(*(Int32*)(Source + lOffset));
                lOffset += LengthOfAnInt32;

                // Recomputes the CRC over the same 1018 bytes that Serialize covered, to compare
                // with the stored value.
                var lChecksum2 = CRC32.Compute(
                    aSourceBytes.Skip(aOffset).Take(LorlatoFileHeader.CrcSpace).ToArray()
                );

                // The notes-length check runs before the checksum check, so a buffer failing both
                // reports the notes length.
                if (600 != lLegacyNotesLength)
                {
                    throw HeaderParseException.InvalidLegacyNotesLength(lLegacyNotesLength, aSourceFile);
                }

                if (lChecksum2 != lChecksum)
                {
                    throw new BadChecksumException<uint>("Primary Header", lChecksum2, lChecksum);
                }

                // The result is always placed at start 0, whatever aOffset was.
                lHeader = new LorlatoFileHeader(
                    aSourceFile,
                    0,
                    lEntriesStart,
                    lMajorHeader,
                    lMinorHeader,
                    lDataBlockType
                );

                lEntryRecords.CopyTo(lHeader.EntryRecords, 0);
                // A stored -1 becomes null, the reverse of what Serialize does.
                lHeader.HeadNotesStart = lNullNotesStart == LorlatoFileHeader.NullNotesStart ? (long?)null : lNullNotesStart;
            }

            return lHeader;
        }


        public override bool Equals(object aObj)
        {
            // The cast assumes base.Equals has already returned false for objects that are not a
            // LorlatoFileHeader; otherwise it throws InvalidCastException.
            if (!base.Equals(aObj)) { return false; }

            LorlatoFileHeader aHeader = (LorlatoFileHeader)aObj;

            return (
                this.PrimaryBlockVectorDataType == aHeader.PrimaryBlockVectorDataType &&
                this.HeaderVersionMajor == aHeader.HeaderVersionMajor &&
                this.HeaderVersionMinor == aHeader.HeaderVersionMinor &&
                this.HeadNotesStart == aHeader.HeadNotesStart &&
                this.EntriesStart == aHeader.EntriesStart &&
                EntryRecord.AreEqual(aHeader.EntryRecords, this.EntryRecords)
            );
        }

        /// <summary>
        /// Hides the base Clone and returns a copy at the same file and start.
        /// </summary>
        public new LorlatoFileHeader Clone()
        {
            return (LorlatoFileHeader)CloneToNewLocation(this.SourceFile, this.Start);
        }

        /// <summary>
        /// Goes through the constructor, so aStart must be 0 or -1. The entry elements are copied
        /// into the new header's own array.
        /// </summary>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            var lHeader = new LorlatoFileHeader(
                aSourceFile,
                aStart,
                this.EntriesStart,
                this.HeaderVersionMajor,
                this.HeaderVersionMinor,
                this.PrimaryBlockVectorDataType
            );
            lHeader.EntriesStart = this.EntriesStart;
            lHeader.HeadNotesStart = this.HeadNotesStart;

            this.EntryRecords.CopyTo(lHeader.EntryRecords, 0);
            return lHeader;
        }
    }

    /// <summary>
    /// Header parse error that also serves as a file-load problem report. Its Message property
    /// returns the unformatted template, while the base exception text holds the formatted string
    /// and Objects holds the arguments.
    /// </summary>
    public class HeaderParseException : Exception, IFileLoadProblem
    {
        public string Message { get; }
        public object[] Objects { get; }
        public FileInfo File { get; }
        /// <summary>
        /// Always shown to the user; the two version properties are always null.
        /// </summary>
        public bool DisplayToUser { get { return true; } }
        public ushort? HeaderVersionMajor => null;
        public ushort? HeaderVersionMinor => null;

        private HeaderParseException(FileInfo aFile, string aMessage, params object[] aObjects)
            : base(string.Format(aMessage, aObjects))
        {
            this.Message = aMessage;
            this.Objects = aObjects;
            this.File = aFile;
        }

        internal static HeaderParseException InvalidMagicNumbers(char[] aReveivedNumbers, FileInfo aFileInfo = null)
        {
            return new HeaderParseException(aFileInfo, "Magic Numbers are invalid: {0}", new string(aReveivedNumbers));
        }

        internal static HeaderParseException InvalidLegacyNotesLength(UInt32 aReadLength, FileInfo aFileInfo = null)
        {
            return new HeaderParseException(aFileInfo, "Legacy Notes Length is invalid: {0}", aReadLength);
        }

    }

    static class FileHeader
    {
        public static IFileHeader Clone(this IFileHeader aFileHeader)
        {
            return (IFileHeader)aFileHeader.CloneToNewLocation(aFileHeader.SourceFile, aFileHeader.Start);
        }

        public static byte[] Serialize(this IFileHeader aFileHeader)
        {
            var lData = new byte[aFileHeader.Length];
            aFileHeader.Serialize(lData);
            return lData;
        }

        /// <summary>
        /// Writes the serialized header back at its Start and flushes the stream's buffer before
        /// returning.
        /// </summary>
        public static void UpdateInFile(this IFileHeader aFileHeader, FileStream aFileStream)
        {
            aFileStream.Seek(aFileHeader.Start, SeekOrigin.Begin);
            aFileStream.Write(aFileHeader.Serialize(), 0, (int)aFileHeader.Length);
            aFileStream.Flush();
        }
    }
}
