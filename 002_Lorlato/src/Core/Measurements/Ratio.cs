/*
 * Models a dimensionless measurement as a numerator and a denominator. Their quotient, BaseValue,
 * drives validity, ordering, equality and hashing, while the two parts are kept only for display.
 * So 2:4 and 1:2 compare, order and hash alike. A zero denominator makes BaseValue infinite, or
 * NaN for 0:0, which marks the ratio invalid and makes every ToString overload return an empty
 * string. The IMeasurement comparison methods accept only another Ratio and throw
 * ArgumentException otherwise.
 */
using System;
using MathNet.Numerics;

namespace Lorlato.Core.Measurements
{
   public struct Ratio : IAnonymousMeasurement
   {
      public const string FullName = "Ratio";

      /// <summary>
      /// Absolute tolerance used by ==, so 1:3 and 0.3333333333333:1, which differ by about 3e-14,
      /// are ==.
      /// </summary>
      private const double mcRatioComparisonTolerance = 1e-10;

      /// <summary>
      /// These are public mutable fields on a struct, so changing them on a copy leaves the
      /// original untouched; BaseValue is recomputed from them on every read.
      /// </summary>
      public double Numerator;
      public double Denominator;

      /// <summary>
      /// A default(Ratio) skips this constructor, leaving BaseUnit null and both parts zero, which
      /// is the invalid 0:0.
      /// </summary>
      public Ratio(double aNumerator, double aDenominator)
      {
         Numerator = aNumerator;
         Denominator = aDenominator;

         BaseUnit = string.Empty;
         OriginalUnitPrefix = SiUnitPrefix.Base;
      }

      #region IMeasurement

      public string BaseUnit { get; }
      public SiUnitPrefix OriginalUnitPrefix { get; }

      public bool IsValid { get { return !IsInvalid; } }
      public bool IsInvalid { get { return double.IsNaN(BaseValue) || double.IsInfinity(BaseValue); } }

      #endregion IMeasurement

      #region IAnonymousMeasurement

      public double BaseValue
      {
         get
         {
            // Plain double division with no guard: 3:4 gives 0.75, 1:0 gives positive infinity and
            // 0:0 gives NaN, and IsInvalid reports both of the last two.
            return Numerator / Denominator;
         }
      }

      #endregion

      #region comparison operators

      public static bool operator ==(Ratio aLHS, Ratio aRHS)
      {
         // A NaN on either side makes the difference NaN, so this test is false and two invalid
         // ratios are never == each other.
         return Math.Abs(aLHS.BaseValue - aRHS.BaseValue) < mcRatioComparisonTolerance;
      }

      public static bool operator !=(Ratio aLHS, Ratio aRHS)
      {
         return !(aLHS == aRHS);
      }

      public static bool operator >(Ratio aLHS, Ratio aRHS)
      {
         return aLHS.BaseValue > aRHS.BaseValue;
      }

      public static bool operator >=(Ratio aLHS, Ratio aRHS)
      {
         return aLHS.BaseValue >= aRHS.BaseValue;
      }

      public static bool operator <(Ratio aLHS, Ratio aRHS)
      {
         return aLHS.BaseValue < aRHS.BaseValue;
      }

      public static bool operator <=(Ratio aLHS, Ratio aRHS)
      {
         return aLHS.BaseValue <= aRHS.BaseValue;
      }

      public bool IsGreaterThan(IMeasurement aRHS)
      {
         // Only another Ratio is accepted, and the cast unboxes a copy of it.
         if (aRHS.IsNull() || aRHS.IsNotA<Ratio>())
            throw new ArgumentException();

         return BaseValue > ((Ratio)aRHS).BaseValue;
      }

      public bool IsGreaterThanOrEqualTo(IMeasurement aRHS)
      {
         if (aRHS.IsNull() || aRHS.IsNotA<Ratio>())
            throw new ArgumentException();

         return BaseValue >= ((Ratio)aRHS).BaseValue;
      }

