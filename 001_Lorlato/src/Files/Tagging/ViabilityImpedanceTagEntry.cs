/*
 * Stores one impedance measurement as a tag: a complex impedance for each channel and frequency,
 * with the measurement time, the frequency list and the channel array. The matrix has one row per
 * channel mapping and one column per frequency, and the constructor checks it against both sizes.
 * Serialize writes the shared tag header through the base class, then a payload of the version, a
 * zero form-factor field, the measurement date, the frequency count and values, the channel array
 * and the matrix row by row. Deserialize reads that payload back in the same order and rebuilds
 * the tag through the constructor. SizeOfMembers computes the payload size, rounded up to a
 * multiple of four.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;
using System.Numerics;


namespace Lorlato.Files.Tagging
{
  public sealed class ViabilityImpedanceTagEntry : TagEntry
  {
    #region Statics

    /// <summary>
    /// Written into each new payload; clones and reloads carry it through unchanged.
    /// </summary>
    private const ushort mcCurrentVersionNumber = 0;
    /// <summary>
    /// SizeOfMembers removes the 8 channel bytes counted here and adds the real channel array size
    /// in their place.
    /// </summary>
    private const int mcStaticMinimumSize = 30; // VersionNumber (2) pool (2) MeasurementDateTime (14) # of Frequencies (4) BasicChannelArray (min 8(: check channel array implementation for the math)

    #endregion

    #region Functions

    #region Constructors

    /// <summary>
    /// Sets the creation date to the current local time.
    /// </summary>
    public ViabilityImpedanceTagEntry(IEnumerable<IEnumerable<Complex>> aImpedanceValues, BasicChannelArray aChannels,
                                      IEnumerable<double> aFrequencies, DateTime aMeasurementDateTime, Guid aTagGuid,
                                      int aRevisionNumber = 0, FileInfo? aFileInfo = null, long aStart = -1)
      : this(aImpedanceValues, aChannels, aFrequencies, aMeasurementDateTime, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart)
    {}

    /// <summary>
    /// The base size is computed from aFrequencies before the body runs, and the body computes it
    /// again from the listed copy.
    /// </summary>
    public ViabilityImpedanceTagEntry(IEnumerable<IEnumerable<Complex>> aImpedanceValues, BasicChannelArray aChannels,
                                      IEnumerable<double> aFrequencies, DateTime aMeasurementDateTime, DateTime aCreatedDate, Guid aTagGuid,
                                      int aRevisionNumber = 0, FileInfo? aFileInfo = null, long aStart = -1, ushort aVersionNumber = mcCurrentVersionNumber)
      : base(TagType.ViabilityImpedanceEvent, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aFrequencies, aChannels))
    {
      {
        var fTempFrequencies = aFrequencies.ToList();
        // Same value that was passed to the base constructor as the child size.
        mrLocalSize = SizeOfMembers(fTempFrequencies, aChannels);
        MeasurementDateTime = aMeasurementDateTime;
        Frequencies = fTempFrequencies.ToArray();
        Channels = aChannels;

        // Each row is copied into a new array, so later changes to the caller's sequences do not
        // reach the tag.
        mrInternalStorage = aImpedanceValues.Select(a => a.ToArray()).ToArray();

        // Example: with 3 channel mappings and 2 frequencies the matrix must be 3 rows of 2 values
        // each, or an ArgumentException is thrown.
        if (mrInternalStorage.Length != Channels.ChannelMappings.Length)
          throw new ArgumentException($"Number of rows in the impedance matrix ({mrInternalStorage.Length}) does mot match the number " +
                                      $"of channels {Channels.ChannelMappings.Length}");

        if (mrInternalStorage.Any(a => a.Length != fTempFrequencies.Count))
          throw new ArgumentException("Some rows in the impedance matrix have wrong length");
      }

      mrVersionNumber = aVersionNumber;
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Total record size: the 36-byte header plus the rounded payload.
    /// </summary>
    public override int Size => base.Size + mrLocalSize;

    public override bool Equals(object? aObj)
    {
      // Comparing Size first rejects entries whose frequency or channel counts give a different
      // payload size.
      if (aObj is not ViabilityImpedanceTagEntry fEntry || fEntry.Size != Size)
        return false;

      // The measurement time is compared down to the millisecond, so ticks below a millisecond are
      // ignored.
      if (!base.Equals(aObj) || fEntry.mrVersionNumber != mrVersionNumber
                             || !fEntry.Frequencies.SequenceEqual(Frequencies)
                             || !fEntry.Channels.Equals(Channels)
                             || !fEntry.MeasurementDateTime.Date.Equals(MeasurementDateTime.Date)
                             || !fEntry.MeasurementDateTime.Hour.Equals(MeasurementDateTime.Hour)
                             || !fEntry.MeasurementDateTime.Minute.Equals(MeasurementDateTime.Minute)
                             || !fEntry.MeasurementDateTime.Second.Equals(MeasurementDateTime.Second)
                             || !fEntry.MeasurementDateTime.Millisecond.Equals(MeasurementDateTime.Millisecond))
        return false;

      var fSourceValues = mrInternalStorage;
      var fTargetValues = fEntry.mrInternalStorage;

      // Rows are compared in order, value by value.
      for (var i = 0; i < Channels.ChannelMappings.Length; i++)
        if (!fSourceValues[i].SequenceEqual(fTargetValues[i]))
          return false;

      return true;
    }

    public override string ToString()
    {
      string fImpedanceMatrix = "Channel Impedance Values:" + Environment.NewLine + string.Join(";" + Environment.NewLine, ImpedanceValues.Select(a => string.Join(", ", a)));
      return $"{base.ToString()}, Measurement Date Time {MeasurementDateTime:s},{Environment.NewLine}" +
             $"Frequencies:{Environment.NewLine}{string.Join("," + Environment.NewLine, Frequencies)},{Environment.NewLine}" +
             $"Channels:{Environment.NewLine}{Channels},{Environment.NewLine}" + fImpedanceMatrix;
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
    {
      // Keeps the creation date, revision and version; only the file and start change.
      return new ViabilityImpedanceTagEntry(ImpedanceValues, Channels, Frequencies, MeasurementDateTime, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart, mrVersionNumber);
    }

    public ViabilityImpedanceTagEntry CloneToNewGuid(Guid aNewGuid)
    {
      // Goes through the short constructor, so the copy gets the current time as its creation
      // date, revision 0, the current version number and no file location.
      return new ViabilityImpedanceTagEntry(ImpedanceValues, Channels, Frequencies, MeasurementDateTime, aNewGuid);
    }

    public ViabilityImpedanceTagEntry CloneToFilteredChannels(ChannelMapping[] aFilteredMappings)
    {
      var fFilteredIds = aFilteredMappings.Select(a => a.ChannelID).ToArray();
      var fOriginalIds = Channels.ChannelsIds;
      // Passing more mappings than the tag has is refused before any rows are picked.
      if (fFilteredIds.Length > fOriginalIds.Length)
        throw new ArgumentException(@"The collection of filtered mappings should be less that the original one", nameof(aFilteredMappings));

      // Rows are taken in the order of aFilteredMappings. Ids that do not match any channel make
      // the row count differ, and the constructor then throws.
      var filteredMatrix = fFilteredIds.Select(a => Array.IndexOf(fOriginalIds, a)).Where(aI => aI >= 0).Select(aI => mrInternalStorage[aI]).ToArray();
      var filteredChannels = new BasicChannelArray(Channels.PlateType, aFilteredMappings);
      // Like CloneToNewGuid, the result gets a new creation date, revision 0 and no file location,
      // but it keeps TagGuid.
      return new ViabilityImpedanceTagEntry(filteredMatrix, filteredChannels, Frequencies, MeasurementDateTime, TagGuid);
    }

    public override TagEntry CloneToRevision(int aRevision)
    {
      // Keeps the source file but resets the start to -1.
      return new ViabilityImpedanceTagEntry(ImpedanceValues, Channels, Frequencies, MeasurementDateTime, CreationDate, TagGuid, aRevision, SourceFile, -1, mrVersionNumber);
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      base.Serialize(aTarget, aOffset);
      // The payload begins right after the 36-byte header.
      var fOffset = aOffset + base.Size;
      var localStart = fOffset;
      // Checks that the whole rounded payload fits in aTarget before anything is written.
      Serdes.VerifyCanActOn(aTarget, fOffset, mrLocalSize);
      fixed (byte* apTarget = aTarget)
      {
        *(ushort*)(apTarget + fOffset) = mrVersionNumber;
        fOffset += 2;
        *(ushort*)(apTarget + fOffset) = 0; // Form Factor
        fOffset += 2;
        //measurement date time
        var fMeasurementBytes = DateTimeSerialization.SerializeDateTime(MeasurementDateTime);
        Array.Copy(fMeasurementBytes, 0, aTarget, fOffset, fMeasurementBytes.Length);
        fOffset += fMeasurementBytes.Length;

        *(uint*)(apTarget + fOffset) = (uint)Frequencies.Count();
        fOffset += 4;
        foreach (var fFreq in Frequencies)
        {
          *(double*)(apTarget + fOffset) = fFreq;
          fOffset += 8;
        }

        // Channels.Serialize returns the number of bytes it wrote, which moves the write position
        // past the channel array.
        fOffset += Channels.Serialize(aTarget, fOffset);

        var fValues = mrInternalStorage;
        // The matrix is written channel by channel, each row holding one 16-byte Complex per
        // frequency in frequency order.
        for (var k = 0; k < Channels.ChannelMappings.Length; k++)
          foreach (var val in fValues[k].ToArray())
          {
            *(Complex*)(apTarget + fOffset) = val;
            fOffset += sizeof(Complex);
          }

        // Writing past the rounded size would overrun the space Size reserves, so this throws.
        // Stopping short leaves the padding bytes as they were.
        if (fOffset > (localStart + mrLocalSize))
          throw new Exception("Exceeded the declared byte size when serializing ViabilityImpedanceTagEntry");
      }
    }

    /// <summary>
    /// Matches the frequency exactly as a double and returns the real part for each channel in
    /// channel order, or null if the frequency is not listed. Example: with Frequencies {1000,
    /// 10000}, asking for 10000 gives index 1, so the second value of every row.
    /// </summary>
    public double[] ExtractImpedanceValues(double aFrequencyHz)
    {
      var fIndex = Array.IndexOf(Frequencies, aFrequencyHz);
      if (fIndex >= 0)
        return ImpedanceValues.Select(a => a.ToArray()[fIndex].Real).ToArray();
      return null!;
    }

    /// <summary>
    /// Returns null if the channels, their ids or the requested frequency are missing. Zip pairs
    /// ids with values by position, and ToDictionary throws if an id appears twice.
    /// </summary>
    public Dictionary<ChannelId, double> GetViabilityByChannels(double aFrequencyHz)
    {
      if (Channels.IsNull() || Channels.ChannelsIds.IsNull())
        return null!;

      var impedance = ExtractImpedanceValues(aFrequencyHz);
      if (impedance.IsNull())
        return null!;

      return Channels.ChannelsIds.Zip(impedance, (aChannel, aValue) => new {Channel = aChannel, Value = aValue}).ToDictionary(a => a.Channel, a => a.Value);
    }

    /// <summary>
    /// Remember to update byte size calculations in the constructor when modifying member variables. </summary>
    public new static unsafe ViabilityImpedanceTagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber,
                                                                    byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo? aSource = null, long aStart = -1)
    {
      // VersionNumber (2) pool (2) MeasurementDateTime (14) # of Frequencies (4) BasicChannelArray (min 8(: check channel array implementation for the math)
      Serdes.VerifyCanActOn(aTarget, aOffset, mcStaticMinimumSize);

      // Only 30 bytes are checked up front; the variable-length parts are checked as they are
      // read.
      fixed (byte* apSource = aTarget)
      {
        var i = aOffset;
        var version = *(ushort*)(apSource + i);
        i += sizeof(ushort);
        // Skips the two-byte form-factor field, which Serialize writes as zero.
        i += sizeof(ushort);
        DateTime measurementDateTime;
        // A date that cannot be decoded becomes DateTime.MinValue, and no warning is recorded
        // here.
        try { measurementDateTime = DateTimeSerialization.DeserializeDateTime(aTarget, i); } catch (ArgumentOutOfRangeException) {
          measurementDateTime = DateTime.MinValue;
        }
        i += 14;

        var fFrequencyCount = *(uint*)(apSource + i);
        i += 4;
        // The count is checked against the bytes left in the whole buffer before the array is
        // allocated, so a corrupt count cannot ask for a huge array.
        if (fFrequencyCount > (ulong)(aTarget.Length - i) / sizeof(double))
          throw new ArgumentException($"Frequency count {fFrequencyCount} exceeds the available data in the ViabilityImpedanceTagEntry");
        var frequencies = new double[fFrequencyCount];
        for (var j = 0; j < fFrequencyCount; j++)
        {
          frequencies[j] = *(double*)(apSource + i);
          i += sizeof(double);
        }

        var fChannelArray = BasicChannelArray.Deserialize(aTarget, i);
        // The size of the channel array that was read tells how far to move on.
        i += fChannelArray.Size;

        var fRemaining = aTarget.Length - i;
        // The product is taken in ulong so that large counts cannot overflow before the
        // comparison. Example: 96 channels × 3 frequencies × 16 bytes needs 4608 bytes after the
        // channel array.
        if (fRemaining < 0 ||
            (ulong)fChannelArray.ChannelMappings.Length * fFrequencyCount * (ulong)sizeof(Complex) > (ulong)fRemaining)
          throw new ArgumentException("Impedance matrix exceeds the available data in the ViabilityImpedanceTagEntry");

        var fImpedanceValues = new IEnumerable<Complex>[fChannelArray.ChannelMappings.Length];
        for (var channelIndex = 0; channelIndex < fChannelArray.ChannelMappings.Length; channelIndex++)
        {
          var row = new Complex[fFrequencyCount];
          for (var j = 0; j < fFrequencyCount; j++)
          {
            row[j] = *(Complex*)(apSource + i);
            i += sizeof(Complex);
          }
          fImpedanceValues[channelIndex] = row;
        }
        // The constructor computes the payload size again and checks the matrix shape again. The
        // version read from the data is kept rather than replaced by the current one.
        return new ViabilityImpedanceTagEntry(fImpedanceValues, fChannelArray, frequencies, measurementDateTime, aCreationDate, aGuid, aRevisionNumber,
                                              aSource, aStart, version);
      }
    }

    /// <summary>
    /// Adds the 22 fixed bytes, the real channel array size, 8 bytes per frequency and 16 per
    /// matrix cell, then rounds up to a multiple of four. Example: a 12-byte channel array, 2
    /// frequencies and 3 channels give 22 + 12 + 16 + 96 = 146, rounded up to 148.
    /// </summary>
    private static unsafe int SizeOfMembers(IEnumerable<double> aFrequencies, BasicChannelArray aChannels)
    {
      var fTotalFrequencies = aFrequencies.Count();
      var fTotalChannels = aChannels.ChannelMappings.Count();
      return //VersionNumber (2) pool (2) MeasurementDateTime (14) # of Frequencies (4) BasicChannelArray
        ((mcStaticMinimumSize + aChannels.Size - 8) +
         fTotalFrequencies * sizeof(double) + fTotalFrequencies * fTotalChannels * sizeof(Complex) + 3) & ~3;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns the stored row arrays themselves, not copies.
    /// </summary>
    public IEnumerable<IEnumerable<Complex>> ImpedanceValues => mrInternalStorage;

    #endregion

    #endregion

    #region Member variables

    #region Data

    /// <summary>
    /// Payload size only, without the header; Size adds the two together.
    /// </summary>
    private readonly int mrLocalSize;
    /// <summary>
    /// The version read from the data or given to the constructor, which Serialize writes back out.
    /// </summary>
    private readonly ushort mrVersionNumber;

    /// <summary>
    /// ImpedanceMatrix = [mrMapping.Length, mrFrequencies.Length]
    /// Row Index corresponds to the Mapping ID
    /// Column Index corresponds to the Frequency (and has the same Array index as the corresponding member variable mrFrequencies)
    /// </summary>
    private readonly Complex[][] mrInternalStorage;

    public DateTime MeasurementDateTime;

    /// <summary>
    /// Frequencies at which the measurement was done.
    /// </summary>
    public readonly double[] Frequencies;

    /// <summary>
    /// Its mapping count sets the number of matrix rows.
    /// </summary>
    public readonly BasicChannelArray Channels;

    #endregion

    #endregion
  }
}
