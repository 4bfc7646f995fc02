/*
 * Writes a small recording through TestFiles, reopens it read-only and checks that each part
 * (notes, channel map, raw voltage metadata and samples, string and annotation tags) reads back as
 * written.
 */
using System;
using System.IO;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Xunit;

namespace Lorlato.Tests
{
    public class LorlatoFileTests
    {
        [Fact]
        public void WrittenRecordingReadsBack()
        {
            var lPath = TestFiles.WriteRecording();
            using var lFile = LorlatoFile.Open(lPath, FileMode.Open, FileAccess.Read, FileShare.Read);

            Assert.Empty(lFile.LoadProblems);
            Assert.Equal("investigator", lFile.First<NotesArray>().HeadNotes.Investigator);
            Assert.Equal(TestFiles.Mappings, lFile.ChannelMappings.ToArray());
            var lVoltage = lFile.GetRawVoltage();
            Assert.Equal(TestFiles.Frequency, lVoltage.Metadata.SamplingFrequency);
            var lBytes = new byte[lVoltage.DataRegion.Length];
            lFile.ReadEntry(lVoltage.DataRegion, lBytes, 0, 0, lBytes.Length);
            // Samples are interleaved by sample, four channels each at two bytes apiece, so sample
            // 7 of channel 3 sits at byte (7 * 4 + 3) * 2 = 62 and holds 73.
            Assert.Equal(TestFiles.Value(7, 3), BitConverter.ToInt16(lBytes, (7 * 4 + 3) * 2));
            Assert.Equal("value", lFile.TagCollection.Strings["key"]);
            Assert.Equal("note", lFile.TagCollection.AnnotationTags.Single().Head is Lorlato.Files.Tagging.AnnotationTagEntry a ? a.NoteText : null);
        }
    }
}