      public bool IsLessThan(IMeasurement aRHS)
      {
         if (aRHS.IsNull() || aRHS.IsNotA<Ratio>())
            throw new ArgumentException();

         return BaseValue < ((Ratio)aRHS).BaseValue;
      }

      public bool IsLessThanOrEqualTo(IMeasurement aRHS)
      {
         if (aRHS.IsNull() || aRHS.IsNotA<Ratio>())
            throw new ArgumentException();

         return BaseValue <= ((Ratio)aRHS).BaseValue;
      }

      #endregion comparison operators

      #region ToString

      /// <summary>
      /// The prefix and alternate flag are ignored, and 3:4 prints as "3:4" without the spaces of
      /// the format overload's "3 : 4".
      /// </summary>
      public string ToString(SiUnitPrefix aUnitPrefix, bool aUseAlternate = false)
      {
         if (IsInvalid)
            return string.Empty;

         return string.Format("{0}:{1}", Numerator, Denominator);
      }

      public string ToString(string aFormat, IFormatProvider aFormatProvider)
      {
         if (IsInvalid)
            return string.Empty;

         return string.Format("{0} : {1}", Numerator.ToString(aFormat, aFormatProvider), Denominator.ToString(aFormat, aFormatProvider));
      }

      public override string ToString()
      {
         return ToString("G15", null);
      }

      public object Clone()
      {
         return new Ratio(Numerator, Denominator);
      }

      public string ToString(string aFormat)
      {
         return ToString(aFormat, null);
      }

      public string ToStringPersistent()
      {
         // "R" with the invariant culture gives round-trip digits and a '.' decimal point whatever
         // the current culture is.
         return ToString("R", System.Globalization.CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// This explicit interface implementation is reachable only through an IMeasurement
      /// reference, and it always throws NotSupportedException.
      /// </summary>
      byte[] IMeasurement.Serialize()
      {
         throw new NotSupportedException();
      }

      #endregion ToString

      #region IComparable

      public bool TryCompareTo(IAnonymousMeasurement aOther, out int aResult)
      {
         // aResult is set from the base values before the Ratio check, so it is filled even when
         // the method returns false.
         aResult = BaseValue.CompareTo(aOther.BaseValue);

         return IsComparableTo(aOther);
      }

      public int CompareTo(IAnonymousMeasurement aOther)
      {
         // Unlike IsComparableTo, this accepts any IAnonymousMeasurement and orders purely by base
         // value.
         return BaseValue.CompareTo(aOther.BaseValue);
      }

      int IComparable.CompareTo(object aOther)
      {
         if (aOther.IsNull() || aOther.IsNotA<IAnonymousMeasurement>())
            throw new ArgumentException();

         return CompareTo((IAnonymousMeasurement)aOther);
      }

      public bool IsComparableTo(IAnonymousMeasurement aOther)
      {
         if (aOther.IsNull() || aOther.IsNotA<Ratio>())
            return false;

         return true;
      }

      #endregion IComparable

      #region IEquatable

      public bool Equals(IAnonymousMeasurement aOther)
      {
         // Two invalid measurements count as equal. Otherwise equal values match, and the tolerance
         // scales with the other value's size, e.g. 1e-9 when it is 10 or -10.
         return aOther.IsNotNull()
             && ((IsInvalid && !aOther.IsValid) || (IsComparableTo(aOther) && (BaseValue == aOther.BaseValue || BaseValue.AlmostEquals(aOther.BaseValue, Math.Abs(aOther.BaseValue) * mcRatioComparisonTolerance))));
      }

      public override bool Equals(object aOther)
      {
         if (aOther.IsNull())
            return false;

         return (aOther is IAnonymousMeasurement) && Equals((IAnonymousMeasurement)aOther);
      }

      #endregion IEquatable

      #region GetHashCode

      public override int GetHashCode()
      {
         // Rounding first lets values that differ only beyond the rounding share a hash, and
         // unchecked lets the multiplication by 397 wrap on overflow instead of throwing.
         return unchecked (Precision.Round(BaseValue, 10).GetHashCode() * 397);
      }

      #endregion
   }
}
