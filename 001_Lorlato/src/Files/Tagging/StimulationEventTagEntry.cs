/*
 * Represents a stimulation event tag that links a point in the sample timeline to a waveform and a
 * set of stimulated channels through their guids. After the common event fields, its own part is a
 * 2-byte version and two reserved zero bytes. The two 16-byte guids follow, then the tag id and
 * the sequence number as 2-byte values, 40 bytes in all. Deserialize is handed the already parsed
 * frequency, event time and duration, and reads only this part. The clone and offset methods
 * rebuild the entry through the private constructor, so the creation date, guid and version carry
 * over.
 */
using System;
using System.IO;

namespace Lorlato.Files.Tagging
{
  public sealed class StimulationEventTagEntry : EventTagEntry
  {
    public const ushort CurrentVersionNumber = 0;
    /// <summary>
    /// Stays CurrentVersionNumber unless the private constructor is given a version read from a
    /// file.
    /// </summary>
    private readonly ushort mrVersionNumber = CurrentVersionNumber;
    public readonly Guid WaveformGuid;
    public readonly Guid StimulatedChannelsGuid;
    public readonly ushort TagId;
    public readonly ushort TagSequenceNumber;

    public override int Size => base.Size + mrLocalSize;

    public StimulationEventTagEntry(Guid aWaveformGuid, Guid aStimulatedChannelGuid, ushort aTagId, ushort aTagSequenceNumber, 
      double aSamplingFrequency, long aEventTimeSample, long aDuration, Guid aTagGuid,
      int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = -1)
      : this(aWaveformGuid, aStimulatedChannelGuid, aTagId, aTagSequenceNumber, aSamplingFrequency, aEventTimeSample, aDuration, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart)
    {

    }

    /// <summary>
    /// Cached for each instance; it is always 40 because LocalSize reads no field.
    /// </summary>
    private readonly int mrLocalSize = LocalSize();
    private StimulationEventTagEntry(Guid aWaveformGuid, Guid aStimulatedChannelGuid, ushort aTagId, ushort aTagSequenceNumber,
      double aSamplingFrequency, long aEventTimeSample, long aDuration, DateTime aCreatedDate, Guid aTagGuid,
      int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = -1, ushort aVersionNumber = CurrentVersionNumber)
      : base(aSamplingFrequency, aEventTimeSample, aDuration, TagType.StimulationEvent, aCreatedDate, aTagGuid, aRevisionNumber, LocalSize(), aFileInfo, aStart)
    {
      mrVersionNumber = aVersionNumber;
      WaveformGuid = aWaveformGuid;
      StimulatedChannelsGuid = aStimulatedChannelGuid;
      TagId = aTagId;
      TagSequenceNumber = aTagSequenceNumber;
    }

    public override bool Equals(object aObj)
    {
      // Size is compared first, so entries of different serialized length are rejected before the
      // field checks run.
      if (!(aObj is StimulationEventTagEntry lOther) || lOther.Size != Size)
        return false;
      return base.Equals(aObj) && lOther.mrVersionNumber == mrVersionNumber &&
             lOther.WaveformGuid.Equals(WaveformGuid) &&
             lOther.StimulatedChannelsGuid.Equals(StimulatedChannelsGuid) &&
             lOther.TagId == TagId && lOther.TagSequenceNumber == TagSequenceNumber;
    }

    private static unsafe int LocalSize()
    {
      // The version counts as an int because two reserved bytes follow it; the total is 4 + 16 +
      // 16 + 2 + 2 = 40.
      return  sizeof(int) + //Version Number
        sizeof(Guid) + //Waveform Guid
        sizeof(Guid) + //Channel Group Guid
        sizeof(ushort) + //Tag ID
        sizeof(ushort);//Tag Sequence Number
    }


    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
    {
      // Every field is kept, including the creation date, revision and version; only the file and
      // the start change.
      return new StimulationEventTagEntry(WaveformGuid, StimulatedChannelsGuid, TagId, TagSequenceNumber, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart, mrVersionNumber);
    }

