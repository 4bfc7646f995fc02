/*
 * Packs a plate well and an electrode within it into one four-byte value, parses it from and
 * prints it to comma-separated and user-facing text, and orders and compares positions. A zero in
 * any of the four parts means "any": Compare treats it as a wildcard, the text forms print it as
 * "*", IsCollection reports it, and the all-zero Broadcast value stands for every position.
 * Equality through ==, Equals and GetHashCode is exact on all four bytes, unlike Compare.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

namespace Lorlato.NaCl.Electrodes
{
	/// <summary>
	/// The explicit four-byte layout lets GetHashCode read the whole position as one int; the well
	/// starts at byte 0 and the electrode at byte 2.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public struct ElectrodePosition : IComparable<ElectrodePosition>
	{
		public const int RowDimension = 0;
		public const int ColumnDimension = 1;

		[FieldOffset(0)]
		public readonly WellCoordinates Well;

		[FieldOffset(2)]
		public readonly ElectrodeCoordinates Electrode;


		public byte WellColumn => Well.Column;
		public byte WellRow => Well.Row;

		public byte ElectrodeColumn => Electrode.Column;
		public byte ElectrodeRow => Electrode.Row;

		public char ElectrodeColumnChar => Electrode.ColumnChar;
		public char ElectrodeRowChar => Electrode.RowChar;

		/// <summary>
		/// Shifts the column down by one; a column of 0 wraps to 255 through the byte cast.
		/// </summary>
		public byte GetAdjustedElectrodeColumn()
		{
			return (byte)( Electrode.Column - 1);
		}

		/// <summary>
		/// Flips row order against the total: with 4 rows, row 1 gives 3 and row 4 gives 0.
		/// </summary>
		public byte GetAdjustedElectrodeRow(ushort aTotalRows)
		{
			return (byte)(aTotalRows - Electrode.Row);
		}

		public override int GetHashCode()
		{
			// The four bytes read as one int, so distinct positions give distinct hashes.
			unsafe
			{
				fixed( ElectrodePosition* lPtr = &this)
				{
					return *((int*)lPtr);
				}
			}
		}

		public ElectrodePosition(byte aWellRow, byte aWellColumn, byte aElectrodeColumn, byte aElectrodeRow)
		{
			Well = new WellCoordinates(aWellRow, aWellColumn);
			Electrode = new ElectrodeCoordinates(aElectrodeColumn, aElectrodeRow);
		}

		public ElectrodePosition(WellCoordinates aWellCoordinates, byte aElectrodeColumn, byte aElectrodeRow)
			:this( aWellCoordinates.Row, aWellCoordinates.Column, aElectrodeColumn, aElectrodeRow){}

		public ElectrodePosition(WellCoordinates aWellCoordinates, ElectrodeCoordinates aElectrodeCoordinates)
			:this( aWellCoordinates.Row, aWellCoordinates.Column, aElectrodeCoordinates.Column, aElectrodeCoordinates.Row){}

		/// <summary>
		/// Needs exactly four comma-separated parts, else ArgumentException: the well row comes
		/// from the first character of part one, the well column is mapped with the non-hex flag,
		/// and the electrode column and row with the hex flag.
		/// </summary>
		public ElectrodePosition( string aCoded)
		{
			const bool NOT_HEX = false;
			const bool IS_HEX = true;

			byte lWellRow =0;
			byte lWellColumn=0;
			byte lElectrodeColumn=0;
			byte lElectrodeRow =0;

			string[] lRowAndColumn = aCoded.Split( new char[]{','});

			if( 4 != lRowAndColumn.Length)
			{
				throw new ArgumentException();
			}

			lWellRow = Position.MapWellRow( lRowAndColumn[0][0]);
			lWellColumn = Position.Map(lRowAndColumn[1],NOT_HEX);
			lElectrodeColumn = Position.Map(lRowAndColumn[2],IS_HEX);
			lElectrodeRow = Position.Map(lRowAndColumn[3],IS_HEX);

			Well = new WellCoordinates(lWellRow, lWellColumn);
			Electrode = new ElectrodeCoordinates(lElectrodeColumn, lElectrodeRow);
		}

		/// <summary>
		/// A part is checked only when both sides are non-zero, so Broadcast matches every
		/// position.
		/// </summary>
		public bool Compare( ElectrodePosition aCompare)
		{
			if( aCompare.WellRow != 0 && WellRow != 0 && aCompare.WellRow != WellRow)
			{
				return false;
			}

			if( aCompare.WellColumn != 0 && WellColumn != 0 && aCompare.WellColumn != WellColumn)
			{
				return false;
			}

			if( aCompare.ElectrodeColumn != 0 && ElectrodeColumn != 0 && aCompare.ElectrodeColumn != ElectrodeColumn)
			{
				return false;
			}

			if( aCompare.ElectrodeRow != 0 && ElectrodeRow != 0 && aCompare.ElectrodeRow != ElectrodeRow)
			{
				return false;
			}

			return true;
		}

		public override string ToString()
		{
			StringBuilder lStringMaker = new StringBuilder();
			// Well row 2, column 3 begins "B,3,"; zero well parts print "*," while the electrode
			// parts always print their characters.
			lStringMaker.Append(WellRow == 0 ? "*,": $"{WellRowCharacter},");
			lStringMaker.Append(WellColumn == 0 ? "*,": $"{WellColumn},");
			lStringMaker.Append($"{ElectrodeColumnChar},");
			lStringMaker.Append($"{ElectrodeRowChar}");

			return lStringMaker.ToString();
		}

		public string ToStringUser()
		{
			return ( ElectrodeColumn == 0 && ElectrodeRow == 0  ? WellToString() : ($"{WellToString()}_{ElectrodeToString()}"));
		}

		public string ElectrodeToString()
		{
			return $"{ElectrodeColumnChar}{ElectrodeRowChar}";
		}

		public string ToStringUser( PlateType aPlateType)
		{
			return ( ElectrodeColumn == 0 && ElectrodeRow == 0  ? WellToString( aPlateType) : ($"{WellToString( aPlateType)}_{ElectrodeToString( aPlateType)}"));
		}

		public string ElectrodeToString( PlateType aPlateType)
		{
			// A copy is needed because a lambda inside a struct cannot capture this.
			ElectrodePosition lHolder = new ElectrodePosition( Well,Electrode);
			if (!aPlateType.IsLogical())
			{
				// Non-logical plates print column and row as lowercase hex, e.g. column 10, row 2
				// gives "a2".
				return $"{ElectrodeColumn:x}{ElectrodeRow:x}";
			}

			// First throws if no mapping has this exact position.
			return $"{aPlateType.GetMappings().First(aMapping => aMapping.ElectrodePosition.Equals(lHolder)).ChannelID.Channel}";
		}

		public string WellToString( PlateType aPlateType)
		{
			ElectrodePosition lHolder = new ElectrodePosition( Well, Electrode);
			if (!aPlateType.IsLogical())
			{
				return $"{WellRowCharacter}{WellColumnString}";
			}
			// Logical plates name the well by the matching mapping's Artichoke value plus one.
			return $"BioCore-{aPlateType.GetMappings().First(aMapping => aMapping.ElectrodePosition.Equals(lHolder)).ChannelID.Artichoke + 1}";
		}

		public string WellToString()
		{
			return $"{WellRowCharacter}{WellColumnString}";
		}

		/// <summary>
		/// Adds the row to '@', so row 1 is 'A' and row 2 is 'B'; zero prints '*'.
		/// </summary>
		private char WellRowCharacter => WellRow == 0 ? '*': (char)('@'+ WellRow);
		private string WellColumnString => WellColumn == 0 ? "*": WellColumn.ToString();

		public static readonly ElectrodePosition Broadcast = new ElectrodePosition(0,0,0,0);

		public bool IsBroadcast => Equals( Broadcast);

		public bool IsCollection => WellColumn == 0 || WellRow == 0 || ElectrodeColumn == 0 || ElectrodeRow == 0;


		public static explicit operator WellCoordinates(ElectrodePosition aElectrodePosition)
		{
			return new WellCoordinates( aElectrodePosition.WellRow, aElectrodePosition.WellColumn);
		}

		public static bool operator ==(ElectrodePosition A, ElectrodePosition B)
		{
			return A.Well.Row == B.Well.Row && A.Well.Column == B.Well.Column && A.Electrode.Row == B.Electrode.Row && A.Electrode.Column == B.Electrode.Column;
		}

		public static bool operator !=(ElectrodePosition A, ElectrodePosition B)
		{
			return !(A == B);
		}

		public override bool Equals(object obj)
		{
			return obj is ElectrodePosition && this == (ElectrodePosition)obj;
		}

		public int CompareTo(ElectrodePosition other)
		{
			// Orders by well first and falls back to the electrode only within the same well.
			int wellCompare = Well.CompareTo(other.Well);
			return ( wellCompare == 0 ? Electrode.CompareTo( other.Electrode) : wellCompare);
		}
	}
}
