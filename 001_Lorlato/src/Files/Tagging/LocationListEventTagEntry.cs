/*
 * Reads and writes an event tag whose own part is a list of electrode positions, placed after the
 * common event tag fields. Serialize writes the base fields first. It then writes a 4-byte count
 * and one 4-byte packed value per position, and hands the end of the entry to AddPadding.
 * Deserialize starts just past the base fields and rebuilds the positions. For dose events only,
 * it passes the wells and the offset after the list to DoseTagEntry.Deserialize, which builds the
 * concrete entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
  public abstract class LocationListEventTagEntry : EventTagEntry
  {
    /// <summary>
    /// Kept as the sequence passed in and enumerated again by every Size, Serialize, Equals and
    /// ToString call.
    /// </summary>
    public readonly IEnumerable<ElectrodePosition> Locations;

    public IEnumerable<WellCoordinates> LocationsWells => Locations.Select(aPosition=> aPosition.Well);

    public override int Size => base.Size + LocalSize;
    private const int mcMinLocalSize = 4;

    /// <summary>
    /// The count field plus one slot per position; e.g. 3 positions give 4 + 3 *
    /// sizeof(ElectrodePosition) bytes.
    /// </summary>
    private unsafe int LocalSize => mcMinLocalSize + Locations.Count() * sizeof(ElectrodePosition) ;


    protected internal LocationListEventTagEntry(IEnumerable<ElectrodePosition> aLocations,
      double aSamplingFrequency, long aEventTimeSample,
      long aDuration, TagType aType, DateTime aCreatedDate, Guid aTagGuid,
      int aRevisionNumber, int aChildTagSize, FileInfo aFileInfo, long aStart)
      : base(aSamplingFrequency, aEventTimeSample, aDuration, aType, aCreatedDate, aTagGuid, aRevisionNumber,
        aChildTagSize + SizeOfMembers(aLocations), aFileInfo, aStart)
    {
      Locations = aLocations;
    }

    /// <summary>
    /// The child size reported to the base is the count field plus 4 bytes per position, rounded up
    /// to a multiple of 4; e.g. 3 positions give (12 + 4 + 3) &amp; -4 = 16.
    /// </summary>
    private static int SizeOfMembers(IEnumerable<ElectrodePosition> aLocations) => (aLocations.Count() * 4 + 4 + 3) & -4;

    public override string ToString()
    {
      var lLocations = "";
      lLocations = Locations.Aggregate(lLocations, (current, lPosition) => current + $"{lPosition}, ");
      return $"{base.ToString()}, Locations: {lLocations}";
    }

    public override bool Equals(object aObj)
    {
      if(!(aObj is LocationListEventTagEntry lOther))
        return false;
      // Positions must match in the same order; the same set in a different order compares
      // unequal.
      return base.Equals(aObj) && lOther.Locations.SequenceEqual(Locations);
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      base.Serialize(aTarget, aOffset);
      var lCurrent = aOffset + base.Size;
      Serdes.VerifyCanActOn(aTarget, lCurrent, LocalSize);
      fixed (byte* pTarget = aTarget)
      {
        *(int*) (pTarget + lCurrent) = Locations.Count();
        lCurrent += 4;
        foreach (var lMapping in Locations)
        {
          *(int*) (pTarget + lCurrent) = lMapping.GetHashCode();
          lCurrent += sizeof(ElectrodePosition);
        }

        AddPadding(lCurrent, aOffset + base.Size + LocalSize, pTarget);
      }
    }

    internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid,
      int aRevisionNumber, double aFrequency, long aEventTimeSample, long aDuration, byte[] aTarget,
      int aOffset = 0, FileInfo aSource = null, long aStart = -1)
    {
      Serdes.VerifyCanActOn(aTarget, aOffset, 4);
      fixed (byte* pTarget = aTarget)
      {
        var lCurrent = aOffset;
        var lCount = *(int*)(pTarget + lCurrent);
        lCurrent += 4;
        if(lCount < 0)
        {
          throw new Exception("We can't have less than 0 wellcoordinates in a dose tag. Something has gone terribly wrong.");
        }

        // checked makes an overflowing count throw rather than hand a wrapped length to the bounds
        // check.
        Serdes.VerifyCanActOn(aTarget, lCurrent, checked(lCount * sizeof(ElectrodePosition)));
        var lPositions = new ElectrodePosition[lCount];
        for (var i = 0; i < lCount; i++)
        {
          var lNumVal = *(int*) (pTarget + lCurrent);
          lCurrent += sizeof(ElectrodePosition);
          // The low 16 bits give the well, and the high 16 bits give the electrode coordinates.
          var lWellCoordinates = new WellCoordinates((ushort)lNumVal);
          var lElectrodeCoordinates = new ElectrodeCoordinates((ushort)(lNumVal >> 16));
          lPositions[i] = new ElectrodePosition(lWellCoordinates, lElectrodeCoordinates);
        }
        // Only dose events go on, receiving just the wells and the offset past the list; every
        // other type yields null.
        if(aType == TagType.DoseEvent)
          return DoseTagEntry.Deserialize(aType, aCreationDate, aGuid, aRevisionNumber, aFrequency, aEventTimeSample, aDuration, lPositions.Select(aPosition=> aPosition.Well).ToArray(), aTarget, lCurrent, aSource, aStart);
        return null;
      }
    }
  }
}
