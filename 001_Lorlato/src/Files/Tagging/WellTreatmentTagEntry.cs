/*
 * Describes a tag on a well's location: how the well is used, a treatment name, an amount,
 * free-text notes and a display color. It converts the tag to and from bytes. Instances never
 * change after construction; Revise and the Clone methods build new ones with altered values,
 * revision, date or file position. Serialize writes the base part, then the local fields in a
 * fixed order padded to a multiple of four bytes, and Deserialize reads them back in that order
 * and checks the padded length.
 */
using System;
using System.IO;
using Lorlato.NaCl.Electrodes;





namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// e.g. <remarks>"Dye", "5000ppm", "0.5 ml/well", "0","255","94"</remarks>
	/// </summary>
	public sealed class WellTreatmentTagEntry: LocationTagEntry
	{
		/// <summary>
		/// Total length is the base part plus the padded local part, matching what Serialize
		/// writes.
		/// </summary>
		public override int Size
		{
			get
			{
				return base.Size + LocalSize;
			}
		}

		/// <summary>
		/// Minimum size is 12 bytes.
		/// 3 bytes color (RGB),
		/// 1 byte WellType,
		/// 8-9 bytes exponent and double,
		/// remaining are strings.
		/// </summary>
		public new const int MinSize = 12;


		public readonly WellType    WellType;
		/// <summary>
		/// Display color components, serialized as three bytes right after WellType.
		/// </summary>
		public readonly byte        RedByte, GreenByte, BlueByte;
		public readonly string      TreatmentWhat;
		public readonly string      AdditionalInformation;

		/// <summary>
		/// The amount is kept as three separately serialized parts: a base value, a signed exponent
		/// and a unit string.
		/// </summary>
		public readonly double      TreatmentHowMuchBaseValue;
		public readonly sbyte       TreatmentHowMuchUnitExponent;
		public readonly string      TreatmentHowMuchBaseUnit;

		/// <summary>
		/// Convenience function.
		/// </summary>
		public int GetDisplayColorInt()
		{
			// Packs the color as 0xRRGGBB. For example, 0,255,94 gives 65280 + 94 = 65374.
			return ((RedByte << 16) + (GreenByte << 8) + BlueByte);
		}


		/// <summary>
		/// Use this contructor for a new entry.
		/// </summary>
		public WellTreatmentTagEntry(WellType      aWellType
		                           , string        aTreatmentWhat
		                           , double        aTreatmentHowMuchBaseValue
		                           , sbyte         aTreatmentHowMuchExponent
		                           , string        aTreatmentHowMuchBaseUnit
		                           , string        aAdditionalInfo
		                           , byte          aRedByte
		                           , byte          aGreenByte
		                           , byte          aBlueByte
		                           , ElectrodePosition aLocation
		                           , DateTime      aCreatedDate
		                           , int           aRevisionNumber
		                           , FileInfo      aFileInfo       = null
		                           , long          aStart          = -1
		                           )
		: base(aLocation, TagType.WellTreatment, aCreatedDate, aLocation.Well.ToGuid(), aRevisionNumber, SizeOfMembers(aTreatmentWhat, aAdditionalInfo, aTreatmentHowMuchBaseUnit), aFileInfo, aStart)
		{
			WellType                    = aWellType;

			RedByte                     = aRedByte;
			GreenByte                   = aGreenByte;
			BlueByte                    = aBlueByte;

			TreatmentWhat               = aTreatmentWhat;
			TreatmentHowMuchBaseValue   = aTreatmentHowMuchBaseValue;
			TreatmentHowMuchBaseUnit    = aTreatmentHowMuchBaseUnit;
			TreatmentHowMuchUnitExponent= aTreatmentHowMuchExponent;
			AdditionalInformation       = aAdditionalInfo;
		}


		/// <summary>
		/// Convenience function to update a tag entry for revision purposes
		/// </summary>
		public WellTreatmentTagEntry Revise(string aTreatmentId = null, double? aTreatmentHowMuchBaseValue = null, sbyte? aTreatmentHowMuchExponent = null, string aTreatmentHowMuchBaseUnit = null, string aAdditionalInfo = null, byte? aRedByte = null, byte? aGreenByte = null, byte? aBlueByte = null, WellType? aWellType = null)
		{
			// A null argument keeps the current value, so Revise cannot set a string field to
			// null.
			var _wellType               = (aWellType ?? WellType);
			var _treatmentWhat          = (aTreatmentId               ?? TreatmentWhat);
			var _howMuch                = (aTreatmentHowMuchBaseValue ?? TreatmentHowMuchBaseValue);
			var _howMuchExponent        = (aTreatmentHowMuchExponent  ?? TreatmentHowMuchUnitExponent);
			var _howMuchBaseUnit        = (aTreatmentHowMuchBaseUnit  ?? TreatmentHowMuchBaseUnit);
			var _addInfo                = (aAdditionalInfo?? AdditionalInformation);
			var _redByte                = (aRedByte     ?? RedByte);
			var _greenByte              = (aGreenByte   ?? GreenByte);
			var _blueByte               = (aBlueByte    ?? BlueByte);

			// Location, creation date and source file carry over, the revision number goes up by
			// one, and the start falls back to -1.
			return new WellTreatmentTagEntry(_wellType, _treatmentWhat, _howMuch, _howMuchExponent, _howMuchBaseUnit, _addInfo, _redByte, _greenByte, _blueByte, Location, CreationDate, RevisionNumber+1, SourceFile);
		}

		public override TagEntry CloneToRevision(int aRevision)
		{
			// Copies every field unchanged except the revision number, and leaves the start at -1.
			return new WellTreatmentTagEntry(WellType, TreatmentWhat, TreatmentHowMuchBaseValue, TreatmentHowMuchUnitExponent, TreatmentHowMuchBaseUnit
			                                 , AdditionalInformation, RedByte, GreenByte, BlueByte, Location, CreationDate, aRevision, SourceFile);
		}


		public WellTreatmentTagEntry CloneToTagGuid(Guid aTagGuid)
		{
			// The copy takes the current local time as its creation date, keeps the revision and
			// source file, and has no start position.
			return new WellTreatmentTagEntry(WellType, TreatmentWhat, TreatmentHowMuchBaseValue, TreatmentHowMuchUnitExponent, TreatmentHowMuchBaseUnit
			                                 , AdditionalInformation, RedByte, GreenByte, BlueByte, Location, DateTime.Now, RevisionNumber, SourceFile);
		}


		public override bool Equals(Object aObj)
		{
			var _other = aObj as WellTreatmentTagEntry;
			if (_other.IsNull()) return false;

			// LocalSize depends only on the three strings' serialized sizes, so a mismatch here
			// ends the comparison before the field checks.
			if (_other.LocalSize != LocalSize)
				return false;

			return    base.Equals(aObj)
			       && _other.WellType                 == WellType
			       && _other.RedByte                  == RedByte
			       && _other.GreenByte                == GreenByte
			       && _other.BlueByte                 == BlueByte
			       && _other.TreatmentWhat            == TreatmentWhat
			       && _other.AdditionalInformation    == AdditionalInformation
			       && _other.TreatmentHowMuchBaseValue.Equals(TreatmentHowMuchBaseValue)
			       && _other.TreatmentHowMuchUnitExponent== TreatmentHowMuchUnitExponent
			       && _other.TreatmentHowMuchBaseUnit == TreatmentHowMuchBaseUnit
			   ;
		}


		public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
		{
			// Same fields, revision and creation date, placed in another file at the given start.
			return new WellTreatmentTagEntry(WellType, TreatmentWhat, TreatmentHowMuchBaseValue, TreatmentHowMuchUnitExponent, TreatmentHowMuchBaseUnit
			                                 , AdditionalInformation, RedByte, GreenByte, BlueByte, Location, CreationDate, RevisionNumber, aSourceFile, aStart);
		}


		public override string ToString()
		{
			// The text leaves out the amount, exponent and unit.
			return string.Format("{0}, WellType: {1}, DisplayColor (RGB): {2},{3},{4}, Location: {5}, TreatmentId: {6}, AdditionalInformation: {7}"
			                     , base.ToString(), WellType.ToString(), RedByte, GreenByte, BlueByte, Location, TreatmentWhat, AdditionalInformation);
		}


		#region Implementation utilities

		/// <summary>
		/// Computes the LocalSize, aka the number of bytes this entry will need to store information that is unique to this entry.
		/// </summary>
		static int SizeOfMembers(string aTreatmentId, string aAdditionalInformation, string aTreatmentHowMuchBaseUnit)
		{
			// Adds the three strings' serialized sizes to 1 byte for WellType, 3 for the color, 1
			// for the exponent and 8 for the double. If the strings take 10, 6 and 5 bytes, the
			// sum is 34.
			int _localSize = aTreatmentId.SerializedSize() + aAdditionalInformation.SerializedSize()
			               + sizeof(byte)
			               + sizeof(byte) * 3 //RGB
			               + sizeof(sbyte)            + aTreatmentHowMuchBaseUnit.SerializedSize() + sizeof(double)
			               ;
			// Rounds up to a multiple of four, so 34 becomes (34+3) & ~3 = 36 and 36 stays 36.
			return ((_localSize+3) & (~0x03));
		}

		/// <summary>
		/// Recomputed from the current strings on each access, so it always matches what Serialize
		/// writes.
		/// </summary>
		int LocalSize
		{
			get { return SizeOfMembers(TreatmentWhat, AdditionalInformation, TreatmentHowMuchBaseUnit); }
		}

        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            // The base part fills the first base.Size bytes from aOffset, and the local fields
            // follow directly after it.
            base.Serialize(aTarget, aOffset);

            var _offset = base.Size + aOffset;

            Serdes.VerifyCanActOn(aTarget, _offset, LocalSize);

            fixed (byte* _target = aTarget)
            {
                // The write order here must match the read order in Deserialize. The sizes still
                // add up to SizeOfMembers even though that method sums them in another order.
                _target[_offset++] = (byte)WellType;

                _target[_offset++] = RedByte;
                _target[_offset++] = GreenByte;
                _target[_offset++] = BlueByte;

                _offset += TreatmentWhat.Serialize(aTarget, _offset);
                _offset += AdditionalInformation.Serialize(aTarget, _offset);

                *(double*)(_target + _offset) = TreatmentHowMuchBaseValue;
                // The double and the exponent are written raw through pointers, in the machine's
                // byte order.
                _offset += sizeof(Double);

                *(sbyte*)(_target + _offset) = TreatmentHowMuchUnitExponent;
                _offset += sizeof(sbyte);

                _offset += TreatmentHowMuchBaseUnit.Serialize(aTarget, _offset);

                // Pads from the last written byte up to Size + aOffset, so the written length
                // equals the rounded LocalSize.
                AddPadding(_offset, Size + aOffset, _target);
            }
        }

        internal static unsafe WellTreatmentTagEntry Deserialize(DateTime aCreationDate, Guid aGuid, int aRevisionNumber, ElectrodePosition aPosition, byte[] aTarget, int aOffset = 0, int aRemainingLength = -1, FileInfo aSource = null, long aStart = -1)
        {
            // A negative aRemainingLength means the local part runs to the end of the array.
            var _remainingLength = aRemainingLength;
            if (_remainingLength < 0)
                _remainingLength = aTarget.Length - aOffset;

            // Anything shorter than MinSize throws. Later shortfalls in strings or the amount
            // return null instead of throwing.
            if (_remainingLength < MinSize)
                throw new ArgumentException("aTarget to small");

            Serdes.VerifyCanActOn(aTarget, aOffset, _remainingLength);

            fixed (byte* _target = aTarget)
            {
                int _index = aOffset;
                // aOffset points at the local part, so the first byte is WellType, followed by the
                // three color bytes.
                var _wellType = (WellType)_target[_index++];
                var _redByte = _target[_index++];
                var _greenByte = _target[_index++];
                var _blueByte = _target[_index++];

                string _treatmentWhat;
                if (!aTarget.TryDeserialize(out _treatmentWhat, _index))
                    return null;
                _index += _treatmentWhat.SerializedSize();

                string _additionalInformation;
                if (!aTarget.TryDeserialize(out _additionalInformation, _index))
                    return null;
                _index += _additionalInformation.SerializedSize();

                double _howMuchBaseValue = Double.NaN;
                sbyte _howMuchExponent = 0;
                string _howMuchBaseUnit = null;

                // Nine bytes must remain: eight for the double and one for the exponent.
                if (!Serdes.CheckCanActOn(aTarget, _index, (8+1)))
                    return null;

                _howMuchBaseValue = *(double*)(_target + _index);
                _index += sizeof(double);

                _howMuchExponent = *(sbyte*)(_target + _index);
                _index += sizeof(sbyte);

                if (!aTarget.TryDeserialize(out _howMuchBaseUnit, _index))
                    return null;

                _index += _howMuchBaseUnit.SerializedSize();

                // The end index, rounded up to four, must land exactly on aOffset + the remaining
                // length. With aOffset 40 and fields ending at 74, the remaining length must be
                // 36.
                if (_remainingLength + aOffset != ((_index + 3) & (~0x03)))
                    throw new ArgumentOutOfRangeException("Unexpected Byte length");

                // The fields were read in stored order but are passed in the constructor's order,
                // which differs.
                return new WellTreatmentTagEntry(_wellType, _treatmentWhat, _howMuchBaseValue, _howMuchExponent, _howMuchBaseUnit
                , _additionalInformation
                , _redByte, _greenByte, _blueByte
                , aPosition, aCreationDate, aRevisionNumber, aSource, aStart);
            }
        }

		#endregion
	}


	public static class WellTypeExtensions
	{
		public static bool IsControl(this WellType aWellType)
		{
			// A well counts as control only when both the Active and Control flags are set.
			return aWellType.HasFlag(WellType.Active) && aWellType.HasFlag(WellType.Control);
		}

		public static bool IsTreated(this WellType aWellType)
		{
			// Active without Control counts as treated.
			return aWellType.HasFlag(WellType.Active) && !aWellType.HasFlag(WellType.Control);
		}

		public static bool IsUnused(this WellType aWellType)
		{
			// Without Active the well is unused whatever other flags are set, Control included.
			return !aWellType.HasFlag(WellType.Active);
		}

		public static bool IsActive(this WellType aWellType)
		{
			return aWellType.HasFlag(WellType.Active);
		}
	}
}
