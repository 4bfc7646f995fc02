// Writes a small recording with LorlatoFile, reads it back with SimpleAxisFile and, given the URL of the
// instrument software (or its stand-in), drives both remote controls through a few calls.
using System;
using System.IO;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.SimpleFileAccess;
using Lorlato.Files.Tagging;
using Lorlato.NaCl.Electrodes;
using Lorlato.RemoteControl;

// 3000 samples at 1000 Hz make a three-second recording; samples / frequency = 3.0 is passed below
// as the duration of both the voltage data and the spike data.
const double frequency = 1000;
const int samples = 3000;
var path = Path.Combine(Path.GetTempPath(), $"example-{Guid.NewGuid():N}.raw");
// At most the first 16 electrodes of the 24-well map are used, and their channel IDs fix the order
// of channels inside each voltage sample.
var mappings = PlateType.TwentyFourWell.GetMappingArray().Take(16).ToArray();
var channels = mappings.Select(a => a.ChannelID).ToArray();
// One timestamp serves as every start and end time in the headers below.
var now = DateTime.Now;

// 1. Write a recording: notes, channel map, raw voltage, spikes and a tag.
using (var file = LorlatoFile.Open(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
{
    file.Append(new NotesArray(new[] { new Notes("Ada", "Example recording", "Three seconds of a sine wave") }));
    file.Append(new ChannelMappingEntry(PlateType.TwentyFourWell, mappings));

    // Samples are interleaved, with one short per channel for each sample, so with all 16 mappings
    // taken the buffer is 3000 × 16 × 2 = 96000 bytes.
    var voltage = new byte[samples * channels.Length * sizeof(short)];
    // Channel c gets a sine of c + 1 cycles per second with amplitude 1000. Sample s of channel c
    // lands at byte (s × channels + c) × 2, so with 16 channels s = 1, c = 2 gives byte 36.
    for (var s = 0; s < samples; s++)
        for (var c = 0; c < channels.Length; c++)
            BitConverter.GetBytes((short)(1000 * Math.Sin(2 * Math.PI * (c + 1) * s / frequency))).CopyTo(voltage, (s * channels.Length + c) * sizeof(short));
    // The data entry is appended and filled before its header is appended, because the header
    // refers to the entry this call returns.
    var voltageData = file.Append(new BlockVectorData(null, -1, voltage.Length));
    file.WriteEntry(voltageData, voltage, 0, 0, voltage.Length);
    file.Append((Entry)ContinuousBlockVectorHeaderEntry.ConstructNew(SampleType.Short, BlockVectorNames.VoltageBlockVector, "", frequency, 1e-6,
        channels, new[] { DataSetNames.RawSamples }, 1, now, now, now, now, samples / frequency, voltageData));

    // Spike blocks: sample (8 bytes), channel (2), threshold (4), two doubles, then the waveform.
    const int spikeHeader = 30, waveform = 8, block = spikeHeader + waveform * sizeof(short);
    var spikes = new byte[5 * block];
    for (var i = 0; i < 5; i++)
    {
        // Spike i sits at sample 100 + 500i, giving samples 100 to 2100, all within the 3000
        // samples; the threshold, the two doubles and the waveform are left zero.
        BitConverter.GetBytes((ulong)(i * 500 + 100)).CopyTo(spikes, i * block);
        BitConverter.GetBytes(channels[i].Value).CopyTo(spikes, i * block + 8);
    }
    var spikeData = (BlockVectorData)file.Append(new BlockVectorData(null, -1, spikes.Length));
    file.WriteEntry(spikeData, spikes, 0, 0, spikes.Length);
    // The header repeats the layout used to fill the blocks above: the channel count, a waveform
    // length of 8 and a block header size of 30.
    file.Append(new BlockVectorHeader(null, -1, frequency, 1e-6, now, now, spikeData, (uint)channels.Length, waveform, spikeHeader));
    file.Append(new BlockVectorHeaderExtension(BlockVectorDataType.SpikeFile, now, now, samples / frequency, DataSetNames.Spike, ""));

    // The tag marks sample 1500, which is 1.5 s at 1000 Hz, on the first electrode; it is read
    // back further down.
    file.TagCollection.Add(new AnnotationTagEntry(AnnotationType.User, "Compound added", mappings[0].ElectrodePosition, frequency, 1500, 0, Guid.NewGuid(), 0));
}

// 2. Read it back.
using (var simple = new SimpleAxisFile(path))
{
    var data = simple.RawVoltageData.LoadData(0, 0.005, new[] { mappings[0].ElectrodePosition });
    Console.WriteLine($"Sampling frequency: {simple.RawVoltageData.SamplingFrequency} Hz, duration: {simple.RawVoltageData.FileDuration} s, channels: {simple.ChannelMap.Count()}");
    Console.WriteLine($"First samples of {mappings[0].ElectrodePosition}: {string.Join(", ", Enumerable.Range(0, data.GetLength(1)).Select(i => data[0, i].ToString("0.######")))} V");
    // Five spike blocks were written, so five spikes are expected here.
    Console.WriteLine($"Spikes: {simple.SpikeData.LoadSpikes().Count()}");
}
using (var file = LorlatoFile.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
{
    var notes = file.First<NotesArray>().HeadNotes;
    Console.WriteLine($"Notes: {notes.Investigator} / {notes.RecordingName} / {notes.Description}");
    foreach (var tag in file.TagCollection.AnnotationTags)
        Console.WriteLine($"Tag: {((AnnotationTagEntry)tag.Head).NoteText} at sample {((AnnotationTagEntry)tag.Head).EventTimeSample}");
}
// The file is deleted only after both using blocks have closed it.
File.Delete(path);

// 3. Drive the instrument software, when its URL is given.
if (args.Length == 0)
{
    Console.WriteLine("Give the instrument software's URL (e.g. the stand-in's) to drive the remote controls.");
    return;
}
using (var navigator = new NavigatorRemoteControl { AxisUrl = args[0] })
{
    Console.WriteLine($"Navigator available: {navigator.IsAxisAvailable()}");
    // The parts of an interpolated string run left to right, so the door is opened before its
    // state is asked for.
    Console.WriteLine($"Navigator door opened: {navigator.OpenMaestroDoor(5000)}, open: {navigator.IsMaestroDoorOpen()}");
    navigator.TurnOnHeater(37.5);
    navigator.GetHeaterStatus(out var on, out _, out var setPoint, out var current);
    Console.WriteLine($"Navigator heater on: {on}, set point: {setPoint} °C, current: {current} °C");
}
using (var axisZ = new AxisZRemoteControlFactory().GetAxisZRemoteControl(args[0]))
{
    Console.WriteLine($"Axis Z available: {axisZ.IsAxisAvailable()}");
    Console.WriteLine($"Axis Z door opened: {axisZ.OpenMaestroDoor(5000)}, open: {axisZ.IsMaestroDoorOpen()}");
    axisZ.TurnOnHeater(36.5);
    axisZ.GetHeaterStatus(out var on, out _, out var setPoint, out var current);
    Console.WriteLine($"Axis Z heater on: {on}, set point: {setPoint} °C, current: {current} °C");
}
