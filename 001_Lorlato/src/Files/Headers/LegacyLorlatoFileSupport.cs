/*
 * Rebuilds the entry table of a legacy Lorlato file whose header minor version is 1 or 2, reading
 * a few fields at fixed offsets and deriving each region's length from them. Any other minor
 * version gets a table holding only a Terminate entry. The first two reads use the reader's
 * current position, so the caller must leave it just before the entries-start value. The resulting
 * header receives the entries, padded with Terminate records up to its capacity, and the entries
 * alone are also serialized into a buffer the size of the header's entry table.
 */
using System;
using System.Linq;
using System.IO;

using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;

namespace Lorlato.Files.Headers
{
    /// <summary>
    /// Classes and methods that aid in analyzis of legacy Lorlato files.
    /// </summary>
    static class LegacyLorlatoFileSupport
    {
        public const int LegacyNotesLength = 600;
        public const int LegacyChannelVectorOffset = 64;
        public const long DataStartAddress = 1068;
        public const long ChannelMappingVectorAddress = 1088;

        internal static byte[] InspectLegacyFile(FileInfo aSourceFile, BinaryReader aBinaryReader, ushort aHeaderVersionMinor, BlockVectorDataType aPrimaryType, out LorlatoFileHeader aHeader)
        {
            EntryRecord[] lEntries;
            long lEntriesStart = LorlatoFileHeader.Size;

            if (aHeaderVersionMinor == 1 || aHeaderVersionMinor == 2)
            {
                // The cast throws if the reader is not over a FileStream. Seeks go to the stream
                // while reads still go through the reader.
                var lStream = ((FileStream)aBinaryReader.BaseStream);

                lEntriesStart = aBinaryReader.ReadInt64();

                if (aBinaryReader.ReadUInt32() != LegacyNotesLength)
                {
                    throw new FileLoadError(aSourceFile, "Unexpected Notes Length");
                }

                lStream.Seek(DataStartAddress, SeekOrigin.Begin);
                long lDataStart = aBinaryReader.ReadInt64();

                //space between the notes and the end of the header
                long lHeaderGapLength = 1024 - (lEntriesStart + LegacyNotesLength);

                //find origin array size
                lStream.Seek(ChannelMappingVectorAddress + 4, SeekOrigin.Begin);
                uint lRawChannelCount = aBinaryReader.ReadUInt32();
                // Eight bytes per channel plus one more eight-byte slot, computed in uint before
                // widening: a count of 64 gives 8 * 65 = 520 bytes.
                long lRawChannelVectorSize = 8u * (lRawChannelCount + 1u);

                //space between the channel vector and the data
                long lChannelGapLength = lDataStart - (ChannelMappingVectorAddress + lRawChannelVectorSize);

                //the data runs until the end of the file
                long lDataLength = aSourceFile.Length - lDataStart;

                // The table follows the legacy layout in file order: 600 notes bytes, a gap up to
                // offset 1024, a 64-byte vector header (1024 to 1088), the channel array, a gap up
                // to the data start, and then data to the end of the file.
                lEntries = new EntryRecord[]{
                    new EntryRecord(EntryRecordID.NotesArray, 600),
                    new EntryRecord(EntryRecordID.Skip, lHeaderGapLength),
                    new EntryRecord(EntryRecordID.BlockVectorHeader, 64),
                    new EntryRecord(EntryRecordID.ChannelArray, lRawChannelVectorSize),
                    new EntryRecord(EntryRecordID.Skip, lChannelGapLength),
                    new EntryRecord(EntryRecordID.BlockVectorData, lDataLength),
                    new EntryRecord(EntryRecordID.Terminate, 0)
                };
            }
            else
            {
                lEntries = new EntryRecord[] { new EntryRecord(EntryRecordID.Terminate, 0) };
            }

            //create a header.
            aHeader = LorlatoFileHeader.GenerateForLegacy(aSourceFile, 0, lEntriesStart, 0, aHeaderVersionMinor, aPrimaryType);

            int lEntryCount = lEntries.Length;
            Array.Copy(lEntries, 0, aHeader.EntryRecords, 0, lEntryCount);

            //clear out the rest
            for (int i = lEntryCount; i < LorlatoFileHeader.EntryCapacity; i++)
            {
                aHeader.EntryRecords[i] = new EntryRecord(EntryRecordID.Terminate, 0);
            }

            // 984 bytes is 123 entries of 8 bytes, the size of the header's entry table. Only the
            // 7 or 1 entries built above are written, so the remaining bytes stay zero.
            var lBytes = new byte[984];
            var lMem = new MemoryStream(lBytes);
            var lNewWriter = new BinaryWriter(lMem);
            foreach(var v in lEntries)
            {
                v.Serialize(lNewWriter);
            }

            return lBytes; 
        }
    }
}
