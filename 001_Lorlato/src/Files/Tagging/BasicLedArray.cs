/*
 * Describes one LED array by its id, plate type and ordered LED positions, and converts it to and
 * from a flat byte layout. The layout is a uint id, the plate type as a uint, an int count, then
 * each LedPosition copied as raw struct bytes in machine byte order. No padding is added, so Size
 * equals exactly what Serialize writes and Deserialize reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Leds;
using static Lorlato.Files.Serdes;

namespace Lorlato.Files.Tagging {
  public class BasicLedArray {
    public readonly uint                              LedArrayId;
    public readonly PlateType                         PlateType;
    public readonly IReadOnlyList<LedPosition> LedPositions;

    public const int MinSize = 0
      + sizeof (uint)          //LedArrayId;
      + sizeof (uint)          //PlateType
      + sizeof (int);          //LedPositions.Count

    /// <summary>
    /// With N positions the size is 12 + N × sizeof(LedPosition); an empty list gives 12.
    /// </summary>
    public unsafe int Size => MinSize + LedPositions.Sum( aMapping => sizeof(LedPosition));

    public BasicLedArray(uint aLedArrayId, PlateType aPlateType, IEnumerable<LedPosition> aLedPositions) {
      LedArrayId        = aLedArrayId;
      PlateType         = aPlateType;
      // The sequence is copied into an array, so later changes to the caller's collection do not
      // reach this instance.
      LedPositions      = aLedPositions.ToArray();
    }

    public override bool Equals(object aBasicLedArray) {
      var aActualLedArray = aBasicLedArray as BasicLedArray;
      if (aActualLedArray.IsNull()) {
        return false;
      }
      // Size depends only on the position count, so this quickly rejects arrays of different
      // lengths.
      if (aActualLedArray.Size != Size) {
        return false;
      }
      return aActualLedArray.LedArrayId   == LedArrayId
             && aActualLedArray.PlateType == PlateType
             && aActualLedArray.LedPositions.SequenceEqual(LedPositions);
    }

    public override int GetHashCode() {
      // The seed is (id + plate) × 397, so id 2 with plate value 1 seeds 1191. Each position's
      // hash is then folded in order, matching the order-sensitive SequenceEqual in Equals.
      return LedPositions.Aggregate((int)((LedArrayId + (uint)PlateType) * 397), (aHash, aNew) => (aHash * 397) ^ aNew.GetHashCode());
    }

    public override string ToString() {
      return string.Format("ID: {0}, PlateType: {1}, LedPositions: {2}",
        LedArrayId, PlateType, string.Join(" ", LedPositions));
    }

    public unsafe int Serialize(byte[] aTarget, int aOffset = 0) {
      int iteratableOffset = aOffset;
      // The full size is checked first, so a target that is too short throws before any byte is
      // written.
      VerifyCanActOn(aTarget, iteratableOffset, Size);
      fixed (byte* pTarget = aTarget) {
        *(uint*) (pTarget + iteratableOffset) = LedArrayId;
        iteratableOffset += sizeof(uint);

        *(uint*) (pTarget + iteratableOffset) = (uint) PlateType;
        iteratableOffset += sizeof(uint);

        *(int*) (pTarget + iteratableOffset) = LedPositions.Count();
        iteratableOffset += sizeof(int);

        foreach (LedPosition cur in LedPositions) {
          *(LedPosition*) (pTarget + iteratableOffset) = cur;
          iteratableOffset += sizeof(LedPosition);
        }
      }
      return iteratableOffset - aOffset;
    }

    public static unsafe BasicLedArray Deserialize(byte[] aTarget, int aOffset = 0) {
      VerifyCanActOn(aTarget, aOffset, MinSize);
      fixed (byte* pTarget = aTarget) {
        int iteratableOffset = aOffset;
        uint ledArrayId      = *(uint*) (pTarget + iteratableOffset);
        iteratableOffset += sizeof(uint);

        var plateType   = (Lorlato.NaCl.Electrodes.PlateType) (*(uint*) (pTarget + iteratableOffset));
        iteratableOffset += sizeof(uint);

        int numLedPositions = *(int*) (pTarget + iteratableOffset);
        iteratableOffset += sizeof(int);

        // A negative count cannot be a length. The following test multiplies in 64 bits, so a huge
        // count fails the bounds check instead of wrapping.
        if (numLedPositions < 0) {
          throw new IndexOutOfRangeException("Acts outside of target array");
        }
        VerifyCanActOn(aTarget, (long) iteratableOffset, (long) numLedPositions * sizeof(LedPosition));

        var ledPositions = new LedPosition[numLedPositions];
        for (int i = 0; i < numLedPositions; i++) {
          ledPositions[i] = *(LedPosition*) (pTarget + iteratableOffset);
          iteratableOffset += sizeof(LedPosition);
        }

        return new BasicLedArray(ledArrayId, plateType, ledPositions);
      }
    }
  }
}
