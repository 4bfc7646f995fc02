/*
 * Checks LorlatoFile writing: empty files, appends past the primary table, data entries grown by
 * copying sample ranges from another file, in-place replacement, tag revisions, and merging whole
 * files or only their tags. Each test writes through one handle, disposes it and reopens the path,
 * so the assertions see what a later reader sees. Source recordings come from
 * TestFiles.WriteRecording, whose samples follow TestFiles.Value.
 */
using System;
using System.IO;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Tagging;
using Xunit;

namespace Lorlato.Tests
{
    public class LorlatoFileWriteTests
    {
        private static LorlatoFile Open(string aPath, FileAccess aAccess = FileAccess.ReadWrite) => LorlatoFile.Open(aPath, FileMode.Open, aAccess, FileShare.Read);

        [Fact]
        public void CreatesAnEmptyFileThatTakesAppends()
        {
            var lPath = TestFiles.NewPath();
            // Creating and disposing at once, with nothing appended, must still leave a file that
            // reopens empty and accepts appends.
            LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read).Dispose();
            using var lFile = Open(lPath);
            Assert.Empty(lFile.GetAllEntries());
            Assert.True(lFile.CanAppendEntries);
        }

        [Fact]
        public void AppendsPastAFullTableIntoASubHeader()
        {
            var lPath = TestFiles.NewPath();
            // Each string tag becomes its own entry, as the 130 entries after reopening show; the
            // test name places the later ones in a sub header past the full table.
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
                for (var i = 0; i < 130; i++)
                    lFile.TagCollection.Strings["k" + i] = "v" + i;
            using var lOpened = Open(lPath, FileAccess.Read);
            Assert.Equal(130, lOpened.GetAllEntries().Length);
            Assert.Equal("v129", lOpened.TagCollection.Strings["k129"]);
        }

