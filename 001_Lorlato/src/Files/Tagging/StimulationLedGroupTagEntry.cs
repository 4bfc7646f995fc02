/*
 * Stores a group of LED arrays as one tag entry. Its own part is a 2-byte version and a 2-byte
 * array count. Each array's serialized form follows back to back, and the total is rounded up to a
 * multiple of four. Because the count is written, Deserialize reads exactly that many arrays,
 * moving past each one by its Size. The clone methods rebuild the entry with the same arrays,
 * creation date, guid and version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
  public class StimulationLedGroupTagEntry : TagEntry
  {
    public const ushort CurrentVersionNumber = 0;
    private readonly ushort mrVersionNumber = CurrentVersionNumber;
    /// <summary>
    /// Kept as the sequence passed in, without a copy, and enumerated again by Size, Equals,
    /// Serialize and ToString.
    /// </summary>
    public readonly IEnumerable<BasicLedArray> LedArrays;

    public const int MinSize = 16;

    public override int Size => base.Size + LocalSize;

    private int LocalSize => SizeOfMembers(LedArrays);
    public StimulationLedGroupTagEntry(IEnumerable<BasicLedArray> aLedArrays,
      Guid? aTagGuid = null, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0L)
      : this(aLedArrays, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart, CurrentVersionNumber)
    {
    }

    private StimulationLedGroupTagEntry(IEnumerable<BasicLedArray> aLedArrays,
      DateTime aCreatedDate, Guid? aTagGuid, int aRevisionNumber = 0,
      FileInfo aFileInfo = null, long aStart = 0L,
      ushort aVersionNumber = CurrentVersionNumber)
      : base(TagType.StimulationLedGroup, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aLedArrays))
    {
      mrVersionNumber = aVersionNumber;
      LedArrays = aLedArrays;
    }

    private static int SizeOfMembers(IEnumerable<BasicLedArray> aLedArrays) => 
      (4 + aLedArrays.Sum(aLedArray=> aLedArray.Size) + 3) & -4;

    public override bool Equals(object aObj)
    {
      // Size is compared first, so groups of different serialized length are rejected before the
      // sequence comparison.
      if (!(aObj is StimulationLedGroupTagEntry lOther) || lOther.Size != Size)
        return false;
      return base.Equals(aObj) && lOther.mrVersionNumber == mrVersionNumber &&
             lOther.LedArrays.SequenceEqual(LedArrays);
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
    {
      return new StimulationLedGroupTagEntry(LedArrays, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart, mrVersionNumber);
    }
    public override TagEntry CloneToRevision(int aRevision)
    {
      // The revision copy keeps the source file, but its start becomes -1.
      return new StimulationLedGroupTagEntry(LedArrays, CreationDate, TagGuid, aRevision, SourceFile, -1, mrVersionNumber);
    }

    public override string ToString()
    {
      // Only the arrays are printed; none of the base tag fields appear.
      return string.Concat(LedArrays.Select(a=>a.ToString()));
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
        *(ushort*)(pTarget + lCurrent) = (ushort)LedArrays.Count();
        lCurrent += 2;
        foreach (var lMapping in LedArrays)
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
        var lNumLedArrays = *(ushort*)(pTarget + lCurrent);
        lCurrent += 2;
        // The array length comes straight from the stored count; a count of 0 gives an empty
        // group.
        var lMappings = new BasicLedArray[lNumLedArrays];
        for (var i = 0; i < lNumLedArrays; i++)
        {
          lMappings[i] = BasicLedArray.Deserialize(aTarget, lCurrent);
          // Each array's Size moves the cursor to the next one, so arrays of different lengths are
          // read back in order.
          lCurrent += lMappings[i].Size;
        }
        return new StimulationLedGroupTagEntry(lMappings, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, lVersionNumber);
      }
    }
  }
}
