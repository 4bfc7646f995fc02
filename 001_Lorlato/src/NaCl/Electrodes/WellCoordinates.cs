/*
 * Holds a well position as two bytes, a row and a column, where 0 in either byte is a wildcard
 * written as '*'. Position turns text into those bytes; WellCoordinates formats them as labels
 * such as B12, parses such labels back, and orders, hashes and matches them. Equality and hashing
 * read both bytes as one 16-bit value through a pointer, so they depend on the explicit two-byte
 * layout, while ordering builds its value arithmetically.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Lorlato.Files;

namespace Lorlato.NaCl.Electrodes
{
    public static class Position
    {
        public const char AnySpecifier = '*';
        public const char Separator = ',';
        public const byte Any = 0;

        internal static byte Map(string aString, bool aHex = true)
        {
            if (string.IsNullOrEmpty(aString))
                throw new ArgumentException();

            // Only the first character is checked for the wildcard, so "*5" also maps to Any.
            // Parsing is hexadecimal unless aHex is false, and the cast keeps only the low 8 bits,
            // so decimal "300" becomes 44.
            return AnySpecifier == aString[0] ? Any : (byte)int.Parse(aString, aHex ? NumberStyles.HexNumber : NumberStyles.Integer);
        }

        internal static byte MapWellRow(char aCharacter)
        {
            if (AnySpecifier == aCharacter)
                return Any;

            aCharacter = char.ToLower(aCharacter);
            if (!char.IsLetter(aCharacter))
                throw new ArgumentException();

            // 0x01 means row A, 0x02 means row B, etc.
            return (byte)(aCharacter - 'a' + 1);
        }
    }

    /// <summary>
    /// Column is at byte 0 and Row at byte 1 in exactly two bytes, which GetHashCode relies on when
    /// it reads the struct as a ushort.
    /// </summary>
    [StructLayout( LayoutKind.Explicit, Size = 2 )]
    public struct WellCoordinates : IComparable<WellCoordinates>
    {
        public static readonly WellCoordinates All = new WellCoordinates(Position.Any, Position.Any);

        // ReSharper restore MemberNameHyphen
        public static readonly WellCoordinates Default = new WellCoordinates('A', 1);

        [FieldOffset(0)]
        public readonly byte Column;

        [FieldOffset(1)]
        public readonly byte Row;

        public WellCoordinates(byte aWellRow, byte aWellColumn)
        {
            this.Column = aWellColumn;
            this.Row = aWellRow;
        }

        /// <summary>
        /// The high byte is the row and the low byte the column: 0x020C gives row 2, column 12,
        /// printed as B12.
        /// </summary>
        public WellCoordinates(ushort aWellId)
            : this((byte)(aWellId >> 8), (byte)(aWellId))
        {           
        }

        public WellCoordinates(char aWellRow, byte aWellColumn)
            : this(Position.MapWellRow(aWellRow), aWellColumn)
        {
        }

        public override string ToString()
        {
            char aRow = (char)(Row == Position.Any ? Position.AnySpecifier : (ushort)(0x41 /* A */ + (Row - 1)));
            string aColumn = (Column == Position.Any) ? Position.AnySpecifier.ToString() : Column.ToString();
            return string.Concat(aRow.ToString(), aColumn);
        }

        public string ToStringUser(PlateType aPlateType)
        {
            if (!aPlateType.IsLogical())
                return ToString();

            PlateDimensions aPlateContext = aPlateType.GetPlateDimensions();

            // Numbers the wells column by column: with 3 well rows, row 2 of column 2 gives (1 ×
            // 3) + 1 = 4, so the label ends in 5.
            int aWellIndex = ((Column - 1) * aPlateContext.WellRows) + (Row - 1);

            return $"BioCore-{aWellIndex + 1}";
        }

        public string ToCommaSeparatedString()
        {
            // Puts the separator after the one row character, so B12 becomes B,12, a form Parse
            // accepts directly.
            return ToString().Insert(1, Position.Separator.ToString());
        }

        public Guid ToGuid()
        {
            // The hash fits in 16 bits, so the upper two of these four bytes are zero and only row
            // and column vary.
            byte[] aByteArray = BitConverter.GetBytes(GetHashCode());

            return aByteArray.ToGuid(0);
        }

        public static explicit operator ElectrodePosition(WellCoordinates aWellCoordinates)
        {
            // The position covers every electrode of the well.
            return new ElectrodePosition(aWellCoordinates, ElectrodeCoordinates.All);
        }

        public static bool operator ==(WellCoordinates aLhs, WellCoordinates aRhs)
        {
            return aLhs.Equals(aRhs);
        }

        public static bool operator !=(WellCoordinates aLhs, WellCoordinates aRhs)
        {
            return !(aLhs == aRhs);
        }

        public override int GetHashCode()
        {
            unsafe
            {
                fixed (WellCoordinates* pWellCoordinateStruct = &this)
                {
                    ushort* pWellCoordinateInt = (ushort*)pWellCoordinateStruct;
                    // On a little-endian machine the column is the low byte and the row the high
                    // byte, matching the ushort constructor; the value is never negative and is
                    // distinct for every pair.
                    ushort aInt32 = *pWellCoordinateInt;
                    return aInt32;
                }
            }
        }

        public override bool Equals(object aObj)
        {
            // The hash covers both bytes without loss, so comparing hashes is an exact field
            // comparison.
            return aObj is WellCoordinates && (GetHashCode() == aObj.GetHashCode());
        }

        private int CompareVal
        {
            get
            {
                // With the row in the high byte, values sort by row, then column: A2 < A10 < B1,
                // and wildcards (0) sort first.
                return (((ushort)Row) << 8) | Column;
            }
        }

        public int CompareTo(WellCoordinates aOther)
        {
            return CompareVal.CompareTo(aOther.CompareVal);
        }

        /// <summary>
        /// Does this well coordinate contain another well coordinate.
        /// For example B2 is contained by B2, B* and *2
        /// </summary>
        /// <param name="aWellCoordinates"></param>
        /// <returns>True if contains</returns>
        public bool Contains(WellCoordinates aWellCoordinates)
        {
            // Wildcards count only on this instance: B* contains B2, but B2 does not contain B*.
            return this.Equals(aWellCoordinates) || this.Equals(WellCoordinates.All) ||
                (this.Row == Position.Any && this.Column == aWellCoordinates.Column) ||
                (this.Column == Position.Any && this.Row == aWellCoordinates.Row);
        }

        public static WellCoordinates Parse(string aString)
        {
            if (!aString.Contains(Position.Separator))
            {
                // Assume format is of the form A1 or W64.  Remove possible spaces and insert comma after 1 letter
                aString = aString.Replace(" ", string.Empty);
                for (int i = 0; i < aString.Length; i++)
                {
                    if (char.IsDigit(aString[i]))
                    {
                        // Inserting before the first digit turns W64 into W,64, while AB12 becomes
                        // AB,12 and fails the one-character check below.
                        aString = aString.Insert(i, Position.Separator.ToString());
                        break;
                    }
                }
            }

            // Convert to string array.
            string[] aStringArray = aString.Split(Position.Separator);

            // Make sure its two elements.
            if (aStringArray.Length != 2 || aStringArray.First().Length != 1)
            {
                throw new ArgumentException();
            }

            // Convert to bytes.
            byte aWellRow = Position.MapWellRow(aStringArray[0][0]);
            // The column is read as decimal, so "12" means 12, and "*" gives the wildcard.
            byte aWellColumn = Position.Map(aStringArray[1], false);
            return new WellCoordinates(aWellRow, aWellColumn);
        }

        /// <summary>
        /// Attempts to parse the string inputted.
        /// </summary>
        /// <param name="aString">The string to parse.</param>
        /// <param name="aResult">If the parse succeeded, the <see cref="WellCoordinates"/> generated from the string will be placed here.</param>
        /// <returns>Did the parse succeed.</returns>
        public static bool TryParse(string aString, out WellCoordinates aResult)
        {
            try
            {
                aResult = WellCoordinates.Parse(aString);
                return true;
            }
            catch
            {
                // Any failure, including a null string, leaves aResult equal to All.
                aResult = new WellCoordinates(Position.Any, Position.Any);
            }

            return false;
        }
    }
}