        [Fact]
        public void AppendsDataIntoTheEntryThatFillsThePrimaryTable()
        {
            var lPath = TestFiles.NewPath();
            using (var lSource = Open(TestFiles.WriteRecording(), FileAccess.Read))
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                // The 122 tags take indexes 0 to 121, so the data entry lands at index 122, the
                // 123rd entry, which the test name ties to filling the primary table.
                for (var i = 0; i < 122; i++)
                    lFile.TagCollection.Strings["k" + i] = "v" + i;
                // Copies 2 samples from sample 0 of the source's raw voltage into the empty data
                // entry: 2 samples × 4 channels × 2 bytes = 16 bytes, as asserted below.
                lSource.AppendToBlockVectorData((BlockVectorData)lFile.Append(new BlockVectorData(null, -1, 0)), new byte[64], 0, 2);
            }
            using (var lFile = Open(lPath))
            {
                Assert.Equal(123, lFile.GetAllEntries().Length);
                // A tag appended in a later session must go after the data entry without
                // disturbing its bytes.
                lFile.TagCollection.Strings["after"] = "data";
            }
            using var lOpened = Open(lPath, FileAccess.Read);
            var lData = (BlockVectorData)lOpened.GetEntryAtIndex(122);
            var lBytes = new byte[lData.Length];
            lOpened.ReadEntry(lData, lBytes, 0, 0, lBytes.Length);
            Assert.Equal(2 * 4 * 2, lBytes.Length);
            // The last short is sample 1 of channel 3, Value(1, 3) = 13.
            Assert.Equal(TestFiles.Value(1, 3), BitConverter.ToInt16(lBytes, lBytes.Length - 2));
            Assert.Equal("data", lOpened.TagCollection.Strings["after"]);
        }

        [Fact]
        public void ReplacingAnEntryWithAnotherTypeRecordsTheNewType()
        {
            var lPath = TestFiles.NewPath();
            var lTag = new KeyValuePairTagEntry("k", "v", Guid.NewGuid());
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
                lFile.ReplaceEntry(lFile.Append(new BlockVectorData(null, -1, lTag.Length)), lTag);
            using var lOpened = Open(lPath, FileAccess.Read);
            Assert.IsType<KeyValuePairTagEntry>(lOpened.GetEntryAtIndex(0));
            Assert.Equal("v", lOpened.TagCollection.Strings["k"]);
        }

        [Fact]
        public void AppendingToAReadOnlyFileIsRefused()
        {
            using var lFile = Open(TestFiles.WriteRecording(), FileAccess.Read);
            Assert.False(lFile.CanAppendEntries);
            // With Read access CanAppendEntries is false, and Append throws
            // InvalidOperationException instead of writing.
            Assert.Throws<InvalidOperationException>(() => lFile.Append(new NotesArray(new[] { new Notes("a", "b", "c") })));
        }

        [Fact]
        public void RewritesNotesInPlaceAndRefusesAnotherLength()
        {
            var lPath = TestFiles.WriteRecording();
            using (var lFile = Open(lPath))
            {
                var lNotes = lFile.First<NotesArray>();
                lNotes.Update("someone else", "recording", "description");
                // The updated notes overwrite their own bytes; HeadNotesStart is then set to the
                // entry's Start, and the reopened file reports that same position.
                lNotes.WriteNotesInPlace(lFile);
                lFile.HeadNotesStart = lNotes.Start;
                // The two-note array differs in length from the stored one, so ReplaceEntry throws
                // InvalidOperationException; the earlier in-place write still reaches the file, as
                // checked after reopening.
                var lLonger = new NotesArray(new[] { new Notes("a", "b", "c"), new Notes("d", "e", "f") });
                Assert.Throws<InvalidOperationException>(() => lFile.ReplaceEntry(lNotes, lLonger));
            }
            using var lOpened = Open(lPath, FileAccess.Read);
            Assert.Equal("someone else", lOpened.First<NotesArray>().HeadNotes.Investigator);
            Assert.Equal(lOpened.First<NotesArray>().Start, lOpened.HeadNotesStart);
        }

        [Fact]
        public void TagRevisionsDeletionAndRestoreReadBack()
        {
            var lPath = TestFiles.WriteRecording();
            using (var lFile = Open(lPath))
            {
                lFile.TagCollection.Strings["key"] = "changed";
                lFile.TagCollection.AnnotationTags.Single().Delete();
            }
            using (var lFile = Open(lPath))
            {
                Assert.Equal("changed", lFile.TagCollection.Strings["key"]);
                // After reopening, the new value wins and the deleted annotation is still listed
                // with IsDeleted set, which is what lets Restore bring it back; the third open
                // checks that the restore was kept.
                var lAnnotation = lFile.TagCollection.AnnotationTags.Single();
                Assert.True(lAnnotation.IsDeleted);
                lAnnotation.Restore();
            }
            using var lOpened = Open(lPath, FileAccess.Read);
            Assert.False(lOpened.TagCollection.AnnotationTags.Single().IsDeleted);
        }

        [Fact]
        public void AppendsBlockVectorsFromAnotherFile()
        {
            var lCopyPath = TestFiles.NewPath();
            using (var lSource = Open(TestFiles.WriteRecording(), FileAccess.Read))
            using (var lCopy = LorlatoFile.Open(lCopyPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                // AppendRange yields one result per item here: one for the channel map, and two
                // for the voltage and spike sets.
                Assert.Single(lCopy.AppendRange(new Entry[] { lSource.ChannelMappings }));
                Assert.Equal(2, lCopy.AppendRange(lSource.BlockVectorSets).Count());
            }
            using var lOpened = Open(lCopyPath, FileAccess.Read);
            var lVoltage = lOpened.GetRawVoltage();
            var lBytes = new byte[lVoltage.DataRegion.Length];
            lOpened.ReadEntry(lVoltage.DataRegion, lBytes, 0, 0, lBytes.Length);
            // The last short of the copied voltage is Value(49, 3) = 493, so the whole region came
            // across.
            Assert.Equal(TestFiles.Value(49, 3), BitConverter.ToInt16(lBytes, lBytes.Length - 2));
            Assert.Equal(2, lOpened.BlockVectorSets.Length);
            // Only one of the two sets is a BlockVectorSet, and its data begins with the first
            // spike's starting sample 3 as a ulong; lBytes is reused, being larger than the 8
            // bytes read.
            var lSpikes = lOpened.BlockVectorSets.OfType<BlockVectorSet>().Single().DataRegion;
            lOpened.ReadEntry(lSpikes, lBytes, 0, 0, 8);
            Assert.Equal((ulong)TestFiles.SpikeSamples[0], BitConverter.ToUInt64(lBytes, 0));
            Assert.Equal(TestFiles.Mappings, lOpened.ChannelMappings.ToArray());
        }

        [Fact]
        public void CopiesASampleRangeIntoAnotherFilesData()
        {
            var lTargetPath = TestFiles.NewPath();
            using (var lSource = Open(TestFiles.WriteRecording(), FileAccess.Read))
            using (var lTarget = LorlatoFile.Open(lTargetPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                var lData = (BlockVectorData)lTarget.Append(new BlockVectorData(null, -1, 0));
                // Copies samples 10 to 12 and keeps the returned entry, since the next call
                // appends samples 13 and 14 to that one.
                lData = lSource.AppendToBlockVectorData(lData, new byte[64], 10, 3, true);
                lSource.AppendToBlockVectorData(lData, new byte[64], 13, 2);
            }
            using var lOpened = Open(lTargetPath, FileAccess.Read);
            var lCopied = lOpened.First<BlockVectorData>();
            var lBytes = new byte[lCopied.Length];
            lOpened.ReadEntry(lCopied, lBytes, 0, 0, lBytes.Length);
            // Five samples × 4 channels × 2 bytes give 40 bytes, running from Value(10, 0) = 100
            // to Value(14, 3) = 143.
            Assert.Equal(5 * 4 * 2, lBytes.Length);
            Assert.Equal(TestFiles.Value(10, 0), BitConverter.ToInt16(lBytes, 0));
            Assert.Equal(TestFiles.Value(14, 3), BitConverter.ToInt16(lBytes, lBytes.Length - 2));
        }

        [Fact]
        public void MergesAWholeFileIntoOneThatHoldsEntries()
        {
            var lPath = TestFiles.NewPath();
            using (var lSource = Open(TestFiles.WriteRecording(), FileAccess.Read))
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                // The target already holds a tag, so the merge must append after existing entries
                // rather than into an empty file.
                lFile.TagCollection.Strings["first"] = "tag";
                lFile.Merge(lSource);
            }
            using var lOpened = Open(lPath, FileAccess.Read);
            Assert.Equal(2, lOpened.BlockVectorSets.Length);
            var lVoltage = lOpened.GetRawVoltage();
            var lBytes = new byte[lVoltage.DataRegion.Length];
            lOpened.ReadEntry(lVoltage.DataRegion, lBytes, 0, 0, lBytes.Length);
            Assert.Equal(TestFiles.Value(49, 3), BitConverter.ToInt16(lBytes, lBytes.Length - 2));
            lOpened.ReadEntry(lOpened.BlockVectorSets.OfType<BlockVectorSet>().Single().DataRegion, lBytes, 0, 0, 8);
            Assert.Equal((ulong)TestFiles.SpikeSamples[0], BitConverter.ToUInt64(lBytes, 0));
            Assert.Equal("value", lOpened.TagCollection.Strings["key"]);
        }

        [Fact]
        public void MergesATagOfAnUnknownTypeAsItStands()
        {
            var lSourcePath = TestFiles.NewPath();
            var lPath = TestFiles.NewPath();
            using (var lSource = LorlatoFile.Open(lSourcePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                // A key/value tag with empty strings is appended only to be overwritten: its first
                // two bytes get 0x0E and bytes 36 to 43 a known pattern.
                var lTag = lSource.Append(new KeyValuePairTagEntry("", "", Guid.NewGuid()));
                lSource.WriteEntry(lTag, BitConverter.GetBytes((ushort)0x0E), 0, 0, 2);
                lSource.WriteEntry(lTag, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 36, 0, 8);
            }
            using (var lSource = Open(lSourcePath, FileAccess.Read))
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
                lFile.Merge(lSource, aTagsOnly: true);
            using var lOpened = Open(lPath, FileAccess.Read);
            var lBytes = new byte[8];
            lOpened.ReadEntry(lOpened.GetEntryAtIndex(0), lBytes, 36, 0, 8);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, lBytes);
        }

        [Fact]
        public void MergesTagsAndShiftsThemIntoTheSampleBounds()
        {
            var lSourcePath = TestFiles.WriteRecording();
            var lAllPath = TestFiles.NewPath();
            var lBoundedPath = TestFiles.NewPath();
            using (var lSource = Open(lSourcePath, FileAccess.Read))
            {
                using (var lAll = LorlatoFile.Open(lAllPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
                    lAll.Merge(lSource, aTagsOnly: true);
                using (var lBounded = LorlatoFile.Open(lBoundedPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
                    lBounded.MergeTags(lSource, 2, 10);
            }
            using (var lAll = Open(lAllPath, FileAccess.Read))
            {
                Assert.Equal("value", lAll.TagCollection.Strings["key"]);
                Assert.Single(lAll.TagCollection.AnnotationTags);
                Assert.Empty(lAll.GetAll<NotesArray>());
            }
            using var lBounded2 = Open(lBoundedPath, FileAccess.Read);
            Assert.Equal(3, ((AnnotationTagEntry)lBounded2.TagCollection.AnnotationTags.Single().Head).EventTimeSample);
        }
    }
}
