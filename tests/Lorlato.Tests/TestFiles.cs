/*
 * Builds the recordings the tests read: each call writes a fresh temporary file with one note, a
 * map of the first four channels of a PlateType.TwentyFourWell plate, interleaved raw voltage
 * samples following Value, a spike vector of three fixed-size blocks, and a string and an
 * annotation tag.
 */
using System;
using System.IO;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Tagging;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Tests
{
    /// <summary>
    /// Writes small recordings with LorlatoFile, as a user of the library would.
    /// </summary>
    internal static class TestFiles
    {
        public const double Frequency = 1000;
        public const int Samples = 50;
        public static readonly PlateType Plate = PlateType.TwentyFourWell;

        public static readonly int[] SpikeSamples = { 3, 20, 45 };
        /// <summary>
        /// Each spike block is a 30-byte header followed by four 2-byte waveform samples, 38 bytes
        /// in all.
        /// </summary>
        public const int SpikeHeaderSize = 30, SpikeWaveformLength = 4, SpikeBlockSize = SpikeHeaderSize + SpikeWaveformLength * 2;

        /// <summary>
        /// A new GUID per path keeps calls apart, so FileMode.CreateNew does not meet an existing
        /// file.
        /// </summary>
        public static string NewPath() => Path.Combine(Path.GetTempPath(), $"lorlato-{Guid.NewGuid():N}.raw");

        public static ChannelMapping[] Mappings => Plate.GetMappingArray().Take(4).ToArray();

        /// <summary>Sample value of channel c at sample s.</summary>
        public static short Value(int aSample, int aChannel) => (short)(aSample * 10 + aChannel);

        /// <summary>
        /// A recording with notes, a channel map, a raw voltage vector of known samples, and two tags.
        /// </summary>
        public static string WriteRecording()
        {
            var lPath = NewPath();
            using (var lFile = LorlatoFile.Open(lPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
            {
                lFile.Append(new NotesArray(new[] { new Notes("investigator", "recording", "description") }));
                lFile.Append(new ChannelMappingEntry(Plate, Mappings));
                var lChannels = Mappings.Select(a => a.ChannelID).ToArray();
                // Shorts are laid out sample by sample with the four channels together: 50 × 4 × 2
                // = 400 bytes.
                var lBytes = new byte[Samples * lChannels.Length * sizeof(short)];
                for (var s = 0; s < Samples; s++)
                    for (var c = 0; c < lChannels.Length; c++)
                        BitConverter.GetBytes(Value(s, c)).CopyTo(lBytes, (s * lChannels.Length + c) * sizeof(short));
                // The data entry is appended at full size and filled afterwards; the header
                // appended next refers to it.
                var lData = lFile.Append(new BlockVectorData(null, -1, lBytes.Length));
                lFile.WriteEntry(lData, lBytes, 0, 0, lBytes.Length);
                var lNow = DateTime.Now;
                // The header ties the four channels, 1000 Hz and the 1e-6 factor that readers
                // scale samples by to the data entry, with a duration of 50 / 1000 = 0.05 s.
                lFile.Append((Entry)ContinuousBlockVectorHeaderEntry.ConstructNew(SampleType.Short, BlockVectorNames.VoltageBlockVector, "", Frequency, 1e-6,
                    lChannels, new[] { DataSetNames.RawSamples }, 1, lNow, lNow, lNow, lNow, Samples / Frequency, lData));
                var lSpikes = new byte[SpikeSamples.Length * SpikeBlockSize];
                for (var i = 0; i < SpikeSamples.Length; i++)
                {
                    // Bytes 0 to 7 of each block hold the starting sample as a ulong and bytes
                    // from 8 the channel ID value; spike i takes channel i % 4.
                    BitConverter.GetBytes((ulong)SpikeSamples[i]).CopyTo(lSpikes, i * SpikeBlockSize);
                    BitConverter.GetBytes(lChannels[i % lChannels.Length].Value).CopyTo(lSpikes, i * SpikeBlockSize + 8);
                    for (var j = 0; j < SpikeWaveformLength; j++)
                        BitConverter.GetBytes(Value(i, j)).CopyTo(lSpikes, i * SpikeBlockSize + SpikeHeaderSize + j * 2);
                }
                var lSpikeData = (BlockVectorData)lFile.Append(new BlockVectorData(null, -1, lSpikes.Length));
                lFile.WriteEntry(lSpikeData, lSpikes, 0, 0, lSpikes.Length);
                lFile.Append(new BlockVectorHeader(null, -1, Frequency, 1e-6, lNow, lNow, lSpikeData, (uint)lChannels.Length, SpikeWaveformLength, SpikeHeaderSize));
                lFile.Append(new BlockVectorHeaderExtension(BlockVectorDataType.SpikeFile, lNow, lNow, Samples / Frequency, DataSetNames.Spike, ""));
                lFile.TagCollection.Strings["key"] = "value";
                lFile.TagCollection.Add(new AnnotationTagEntry(AnnotationType.User, "note", Mappings[0].ElectrodePosition, Frequency, 5, 0, Guid.NewGuid(), 0));
            }
            return lPath;
        }
    }
}
