/*
 * Reads a recording from TestFiles.WriteRecording through SimpleAxisFile, checking raw voltage
 * loaded whole or by time range and by channel or electrode selection, and spike loading, with
 * stored shorts scaled by 1e-6.
 */
using System.Linq;
using Lorlato.Files.SimpleFileAccess;
using Lorlato.NaCl.Electrodes;
using Xunit;

namespace Lorlato.Tests
{
    public class SimpleAxisFileTests
    {
        [Fact]
        public void LoadsWholeRawVoltage()
        {
            using var lFile = new SimpleAxisFile(TestFiles.WriteRecording());
            var lData = lFile.RawVoltageData.LoadData();

            Assert.Equal(TestFiles.Frequency, lFile.RawVoltageData.SamplingFrequency);
            Assert.Equal(TestFiles.Samples / TestFiles.Frequency, lFile.RawVoltageData.FileDuration, 9);
            // Data is indexed channel then sample, 4 × 50; element [2, 49] is Value(49, 2) = 492,
            // scaled to 492e-6.
            Assert.Equal(new[] { 4, TestFiles.Samples }, new[] { lData.GetLength(0), lData.GetLength(1) });
            Assert.Equal(TestFiles.Value(49, 2) * 1e-6, lData[2, 49], 12);
            Assert.Equal(TestFiles.Mappings, lFile.ChannelMap.ToArray());
        }

        [Fact]
        public void LoadsTimeRangeOfSelectedChannelsAndElectrodes()
        {
            using var lFile = new SimpleAxisFile(TestFiles.WriteRecording());
            // Rows follow the requested order, channel 3 then channel 1, and 0.010 to 0.020 s at
            // 1000 Hz selects samples 10 to 19, so [1, 9] is sample 19 of channel 1.
            var lByChannel = lFile.RawVoltageData.LoadData(0.010, 0.020, new[] { TestFiles.Mappings[3].ChannelID, TestFiles.Mappings[1].ChannelID });
            var lByElectrode = lFile.RawVoltageData.LoadData(0.010, new[] { TestFiles.Mappings[2].ElectrodePosition });

            Assert.Equal(new[] { 2, 10 }, new[] { lByChannel.GetLength(0), lByChannel.GetLength(1) });
            Assert.Equal(TestFiles.Value(10, 3) * 1e-6, lByChannel[0, 0], 12);
            Assert.Equal(TestFiles.Value(19, 1) * 1e-6, lByChannel[1, 9], 12);
            // With only a start time the load runs to the end: 50 - 10 = 40 samples.
            Assert.Equal(TestFiles.Samples - 10, lByElectrode.GetLength(1));
            Assert.Equal(TestFiles.Value(10, 2) * 1e-6, lByElectrode[0, 0], 12);
        }

        [Fact]
        public void UnknownChannelOrTimePastTheEndThrows()
        {
            using var lFile = new SimpleAxisFile(TestFiles.WriteRecording());
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() =>
                lFile.RawVoltageData.LoadData(new[] { new ElectrodePosition(new WellCoordinates('D', 6), 4, 4) }));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => lFile.RawVoltageData.LoadData(0, 2 * lFile.RawVoltageData.FileDuration));
        }

        [Fact]
        public void LoadsEverySpikeToTheEndAndBySelection()
        {
            using var lFile = new SimpleAxisFile(TestFiles.WriteRecording());
            var lAll = lFile.SpikeData.LoadSpikes().ToList();
            var lOne = lFile.SpikeData.LoadSpikes(0.010, 0, new[] { TestFiles.Mappings[2].ElectrodePosition }).ToList();

            Assert.Equal(TestFiles.SpikeSamples.Select(a => (ulong)a), lAll.Select(a => a.StartingSample));
            Assert.Equal(TestFiles.Mappings[1].ChannelID, lAll[1].Channel);
            Assert.Equal(Enumerable.Range(0, 4).Select(j => TestFiles.Value(2, j) * 1e-6), lAll[2].Data);
            // Spike i is on channel i % 4 with waveform Value(i, j); only spike 2, at sample 45,
            // lies on the chosen electrode and after 0.010 s, and an end of 0 does not cut it off.
            Assert.Equal(new ulong[] { 45 }, lOne.Select(a => a.StartingSample));
        }
    }
}