    public override TagEntry CloneToRevision(int aRevision)
    {
      // The same fields under a new revision; the start becomes -1 rather than this entry's
      // position.
      return new StimulationEventTagEntry(WaveformGuid, StimulatedChannelsGuid, TagId, TagSequenceNumber, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, aRevision,SourceFile, -1, mrVersionNumber);
    }
    public override EventTagEntry OffsetStartingSample(long aSampleOffset)
    {
      // The shifted time must stay non-negative; e.g. EventTimeSample 100 with offset -150 would
      // give -50 and throws, while -100 gives 0 and is accepted.
      if(EventTimeSample + aSampleOffset < 0)
      {
        throw new ArgumentOutOfRangeException("Event Time Sample cannot be negative!");
      }
      // The duration, revision and creation date are kept; only the event time moves, and the
      // start is set to -1.
      return new StimulationEventTagEntry(WaveformGuid, StimulatedChannelsGuid, TagId, TagSequenceNumber, SamplingFrequency, EventTimeSample + aSampleOffset, EventDurationSamples, CreationDate, TagGuid, RevisionNumber, SourceFile, -1, mrVersionNumber);
    }

    public override string ToString()
    {
      return $"{base.ToString()}, WaveformGuid: {WaveformGuid}, StimulatedChannelsGuid: {StimulatedChannelsGuid}, TagId: {TagId}, TagSequenceNumber: {TagSequenceNumber}";
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      base.Serialize(aTarget, aOffset);
      var lCurrent = base.Size + aOffset;
      Serdes.VerifyCanActOn(aTarget, lCurrent, mrLocalSize);
      fixed (byte* pTarget = aTarget)
      {
        *(ushort*)(pTarget + lCurrent) = mrVersionNumber;
        lCurrent += 2;
        *(short*)(pTarget + lCurrent) = 0;
        lCurrent += 2;
        // ToByteArray yields 16 bytes, matching the sizeof(Guid) arrays from which Deserialize
        // rebuilds each guid.
        var lWaveformBytes = WaveformGuid.ToByteArray();
        var lStimulatedGuidBytes = StimulatedChannelsGuid.ToByteArray();
        Array.Copy(lWaveformBytes, 0, aTarget, lCurrent, lWaveformBytes.Length);
        lCurrent += lWaveformBytes.Length;
        Array.Copy(lStimulatedGuidBytes, 0, aTarget, lCurrent, lStimulatedGuidBytes.Length);
        lCurrent += lStimulatedGuidBytes.Length;
        *(ushort*)(pTarget + lCurrent) = TagId;
        lCurrent += 2;
        *(ushort*)(pTarget + lCurrent) = TagSequenceNumber;
        lCurrent += 2;
        // The cursor has advanced exactly 40 bytes past base.Size, so it already equals the end
        // passed here.
        AddPadding(lCurrent, aOffset + Size, pTarget);
      }
    }
    
    internal static unsafe StimulationEventTagEntry Deserialize(DateTime aCreationDate, Guid aGuid, int aRevisionNumber, double aFrequency, long aEventTimeSample,
      long aDuration, byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1)
    {
      // All 40 bytes of this part are checked up front, and the reads below cover exactly those
      // bytes.
      Serdes.VerifyCanActOn(aTarget, aOffset, LocalSize());
      fixed (byte* pTarget = aTarget)
      {
        var lCurrent = aOffset;
        var lVersionNumber = *(ushort*)(pTarget + lCurrent);
        lCurrent += 2;
        // Skips the two reserved bytes.
        lCurrent += 2;
        var lWaveformArr = new byte[sizeof(Guid)];
        var lChannelArr = new byte[sizeof(Guid)];
        for (var lIdx = 0; lIdx < lWaveformArr.Length; lIdx++)
        {
          lWaveformArr[lIdx] = pTarget[lCurrent];
          lCurrent++;
        }
        for (var lIdx = 0; lIdx < lChannelArr.Length; lIdx++)
        {
          lChannelArr[lIdx] = pTarget[lCurrent];
          lCurrent++;
        }
        // Guid(byte[]) is the inverse of ToByteArray, so each guid comes back as it was written.
        var lWaveformGuid = new Guid(lWaveformArr);
        var lChannelGuid = new Guid(lChannelArr);
        var lTagId = *(ushort*)(pTarget + lCurrent);
        lCurrent += 2;
        // The cursor is not advanced after this read because no field follows it.
        var lTagSequenceNumber = *(ushort*)(pTarget + lCurrent);
        return new StimulationEventTagEntry(lWaveformGuid, lChannelGuid, lTagId, lTagSequenceNumber, aFrequency, aEventTimeSample,
                                            aDuration, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, lVersionNumber);
      }
    }
  }
}
