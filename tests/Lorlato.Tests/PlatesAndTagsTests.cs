/*
 * Checks plate tables, LED maps, calibration data and tag entries, mostly by round trips. The
 * plate tests compare well and channel counts, grid size and distinct positions, and the LED test
 * looks up every LED id back to its position. The calibration tests serialize, change bytes and
 * expect the CRC-32 in the last four bytes to refuse the change. The tag tests serialize each tag
 * kind through its byte[] conversion and read it back with TagEntry.Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.Tagging;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Hardware.Neurofaces;
using Lorlato.NaCl.Leds;
using Xunit;

namespace Lorlato.Tests
{
    public class PlatesAndTagsTests
    {
        /// <summary>
        /// The channels per well follow from the data: 384 / 24 = 16, 768 / 48 = 16, and 384 / 6 =
        /// 64 for the linear plate.
        /// </summary>
        [Theory]
        [InlineData(PlateType.TwentyFourWell, 24, 384)]
        [InlineData(PlateType.FortyEightWell, 48, 768)]
        [InlineData(PlateType.LinearSixWell, 6, 384)]
        public void PlateTablesDescribeThePlate(PlateType aType, int aWells, int aChannels)
        {
            var lDimensions = aType.GetPlateDimensions();
            Assert.Equal(aWells, aType.GetNumWells());
            Assert.Equal(aChannels, aType.GetNumChannels());
            Assert.Equal(aChannels, aType.GetMappingArray().Length);
            Assert.Equal(aWells, lDimensions.WellRows * lDimensions.WellColumns);
            Assert.Equal(aWells, lDimensions.Wells.Count());
            // Wells must have distinct grid positions and channels must have distinct electrode
            // positions, so no two entries share a place.
            Assert.Equal(aWells, lDimensions.Wells.Select(a => (a.XPosition, a.YPosition)).Distinct().Count());
            Assert.Equal(aChannels, aType.GetMappingArray().Select(a => a.ElectrodePosition).Distinct().Count());
        }

        [Fact]
        public void TwentyFourWellGroupTwoIsWiredLikeGroupZero()
        {
            var lMappings = PlateType.TwentyFourWell.GetMappingArray();
            // Single throws if a channel id has no mapping or more than one, so this also checks
            // that each channel has exactly one mapping.
            ElectrodeCoordinates ElectrodeOf(byte aGroup, byte aChannel) => lMappings.Single(a => a.ChannelID == new ChannelId(aGroup, aChannel)).ElectrodePosition.Electrode;
            // Every channel of group 2 must reach the same electrode as the same channel of group
            // 0.
            for (byte lChannel = 0; lChannel < ChannelId.ArtichokeChannelMaximum; lChannel++)
                Assert.Equal(ElectrodeOf(0, lChannel), ElectrodeOf(2, lChannel));
        }

        [Theory]
        [InlineData(PlateType.TwentyFourWell)]
        [InlineData(PlateType.FortyEightWell)]
        [InlineData(PlateType.NinetySixWell)]
        public void LedMapsGoBothWays(PlateType aType)
        {
            var lMap = LedMap.Map(aType);
            // Seen as a dictionary, the map goes from a position to its LED ids. Its LedId indexer
            // must lead each of those ids back to the same position.
            IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> lByPosition = lMap;
            foreach (var lPair in lByPosition)
                foreach (var lId in lPair.Value)
                    Assert.Equal(lPair.Key, lMap[lId]);
            Assert.True(LedMap.IsSuppported(aType));
            // PlateType.Empty has no map and is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => LedMap.Map(PlateType.Empty));
        }

        [Fact]
        public void CalibrationDataRoundTripsAndItsCrcRefusesAChangedByte()
        {
            // One calibration row holds a value only at channel 5, so a round trip that dropped or
            // moved values would show.
            var lCalibrations = new short[1, NeurofaceCalibrationData.MaestroChannelCount];
            lCalibrations[0, 5] = 42;
            var lData = new NeurofaceCalibrationData(new DateTime(2024, 5, 6, 7, 8, 9), new[] { AnalogMode.NeuralSpikes }, 2.5f, lCalibrations);
            var lBytes = new byte[lData.GetSize()];
            lData.Serialize(lBytes);

            Assert.True(lData.CompareCalibrations(NeurofaceCalibrationData.Deserialize(lBytes)));
            // Inverting every bit of a middle byte must make Deserialize fail.
            lBytes[lBytes.Length / 2] ^= 0xFF;
            Assert.ThrowsAny<Exception>(() => NeurofaceCalibrationData.Deserialize(lBytes));
        }

        [Fact]
        public void CalibrationWithAnUnreadableDateLoadsWithMinValueWhenItsCrcMatches()
        {
            var lData = new NeurofaceCalibrationData(new DateTime(2024, 5, 6), new[] { AnalogMode.NeuralSpikes }, 2.5f, new short[1, NeurofaceCalibrationData.MaestroChannelCount]);
            var lBytes = new byte[lData.GetSize()];
            lData.Serialize(lBytes);
            BitConverter.GetBytes((short)13).CopyTo(lBytes, 2 + 2); // month 13

            // The changed date no longer matches the stored checksum, so loading is refused with
            // BadChecksumException<int>.
            Assert.Throws<BadChecksumException<int>>(() => NeurofaceCalibrationData.Deserialize(lBytes));
            // Recomputing CRC-32 over all but the last four bytes and writing it there makes the
            // checksum match. Only the bad date is left, and it is read as DateTime.MinValue.
            new CRC32().ComputeHash(lBytes, 0, lBytes.Length - 4).CopyTo(lBytes, lBytes.Length - 4);
            Assert.Equal(DateTime.MinValue, NeurofaceCalibrationData.Deserialize(lBytes).CalibrationDate);
        }

        public static IEnumerable<object[]> EventTags()
        {
            var lPosition = PlateType.TwentyFourWell.GetMappingArray()[0].ElectrodePosition;
            yield return new object[] { new AnnotationTagEntry(AnnotationType.User, "note", lPosition, 1000, 5, 1, Guid.NewGuid(), 0) };
            yield return new object[] { new DoseTagEntry("dose", new[] { Tuple.Create(new WellCoordinates('B', 2), new WellCoordinates('A', 1)) }, 1000, 6, 0, Guid.NewGuid(), 0) };
            yield return new object[] { new DataLossEventTagEntry(InterpolationMode.Linear, "lost", 1000, 7, 3, Guid.NewGuid(), 0) };
            yield return new object[] { new StimulationEventTagEntry(Guid.NewGuid(), Guid.NewGuid(), 3, 4, 1000, 8, 2, Guid.NewGuid()) };
            var lCalibrations = new short[1, NeurofaceCalibrationData.MaestroChannelCount];
            // Eight channels carry 42, so the calibration tag holds nonzero data.
            for (var i = 0; i < 8; i++) lCalibrations[0, i] = 42;
            yield return new object[] { new DeviceCalibrationTagEntry(AnalogMode.NeuralSpikes, new NeurofaceCalibrationData(new DateTime(2024, 5, 6), new[] { AnalogMode.NeuralSpikes }, 2.5f, lCalibrations)) };
        }

        [Theory]
        [MemberData(nameof(EventTags))]
        public void EventTagsReadBackThroughTheTagReader(TagEntry aTag)
        {
            // The explicit conversion to byte[] serializes the tag, and the whole buffer length is
            // passed to Deserialize.
            var lBytes = (byte[])aTag;
            var lProblems = new List<IFileLoadProblem>();
            var lRead = TagEntry.Deserialize(lProblems, lBytes.Length, lBytes);

            // A clean read gives no problems, the same runtime type and an equal tag.
            Assert.Empty(lProblems);
            Assert.Equal(aTag.GetType(), lRead.GetType());
            Assert.Equal(aTag, lRead);
        }

        [Fact]
        public void TagWithAnUnreadableDateLoadsWithAWarning()
        {
            var lBytes = (byte[])new KeyValuePairTagEntry("k", "v", Guid.NewGuid());
            // The key/value tag carries no checksum refusal, unlike the calibration data. With the
            // bad month it loads with exactly one problem and MinValue as its date.
            BitConverter.GetBytes((short)13).CopyTo(lBytes, 2 + 2); // month 13
            var lProblems = new List<IFileLoadProblem>();
            var lRead = (KeyValuePairTagEntry)TagEntry.Deserialize(lProblems, lBytes.Length, lBytes);

            Assert.Single(lProblems);
            Assert.Equal(DateTime.MinValue, lRead.CreationDate);
        }
    }
}
