/*
 * Builds files byte by byte in each accepted layout: a legacy file, a Valretix file and a raw file
 * with a text header. It also uses a current recording from TestFiles. Each file is opened with
 * LorlatoFile to check the metadata and channel map that come back. Further tests check that
 * legacy and foreign files refuse writes to their notes, and that a changed header byte, an
 * unknown major version, an all-zero header and an unknown record each give their expected
 * outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Lorlato.Files;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Headers;
using Lorlato.Files.Tagging;
using Xunit;

namespace Lorlato.Tests
{
    public class FileFormatTests
    {
        private static LorlatoFile OpenRead(string aPath) => LorlatoFile.Open(aPath, FileMode.Open, FileAccess.Read, FileShare.Read);

        /// <summary>
        /// 4 × 2 × 10 = 80 bytes, where the 4 matches the channel count given to the
        /// BlockVectorHeader in WriteLegacyFile.
        /// </summary>
        private const long LegacyDataLength = 4 * 2 * 10;

        private static string WriteLegacyFile()
        {
            var lPath = TestFiles.NewPath();
            var lFile = new FileInfo(lPath);
            var lMap = new ChannelMappingEntry(TestFiles.Plate, TestFiles.Mappings);
            // The block vector header goes at 1024, the channel map at 1088 and the data from
            // 1200, so the file is 1200 + 80 = 1280 bytes.
            const long lDataStart = 1200;
            var lBytes = new byte[lDataStart + LegacyDataLength];
            MagicNumbers.LorlatoFileMagicBytes.CopyTo(lBytes, 0);
            BitConverter.GetBytes((ushort)2).CopyTo(lBytes, 14);
            // The long at 16 holds 424, which is where the "legacy" text is written; the same
            // offset is the value a later test tries to set as HeadNotesStart.
            BitConverter.GetBytes(424L).CopyTo(lBytes, 16);
            BitConverter.GetBytes(600).CopyTo(lBytes, 24);
            Encoding.ASCII.GetBytes("legacy").CopyTo(lBytes, 424);
            new BlockVectorHeader(lFile, 1024, 2000, 1e-6, DateTime.Today, DateTime.Today, new BlockVectorData(lFile, lDataStart, LegacyDataLength), 4, 1, 0).Serialize(lBytes, 1024);
            lMap.Serialize(lBytes, 1088);
            File.WriteAllBytes(lPath, lBytes);
            return lPath;
        }

        [Fact]
        public void OpensLegacyFile()
        {
            using var lOpened = OpenRead(WriteLegacyFile());
            Assert.False(lOpened.CanAppendEntries);
            Assert.Equal(2000, lOpened.BlockVectorSets.Single().Metadata.SamplingFrequency);
            Assert.Equal(TestFiles.Mappings, lOpened.ChannelMappings.ToArray());
            Assert.Equal(LegacyDataLength, lOpened.BlockVectorSets.Single().DataRegion.Length);
        }

        private static string WriteValretixFile()
        {
            var lPath = TestFiles.NewPath();
            using (var lWriter = new BinaryWriter(File.Create(lPath)))
            {
                lWriter.Write((short)MagicNumbers.ValretixFile);
                lWriter.Write(25000);
                lWriter.Write((short)0);
                lWriter.Write(0.0);
                // The file stores 1200 × 2e-7 = 2.4e-4, and OpensValretixFile expects a voltage
                // scale of 2e-7, which is this value over 1200.
                lWriter.Write(1200.0 * 2e-7);
                lWriter.Write(0.0);
                lWriter.Write(0.0);
                lWriter.Write(DateTimeSerialization.SerializeDateTime(new DateTime(2020, 1, 2)));
                // These are 384 zero bytes of data, the length that OpensValretixFile checks.
                lWriter.Write(new byte[64 * 2 * 3]);
            }
            return lPath;
        }

        [Fact]
        public void OpensValretixFile()
        {
            using var lOpened = OpenRead(WriteValretixFile());
            var lVector = lOpened.BlockVectorSets.Single();
            Assert.Equal(25000, lVector.Metadata.SamplingFrequency);
            Assert.Equal(2e-7, lVector.Metadata.VoltageScale, 15);
            Assert.Equal(64 * 2 * 3, lVector.DataRegion.Length);
            Assert.Equal(new DateTime(2020, 1, 2), lOpened.First<NotesArray>().HeadNotes.RevisionDate);
        }

        [Fact]
        public void LegacyAndForeignFilesRefuseHeaderNotesAndReplacedEntries()
        {
            var lLegacy = WriteLegacyFile();
            // The bytes are read before the read-write open and compared afterwards, which shows
            // that the refused writes left the file unchanged.
            var lBytes = File.ReadAllBytes(lLegacy);
            using (var lFile = LorlatoFile.Open(lLegacy, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
            {
                Assert.Throws<InvalidOperationException>(() => lFile.HeadNotesStart = 424);
                var lNotes = lFile.First<NotesArray>();
                // Update itself does not throw; only WriteNotesInPlace does.
                lNotes.Update("someone else", "recording", "description");
                Assert.Throws<InvalidOperationException>(() => lNotes.WriteNotesInPlace(lFile));
            }
            Assert.Equal(lBytes, File.ReadAllBytes(lLegacy));
            using var lValretix = LorlatoFile.Open(WriteValretixFile(), FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            Assert.Throws<InvalidOperationException>(() => lValretix.HeadNotesStart = 0);
        }

        [Fact]
        public void BlockAtInAValretixFileFindsTheData()
        {
            using var lOpened = OpenRead(WriteValretixFile());
            Assert.IsType<BlockVectorData>(lOpened.BlockAt(100));
        }

        [Fact]
        public void OpensMcsRawFile()
        {
            var lPath = TestFiles.NewPath();
            // A sample rate of 10000 and 0.1 µV per step, which is 1e-7 V, give the expected
            // metadata. The streams El_12 and El_13 become the positions A,1,1,2 and A,1,1,3.
            var lHeader = "MC_DataTool binary conversion\r\nSample rate = 10000\r\nEl = 0.1000µV/AD\r\nStreams = El_12;El_13\r\nEOH";
            // Eight shorts with values 0 to 7 follow the header, making two channels of four
            // samples. Blocks are therefore 2 × 2 = 4 bytes, and sample 1 of channel 1 sits at
            // short index 1 × 2 + 1 = 3, whose value is 3.
            File.WriteAllBytes(lPath, Encoding.Default.GetBytes(lHeader).Concat(Enumerable.Range(0, 8).SelectMany(a => BitConverter.GetBytes((short)a))).ToArray());

            using var lOpened = OpenRead(lPath);
            var lVector = lOpened.BlockVectorSets.Single();
            Assert.Equal(10000, lVector.Metadata.SamplingFrequency);
            Assert.Equal(1e-7, lVector.Metadata.VoltageScale, 15);
            Assert.Equal(new[] { "A,1,1,2", "A,1,1,3" }, lOpened.ChannelMappings.Select(a => a.ElectrodePosition.ToString()));
            var lBytes = new byte[lVector.DataRegion.Length];
            lOpened.ReadEntry(lVector.DataRegion, lBytes, 0, 0, lBytes.Length);
            Assert.Equal(2 * sizeof(short), lVector.Metadata.GetBlockSize());
            Assert.Equal(3, BitConverter.ToInt16(lBytes, (1 * 2 + 1) * 2));
        }

        [Fact]
        public void RefusesChangedHeaderAndUnknownMagic()
        {
            var lPath = TestFiles.WriteRecording();
            var lBytes = File.ReadAllBytes(lPath);
            // One flipped bit at byte 40, which lies inside the range the CRC covers, has to fail
            // the checksum; the bit is flipped back before the version case.
            lBytes[40] ^= 0x01;
            File.WriteAllBytes(lPath, lBytes);
            Assert.Throws<BadChecksumException<uint>>(() => OpenRead(lPath));
            lBytes[40] ^= 0x01;
            lBytes[12] = 2; // major version 2
            // The CRC is recomputed so that only the unsupported major version can make the open
            // fail.
            File.WriteAllBytes(lPath, FixCrc(lBytes));
            Assert.Throws<FileLoadError>(() => OpenRead(lPath));
            // Sixteen zero bytes cannot be parsed as a header at all.
            File.WriteAllBytes(lPath, new byte[16]);
            Assert.Throws<HeaderParseException>(() => OpenRead(lPath));
        }

        [Fact]
        public void UnknownRecordIsReportedAndSkipped()
        {
            var lPath = TestFiles.WriteRecording();
            var lBytes = File.ReadAllBytes(lPath);
            lBytes[36 + 7] = 0x42; // the first record's parser id
            // The CRC is recomputed so that the file still opens and only the record fails.
            File.WriteAllBytes(lPath, FixCrc(lBytes));

            using var lOpened = OpenRead(lPath);
            Assert.Single(lOpened.LoadProblems);
            Assert.IsType<SkippedEntry>(lOpened.GetEntryAtIndex(0));
            // Tags still load even though one record was skipped.
            Assert.Equal("value", lOpened.TagCollection.Strings["key"]);
        }

        private static byte[] FixCrc(byte[] aBytes)
        {
            // The CRC covers bytes 0 to 1017 and is stored as four bytes at 1020.
            BitConverter.GetBytes(CRC32.Compute(aBytes.Take(1018).ToArray())).CopyTo(aBytes, 1020);
            return aBytes;
        }
    }
}
