/*
 * Packs an electrode's column and row into two bytes that can also be handled as one 16-bit id.
 * Equality, hashing and the ushort cast read that raw pair, while sorting uses column first, then
 * row. A zero part is a wildcard, which the char properties show as '*'.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Lorlato.NaCl.Electrodes
{
	[StructLayout(LayoutKind.Explicit, Size = 2)]
	public struct ElectrodeCoordinates : IComparable<ElectrodeCoordinates>
	{
		[FieldOffset(0)] public readonly byte       Column;
		[FieldOffset(1)] public readonly byte       Row;
		public static readonly ElectrodeCoordinates All = new ElectrodeCoordinates(0, 0);

        public ElectrodeCoordinates(byte aElectrodeColumn, byte aElectrodeRow)
		{
			Column = aElectrodeColumn;
			Row = aElectrodeRow;
		}

		/// <summary>
		/// The low byte is the column and the high byte the row, so 0x0203 gives Column 3, Row 2.
		/// </summary>
		public ElectrodeCoordinates(ushort aElecId)
			: this((byte)aElecId, (byte)(aElecId >> 8))
		{
		}

        public override string ToString() => (Column == 0 ? 42 : Column).ToString("x", CultureInfo.InvariantCulture) + (Row == 0 ? 42 : Row).ToString("x", CultureInfo.InvariantCulture);

		public static bool operator ==(ElectrodeCoordinates aLHS, ElectrodeCoordinates aRHS) => aLHS.Equals(aRHS);
		public static bool operator !=(ElectrodeCoordinates aLHS, ElectrodeCoordinates aRHS) => !aLHS.Equals(aRHS);

		public override unsafe int GetHashCode() {
			unsafe {
				fixed (ElectrodeCoordinates* ptr = &this)
				{
					// Reads Column and Row as one ushort; on a little-endian machine this is Row
					// << 8 | Column, matching the ushort constructor.
					return *(ushort*)ptr;
				}
			}
		}

		public override bool Equals(object obj) => obj is ElectrodeCoordinates && GetHashCode() == obj.GetHashCode();

		public static explicit operator ushort(ElectrodeCoordinates aCoordinates) => (ushort)aCoordinates.GetHashCode();

        /// <summary>
        /// Column goes in the high byte here, so CompareTo orders by column, then row.
        /// </summary>
        private int CompareVal => Column << 8 | Row;

        /// <summary>
        /// Only the first hex digit is kept, so Column 0x1A gives '1'.
        /// </summary>
        public char ColumnChar => Column == 0 ? '*' : Column.ToString("x").FirstOrDefault();
        public char RowChar => Row == 0 ? '*' : Row.ToString("x").FirstOrDefault();

        public int CompareTo(ElectrodeCoordinates aOther) => CompareVal.CompareTo(aOther.CompareVal);
	}
}
