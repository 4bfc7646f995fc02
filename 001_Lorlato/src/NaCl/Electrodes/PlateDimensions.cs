/*
 * Holds a plate's well and electrode grid sizes with derived totals, plus a lookup from well
 * coordinates to well geometry that answers geometry and distance queries for electrode positions.
 * A query goes from an ElectrodePosition to its WellGeometry by the well part, then to the
 * electrode geometry by the electrode part. Equality and hashing use only the seven counts, not
 * the geometry lookup.
 */
using Lorlato.Files;
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Electrodes;
using System;
using System.Collections.Generic;

namespace Lorlato.NaCl.Electrodes
{
	public class PlateDimensions : IPlateSize
	{
		public readonly ushort WellColumns;
		public readonly ushort WellRows;

		public readonly ushort ElectrodeColumns;
		public readonly ushort ElectrodeRows;

		public readonly ushort NumberOfWells;
		public readonly ushort ElectrodesPerPlate;
		public readonly ushort ElectrodesPerWell;

		internal PlateDimensions(ushort aWellColumns, ushort aWellRows, ushort aElectrodeColumns, ushort aElectrodeRows,
								 IReadOnlyDictionary<WellCoordinates, WellGeometry> aWellGeometry)
		{
			WellColumns = aWellColumns;
			WellRows = aWellRows;

			ElectrodeColumns = aElectrodeColumns;
			ElectrodeRows = aElectrodeRows;

			// Totals are cast to ushort and wrap past 65535: 384 wells of 256 electrodes give
			// 98304, stored as 32768.
			NumberOfWells = (ushort) (WellRows * WellColumns);
			ElectrodesPerWell = (ushort)(ElectrodeRows * ElectrodeColumns);
			ElectrodesPerPlate = (ushort)(ElectrodesPerWell * NumberOfWells);
			mrWellGeometries = aWellGeometry;
		}

		/// <summary>
		/// Takes electrodes per well as given instead of the column-by-row product;
		/// ElectrodesPerPlate follows from it.
		/// </summary>
		internal PlateDimensions(ushort aWellColumns, ushort aWellRows, ushort aElectrodeColumns, ushort aElectrodeRows,
								 ushort aElectrodesPerWell, IReadOnlyDictionary<WellCoordinates, WellGeometry> aWellGeometry)
		{
			WellColumns = aWellColumns;
			WellRows = aWellRows;

			ElectrodeColumns = aElectrodeColumns;
			ElectrodeRows = aElectrodeRows;

			NumberOfWells = (ushort)(WellRows * WellColumns);
			ElectrodesPerPlate = (ushort)(aElectrodesPerWell * NumberOfWells);
			ElectrodesPerWell = aElectrodesPerWell;
			mrWellGeometries = aWellGeometry;
		}

		public IEnumerable<WellGeometry> Wells => mrWellGeometries.Values;

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a well with no geometry.
		/// </summary>
		public WellGeometry GetWellGeometryFor(WellCoordinates aWell)
		{
			return mrWellGeometries[ aWell];
		}

		public ElectrodeGeometry GetElectrodeGeometryFor(ElectrodePosition aElectrodePosition)
		{
			return mrWellGeometries[ aElectrodePosition.Well].GetElectrodeGeometryFor( aElectrodePosition.Electrode);
		}

		public ElectrodeGeometry GetElectrodeGeometryFor(ElectrodePosition aElectrodePosition, out WellGeometry aWellGeometry)
		{
			aWellGeometry = GetWellGeometryFor(aElectrodePosition.Well);
			return aWellGeometry.GetElectrodeGeometryFor(aElectrodePosition.Electrode);
		}

		public double CalculateElectrodeDistance(ElectrodePosition aElectrodePositionA, ElectrodePosition aElectrodePositionB)
		{
			// Identical positions return 0 before any lookup, positions in different wells return
			// NaN, and only same-well pairs reach the well geometry.
			if (aElectrodePositionA == aElectrodePositionB)
			{
				return 0;
			}

			return aElectrodePositionA.Well != aElectrodePositionB.Well
				   ? double.NaN
				   : GetWellGeometryFor(aElectrodePositionA.Well)
					   .CalculateElectrodeDistance(aElectrodePositionA.Electrode, aElectrodePositionB.Electrode);
		}

		protected bool Equals(PlateDimensions aDimensions)
		{
			return WellColumns == aDimensions.WellColumns && WellRows == aDimensions.WellRows &&
				   ElectrodeColumns == aDimensions.ElectrodeColumns && ElectrodeRows ==
				   aDimensions.ElectrodeRows && NumberOfWells == aDimensions.NumberOfWells &&
				   ElectrodesPerPlate == aDimensions.ElectrodesPerPlate && ElectrodesPerWell == aDimensions.ElectrodesPerWell;
		}

		public override bool Equals(object aObject)
		{
			if (aObject.IsNull())
			{
				return false;
			}

			// Requires the exact runtime type, so a subclass instance never equals a base
			// instance.
			return aObject.GetType()== GetType() && Equals((PlateDimensions) aObject);
		}

		public override int GetHashCode()
		{
			// Unchecked lets the multiply-by-397 chain overflow and wrap instead of throwing; it
			// hashes the same seven fields that Equals compares.
			unchecked
			{
				int lResult = WellColumns.GetHashCode();

				lResult = (lResult *397) ^ WellRows.GetHashCode();
				lResult = (lResult *397) ^ ElectrodeColumns.GetHashCode();
				lResult = (lResult *397) ^ ElectrodeRows.GetHashCode();
				lResult = (lResult *397) ^ NumberOfWells.GetHashCode();
				lResult = (lResult *397) ^ ElectrodesPerPlate.GetHashCode();
				lResult = (lResult *397) ^ ElectrodesPerWell.GetHashCode();

				return lResult;
			}
		}

		public static bool operator ==(PlateDimensions aLeft, PlateDimensions aRight)
		{
			// object.Equals handles null operands and same-reference cases before calling the
			// virtual Equals.
			return object.Equals( aLeft, aRight);
		}

		public static bool operator !=(PlateDimensions aLeft, PlateDimensions aRight)
		{
			return !object.Equals( aLeft, aRight);
		}

		private readonly IReadOnlyDictionary<WellCoordinates,WellGeometry> mrWellGeometries;
		/// <summary>
		/// The IPlateSize rows and columns are the well grid, not the electrode grid.
		/// </summary>
		public int NumRows => WellRows;
		public int NumCols => WellColumns;
	}
}
