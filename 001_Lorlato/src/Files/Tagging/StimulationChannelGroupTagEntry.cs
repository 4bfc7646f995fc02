/*
 * Stores a group of numbered channel arrays as one tag entry. Its own part is a 2-byte version and
 * two reserved zero bytes. Each array's serialized form follows back to back, and the total is
 * rounded up to a multiple of four. No array count is written, so Deserialize works out how many
 * arrays there are from the length of the tag data. The clone methods rebuild the entry with the
 * same arrays, creation date, guid and version, changing only the location or the revision.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
  public sealed class StimulationChannelGroupTagEntry : TagEntry
  {
    public const ushort CurrentVersionNumber = 0;
    /// <summary>
    /// Stays CurrentVersionNumber unless the private constructor is given a version read from a
    /// file.
    /// </summary>
    private readonly ushort mrVersionNumber = CurrentVersionNumber;
    public readonly IReadOnlyCollection<NumberedChannelArray> ChannelMappings;

    public const int MinSize = 24;

    public override int Size => base.Size + LocalSize;

    private int LocalSize => SizeOfMembers(ChannelMappings);
    public StimulationChannelGroupTagEntry(IEnumerable<NumberedChannelArray> aChannelMappings,
      Guid? aTagGuid = null, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0L)
      : this(aChannelMappings, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart, CurrentVersionNumber)
    {
    }

    private StimulationChannelGroupTagEntry(IEnumerable<NumberedChannelArray> aChannelMappings,
      DateTime aCreatedDate, Guid? aTagGuid, int aRevisionNumber = 0,
      FileInfo aFileInfo = null, long aStart = 0L,
      ushort aVersionNumber = CurrentVersionNumber)
      : base(TagType.StimulationChannelGroup, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aChannelMappings))
    {
      mrVersionNumber = aVersionNumber;
      // ToList makes a new list, so later changes to the caller's sequence do not alter the entry.
      ChannelMappings = aChannelMappings.ToList().AsReadOnly();
    }

    private static int SizeOfMembers(IEnumerable<NumberedChannelArray> aChannelMappings) => 
      (4 + aChannelMappings.Sum(aMapping => aMapping.Size) + 3) & -4;

    public override bool Equals(object aObj)
    {
      // Size is compared before the base and field checks, so groups of different serialized
      // length fail at once.
      if (!(aObj is StimulationChannelGroupTagEntry lOther) || lOther.Size != Size)
        return false;
      return base.Equals(aObj) && lOther.mrVersionNumber == mrVersionNumber &&
             lOther.ChannelMappings.SequenceEqual(ChannelMappings);
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
    {
      return new StimulationChannelGroupTagEntry(ChannelMappings, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart, mrVersionNumber);
    }
    public override TagEntry CloneToRevision(int aRevision)
    {
      // The revision copy keeps the source file but gets start -1 instead of this entry's start.
      return new StimulationChannelGroupTagEntry(ChannelMappings, CreationDate, TagGuid, aRevision, SourceFile, -1, mrVersionNumber);
    }

    public override string ToString()
    {
      var lAllSup = "";
      foreach (var lMapping in ChannelMappings)
        lAllSup += lMapping;
      return lAllSup;
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      base.Serialize(aTarget, aOffset);
      var lCurrent = base.Size + aOffset;
      Serdes.VerifyCanActOn(aTarget, lCurrent, LocalSize);
      fixed (byte* pTarget = aTarget)
      {
        *(ushort*)(pTarget + lCurrent) = mrVersionNumber;
        lCurrent += 2;
        *(short*)(pTarget + lCurrent) = 0;
        lCurrent += 2;
        foreach (var lMapping in ChannelMappings)
        {
          lCurrent += lMapping.Serialize(aTarget, lCurrent);
        }
        // The end passed is aOffset + Size, which includes the rounding added by SizeOfMembers.
        AddPadding(lCurrent, aOffset + Size, pTarget);
      }
    }

    internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber,
      byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo aSource = null, long aStart = -1)
    {
      Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);
      fixed (byte* pTarget = aTarget)
      {
        var lCurrent = aOffset;
        var lVersionNumber = *(ushort*)(pTarget + lCurrent);
        lCurrent += 2;
        lCurrent += 2;
        var lMappings = new List<NumberedChannelArray>();
        var lEnd = aLength < 0 ? aTarget.Length : aOffset + aLength;
        // There is no count, so arrays are read while at least half of MinSize bytes remain up to
        // the end of the tag data, or of the buffer when no length is given.
        while (lEnd - lCurrent >= MinSize * 0.5)
        {
          var lEntry = NumberedChannelArray.Deserialize(aTarget, lCurrent);
          lMappings.Add(lEntry);
          // Each array's own Size moves the cursor, so arrays of different lengths follow one
          // another; e.g. with aLength 24 and one 18-byte array, the cursor reaches 22, only 2
          // bytes remain, and the trailing padding is not read as an array.
          lCurrent += lEntry.Size;
        }
        return new StimulationChannelGroupTagEntry(lMappings, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, lVersionNumber);
      }
    }
  }
}
