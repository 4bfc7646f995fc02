/*
 * Handles a tag entry whose own part is a single electrode position, stored as one 4-byte packed
 * value after the common tag fields. Serialize writes the base fields, the packed value and then
 * padding. Deserialize starts at the position field, decodes it and passes the remaining bytes to
 * the subtype reader, which exists only for well treatment tags.
 */
using System;
using System.IO;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
  public abstract class LocationTagEntry : TagEntry
  {
    public readonly ElectrodePosition Location;

    public override int Size => TotalLocalSize;

    private int TotalLocalSize => base.Size + mcLocalSize;

    private const int mcLocalSize = sizeof(int);

    protected internal LocationTagEntry(ElectrodePosition aLocation, TagType aType,
      DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber,
      int aChildTagSize, FileInfo aFileInfo, long aStart)
      : base(aType, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, mcLocalSize + aChildTagSize)
    {
      Location = aLocation;
    }

    public override bool Equals(object aObj)
    {
      if(!(aObj is LocationTagEntry lOtherLocationTag))
        return false;
      return base.Equals(aObj) && lOtherLocationTag.Location.Equals(Location);
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      base.Serialize(aTarget, aOffset);
      var lCurrent = aOffset + base.Size;
      Serdes.VerifyCanActOn(aTarget, lCurrent, mcLocalSize);

      fixed (byte* pTarget = aTarget)
      {
        *(int*) (pTarget + lCurrent) = Location.GetHashCode();
        lCurrent += mcLocalSize;

        // The end passed here is base.Size + 4 past aOffset, the end of this class's part, not the
        // subclass's Size.
        AddPadding(lCurrent, aOffset + TotalLocalSize, pTarget);
      }
    }

    internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber,
      byte[] aTarget, int aOffset = 0, int aRemainingLength = -1, FileInfo aSource = null, long aStart = -1)
    {
      var lRemain = aRemainingLength;
      // A negative length means the rest of the buffer from aOffset; e.g. offset 8 in a 28-byte
      // buffer leaves 20 bytes.
      if(lRemain < 0)
        lRemain = aTarget.Length - aOffset;
      if(lRemain < mcLocalSize)
        throw new ArgumentException("aTarget to small");
      Serdes.VerifyCanActOn(aTarget, aOffset, lRemain);

      fixed (byte* pTarget = aTarget)
      {
        var lCurrent = aOffset;
        var lNumVal = *(int*)(pTarget + lCurrent);
        lCurrent += 4;
        // The remaining count shrinks with the cursor, so the subtype reader gets only the bytes
        // after the position.
        lRemain -= 4;

        var lWellCoordinates = new WellCoordinates((ushort)lNumVal);
        var lElectrodeCoordinates = new ElectrodeCoordinates((ushort)(lNumVal >> 16));

        var lPosition = new ElectrodePosition(lWellCoordinates, lElectrodeCoordinates);
        switch(aType)
        {
          case TagType.WellTreatment:
            return WellTreatmentTagEntry.Deserialize(aCreationDate, aGuid, aRevisionNumber, lPosition, aTarget, lCurrent, lRemain, aSource, aStart);
          default:
            return null;
        }
      }
    }
  }
}
