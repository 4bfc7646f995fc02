/*
 * Prefixes a basic channel array with a 4-byte unsigned id. Serialize writes the id, lets the base
 * write its layout right after it, and returns the total bytes written. Deserialize reads the id
 * and has the base parse from four bytes further on.
 */
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
  public class NumberedChannelArray : BasicChannelArray
  {
    public readonly uint ChannelArrayId;

    public const int MySize = 4;
    public const int MinSize = 12;


    public override int Size => MySize + base.Size;

    public NumberedChannelArray(uint aChannelArrayId, PlateType aPlateType, ChannelMapping[] aChannelMappings) : 
      base(aPlateType, aChannelMappings)
    {
      ChannelArrayId = aChannelArrayId;
    }

    public override bool Equals(object aOther)
    {
      // Comparing Size first rejects arrays whose serialized lengths differ before the field
      // checks run.
      if(!(aOther is NumberedChannelArray lOther) || lOther.Size != Size)
        return false;
      return lOther.ChannelArrayId == ChannelArrayId && base.Equals(lOther);
    }

    public override int GetHashCode()
    {
      return ((int)ChannelArrayId*397) ^ base.GetHashCode();
    }

    public override unsafe int Serialize(byte[] aTarget, int aOffset = 0)
    {
      var lCurrent = aOffset;
      // The whole entry, id plus base part, is bounds-checked before anything is written.
      Serdes.VerifyCanActOn(aTarget, lCurrent, Size);
      fixed(byte* pTarget =  aTarget)
      {
        *(int*) (pTarget + lCurrent) = (int) ChannelArrayId;
        lCurrent += MySize;
        lCurrent += base.Serialize(aTarget, lCurrent);
      }
      return lCurrent - aOffset;
    }

    public static unsafe NumberedChannelArray Deserialize(byte[] aTarget, int aOffset = 0)
    {
      // Only MinSize bytes are checked here, before the id and the base part are read.
      Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);
      fixed (byte* pTarget = aTarget)
      {
        var lCurrent = aOffset;
        var lChannelArrayId = *(uint*) (pTarget + lCurrent);
        lCurrent += 4;
        var lBaseArray = BasicChannelArray.Deserialize(aTarget, aOffset + 4);
        return new NumberedChannelArray(lChannelArrayId, lBaseArray.PlateType, lBaseArray.ChannelMappings);
      }
    }
  }
}
