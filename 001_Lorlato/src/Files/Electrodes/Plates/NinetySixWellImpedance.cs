/*
 * Describes one fixed plate of 96 wells in 8 rows by 12 columns, with a single electrode per well
 * and two acquisition channels assigned to every well. The static constructor runs once, when the
 * class is first used. It combines the channel table from BuildMappings with the geometry from
 * BuildPlateDimensions, adds fixed identifying values, and stores the result in the read-only
 * PlateData property. BuildPlateDimensions places the well centres on a grid centred on zero and
 * calls BuildElectrodeGeometries once per well to attach that well's electrode. Every input is a
 * constant in the code, so the resulting PlateData is identical on each run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates
{
	/// <summary>
	/// The class holds no mutable state, and its private builders are reached only through the
	/// static constructor. The internal BuildPlateDimensions can also be called directly, and each
	/// call returns a fresh, equal geometry set.
	/// </summary>
	internal static class NinetySixWellImpedance
	{
		#region *** Constants ***

		/// <summary>
		/// Passed unchanged as the last argument to every ElectrodeGeometry that
		/// BuildElectrodeGeometries creates.
		/// </summary>
		private const double mcElectrodeRadius = 1d;
		/// <summary>
		/// The well grid is 12 columns by 8 rows, 96 wells in all. These two counts size the offset
		/// arrays and the loops in BuildPlateDimensions and are also handed to PlateDimensions. The
		/// channel table in BuildMappings lists positions explicitly, so it does not follow a
		/// change to these counts.
		/// </summary>
		private const int mcWellCols = 12;
		private const int mcWellRows = 8;
		/// <summary>
		/// The electrode grid is one row by one column, which also sets the loop bounds in
		/// BuildElectrodeGeometries. The two tables there are 1 by 1, so raising these counts
		/// without enlarging the tables makes the indexing throw IndexOutOfRangeException.
		/// </summary>
		private const int mcElectrodeRows = 1;
		private const int mcElectrodeColumns = 1;
		private const int mcElectrodesPerWell = 1;

		#endregion *** Constants ***

		#region *** Constructors ***

		/// <summary>
		/// Arguments are evaluated left to right, so BuildMappings runs before
		/// BuildPlateDimensions, although neither depends on the other. If anything here throws,
		/// the runtime reports a TypeInitializationException on this access and on every later
		/// access to the class.
		/// </summary>
		static NinetySixWellImpedance()
		{
			PlateData = new PlateData(
				PlateType.NinetySixWellImpedance,
				BuildMappings(),
				BuildPlateDimensions(),
				PlateAvailability.AllSystems,
				MappingType.Physical,
				"Z96-IMP-96B",
				PlateMod.Impedance,
				null);
		}

		#endregion *** Constructors ***

		#region *** Properties ***

		/// <summary>
		/// Get-only auto-property, so it can be assigned only by the static constructor above.
		/// Reading it is what triggers the one-time construction.
		/// </summary>
		public static PlateData PlateData { get; }

		#endregion *** Properties ***

		#region *** Static methods ***

		/// <summary>
		/// Builds the electrode set for one well by walking the electrode grid and pairing each
		/// slot with its values from the two tables below. ElectrodeCoordinates takes the column
		/// first, unlike WellCoordinates, which takes the row first. Each call fills a new
		/// dictionary and wraps it read-only, so no two wells share an instance.
		/// </summary>
		private static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometries(WellCoordinates aWell)
		{
			var diametersInMm = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();

			// Per-slot tables indexed [row - 1, col - 1], one cell for each slot of the electrode
			// grid. The single cell holds 0.
			var weDiameterIMCMm = new[,]
			{
				{ 0d }
			};

			// Second per-slot table, same shape and indexing as the first. Its value becomes the
			// third ElectrodeGeometry argument.
			var waDiameterMm = new[,]
			{
				{ 0d }
			};

			// Electrode coordinates are 1-based, so the loops start at 1 and subtract 1 when
			// reading the zero-based tables.
			for (byte col = 1; col <= mcElectrodeColumns; col++)
			{
				for (byte row = 1; row <= mcElectrodeRows; row++)
				{
					var coordinate = new ElectrodeCoordinates(col, row);
					var weDiameterMm = weDiameterIMCMm[row - 1, col - 1];
					var waDiameter = waDiameterMm[row - 1, col - 1];

					// A NaN in either table leaves that slot out of the result, so a well can hold
					// fewer electrodes than the grid has slots. With both cells at 0, the one
					// electrode at (1,1) is added for every well.
					if (!double.IsNaN(weDiameterMm) && !double.IsNaN(waDiameter))
					{
						diametersInMm.Add(coordinate, new ElectrodeGeometry(
							new ElectrodePosition(aWell, coordinate),
							weDiameterMm,
							waDiameter,
							mcElectrodeRadius));
					}
				}
			}

			// An empty dictionary would come back as an empty read-only wrapper, not null.
			return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(diametersInMm);
		}

		internal static PlateDimensions BuildPlateDimensions()
		{
			// Distance between neighbouring well centres, the same across columns and down rows.
			// Both offset formulas below scale by it.
			const double columnSpacing = 0.009,
				rowSpacing = 0.009;

			var geometries = new Dictionary<WellCoordinates, WellGeometry>();
			// mcWellRows / 2 is integer division and gives 4, so row index r maps to (3.5 - r) *
			// 0.009. Row 1 sits at 0.0315 and row 8 at -0.0315, decreasing down the plate and
			// symmetric about zero. The half-step centring stays symmetric only while the count is
			// even.
			var rows = Enumerable.Range(0, mcWellRows)
				.Select(r => (r * -1.0 + (mcWellRows / 2) - 0.5d) * rowSpacing).ToArray();
			// mcWellCols / 2 gives 6, so column index r maps to (r - 5.5) * 0.009. Column 1 sits
			// at -0.0495 and column 12 at 0.0495, increasing across the plate. Example: column 2
			// gives -4.5 * 0.009 = -0.0405.
			var columns = Enumerable.Range(0, mcWellCols)
				.Select(r => (r - (mcWellCols / 2) + 0.5d) * columnSpacing).ToArray();

			// Fills the grid row by row, adding 8 × 12 = 96 entries. Each row/column pair occurs
			// once, so Dictionary.Add never meets a duplicate key.
			for (byte row = 1; row <= mcWellRows; row++)
			{
				for (byte col = 1; col <= mcWellCols; col++)
				{
					// WellCoordinates takes the row first.
					var wellLocation = new WellCoordinates(row, col);

					// Passes the column offset, then the row offset, then two fixed values shared
					// by every well, then that well's own electrode set. Example: row 3, column 2
					// receives columns[1] = -0.0405 and rows[2] = 1.5 × 0.009 = 0.0135.
					geometries.Add(wellLocation, new WellGeometry(
						wellLocation,
						columns[col - 1],
						rows[row - 1],
						0.0032d,
						0.004035d,
						BuildElectrodeGeometries(wellLocation)));
				}
			}

			// The argument order is columns before rows, and electrodes per well before electrode
			// rows and columns. The well geometries are wrapped read-only before being handed
			// over.
			return new PlateDimensions(
				mcWellCols,
				mcWellRows,
				mcElectrodesPerWell,
				mcElectrodeRows,
				mcElectrodeColumns,
				new ReadOnlyDictionary<WellCoordinates, WellGeometry>(geometries));
		}

		#endregion *** Static methods ***

		#region *** Mappings ***

		/// <summary>
		/// Lists 192 mappings explicitly, two per well. The first ChannelId value, 0 through 5,
		/// covers two neighbouring plate columns: 0 covers columns 1–2 and 5 covers columns 11–12.
		/// The second value runs over even numbers only. The first column of a pair uses 0–30 and
		/// the second uses 32–62, and each well takes n and n + 2. Groups 0–2 go from row H up to
		/// A, and groups 3–5 go from A down to H. Example: C,5 is sixth from H in group 2, so 4 × 5
		/// = 20 gives (2,20) and (2,22). Every position string ends in ",1,1".
		/// </summary>
		private static IEnumerable<ChannelMapping> BuildMappings() => new List<ChannelMapping>
		{
			new ChannelMapping(new ElectrodePosition("H,1,1,1"), new ChannelId(0, 0)),
			new ChannelMapping(new ElectrodePosition("H,1,1,1"), new ChannelId(0, 2)),
			new ChannelMapping(new ElectrodePosition("G,1,1,1"), new ChannelId(0, 4)),
			new ChannelMapping(new ElectrodePosition("G,1,1,1"), new ChannelId(0, 6)),
			new ChannelMapping(new ElectrodePosition("F,1,1,1"), new ChannelId(0, 8)),
			new ChannelMapping(new ElectrodePosition("F,1,1,1"), new ChannelId(0, 10)),
			new ChannelMapping(new ElectrodePosition("E,1,1,1"), new ChannelId(0, 12)),
			new ChannelMapping(new ElectrodePosition("E,1,1,1"), new ChannelId(0, 14)),
			new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(0, 16)),
			new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(0, 18)),
			new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 20)),
			new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 22)),
			new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 24)),
			new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 26)),
			new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 28)),
			new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 30)),
			new ChannelMapping(new ElectrodePosition("H,2,1,1"), new ChannelId(0, 32)),
			new ChannelMapping(new ElectrodePosition("H,2,1,1"), new ChannelId(0, 34)),
			new ChannelMapping(new ElectrodePosition("G,2,1,1"), new ChannelId(0, 36)),
			new ChannelMapping(new ElectrodePosition("G,2,1,1"), new ChannelId(0, 38)),
			new ChannelMapping(new ElectrodePosition("F,2,1,1"), new ChannelId(0, 40)),
			new ChannelMapping(new ElectrodePosition("F,2,1,1"), new ChannelId(0, 42)),
			new ChannelMapping(new ElectrodePosition("E,2,1,1"), new ChannelId(0, 44)),
			new ChannelMapping(new ElectrodePosition("E,2,1,1"), new ChannelId(0, 46)),
			new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(0, 48)),
			new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(0, 50)),
			new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(0, 52)),
			new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(0, 54)),
			new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(0, 56)),
			new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(0, 58)),
			new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(0, 60)),
			new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(0, 62)),

			new ChannelMapping(new ElectrodePosition("H,3,1,1"), new ChannelId(1, 0)),
			new ChannelMapping(new ElectrodePosition("H,3,1,1"), new ChannelId(1, 2)),
			new ChannelMapping(new ElectrodePosition("G,3,1,1"), new ChannelId(1, 4)),
			new ChannelMapping(new ElectrodePosition("G,3,1,1"), new ChannelId(1, 6)),
			new ChannelMapping(new ElectrodePosition("F,3,1,1"), new ChannelId(1, 8)),
			new ChannelMapping(new ElectrodePosition("F,3,1,1"), new ChannelId(1, 10)),
			new ChannelMapping(new ElectrodePosition("E,3,1,1"), new ChannelId(1, 12)),
			new ChannelMapping(new ElectrodePosition("E,3,1,1"), new ChannelId(1, 14)),
			new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(1, 16)),
			new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(1, 18)),
			new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(1, 20)),
			new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(1, 22)),
			new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(1, 24)),
			new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(1, 26)),
			new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(1, 28)),
			new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(1, 30)),
			new ChannelMapping(new ElectrodePosition("H,4,1,1"), new ChannelId(1, 32)),
			new ChannelMapping(new ElectrodePosition("H,4,1,1"), new ChannelId(1, 34)),
			new ChannelMapping(new ElectrodePosition("G,4,1,1"), new ChannelId(1, 36)),
			new ChannelMapping(new ElectrodePosition("G,4,1,1"), new ChannelId(1, 38)),
			new ChannelMapping(new ElectrodePosition("F,4,1,1"), new ChannelId(1, 40)),
			new ChannelMapping(new ElectrodePosition("F,4,1,1"), new ChannelId(1, 42)),
			new ChannelMapping(new ElectrodePosition("E,4,1,1"), new ChannelId(1, 44)),
			new ChannelMapping(new ElectrodePosition("E,4,1,1"), new ChannelId(1, 46)),
			new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(1, 48)),
			new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(1, 50)),
			new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(1, 52)),
			new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(1, 54)),
			new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(1, 56)),
			new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(1, 58)),
			new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(1, 60)),
			new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(1, 62)),

			new ChannelMapping(new ElectrodePosition("H,5,1,1"), new ChannelId(2, 0)),
			new ChannelMapping(new ElectrodePosition("H,5,1,1"), new ChannelId(2, 2)),
			new ChannelMapping(new ElectrodePosition("G,5,1,1"), new ChannelId(2, 4)),
			new ChannelMapping(new ElectrodePosition("G,5,1,1"), new ChannelId(2, 6)),
			new ChannelMapping(new ElectrodePosition("F,5,1,1"), new ChannelId(2, 8)),
			new ChannelMapping(new ElectrodePosition("F,5,1,1"), new ChannelId(2, 10)),
			new ChannelMapping(new ElectrodePosition("E,5,1,1"), new ChannelId(2, 12)),
			new ChannelMapping(new ElectrodePosition("E,5,1,1"), new ChannelId(2, 14)),
			new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(2, 16)),
			new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(2, 18)),
			new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(2, 20)),
			new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(2, 22)),
			new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(2, 24)),
			new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(2, 26)),
			new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(2, 28)),
			new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(2, 30)),
			new ChannelMapping(new ElectrodePosition("H,6,1,1"), new ChannelId(2, 32)),
			new ChannelMapping(new ElectrodePosition("H,6,1,1"), new ChannelId(2, 34)),
			new ChannelMapping(new ElectrodePosition("G,6,1,1"), new ChannelId(2, 36)),
			new ChannelMapping(new ElectrodePosition("G,6,1,1"), new ChannelId(2, 38)),
			new ChannelMapping(new ElectrodePosition("F,6,1,1"), new ChannelId(2, 40)),
			new ChannelMapping(new ElectrodePosition("F,6,1,1"), new ChannelId(2, 42)),
			new ChannelMapping(new ElectrodePosition("E,6,1,1"), new ChannelId(2, 44)),
			new ChannelMapping(new ElectrodePosition("E,6,1,1"), new ChannelId(2, 46)),
			new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(2, 48)),
			new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(2, 50)),
			new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(2, 52)),
			new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(2, 54)),
			new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(2, 56)),
			new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(2, 58)),
			new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(2, 60)),
			new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(2, 62)),

			new ChannelMapping(new ElectrodePosition("A,7,1,1"), new ChannelId(3, 0)),
			new ChannelMapping(new ElectrodePosition("A,7,1,1"), new ChannelId(3, 2)),
			new ChannelMapping(new ElectrodePosition("B,7,1,1"), new ChannelId(3, 4)),
			new ChannelMapping(new ElectrodePosition("B,7,1,1"), new ChannelId(3, 6)),
			new ChannelMapping(new ElectrodePosition("C,7,1,1"), new ChannelId(3, 8)),
			new ChannelMapping(new ElectrodePosition("C,7,1,1"), new ChannelId(3, 10)),
			new ChannelMapping(new ElectrodePosition("D,7,1,1"), new ChannelId(3, 12)),
			new ChannelMapping(new ElectrodePosition("D,7,1,1"), new ChannelId(3, 14)),
			new ChannelMapping(new ElectrodePosition("E,7,1,1"), new ChannelId(3, 16)),
			new ChannelMapping(new ElectrodePosition("E,7,1,1"), new ChannelId(3, 18)),
			new ChannelMapping(new ElectrodePosition("F,7,1,1"), new ChannelId(3, 20)),
			new ChannelMapping(new ElectrodePosition("F,7,1,1"), new ChannelId(3, 22)),
			new ChannelMapping(new ElectrodePosition("G,7,1,1"), new ChannelId(3, 24)),
			new ChannelMapping(new ElectrodePosition("G,7,1,1"), new ChannelId(3, 26)),
			new ChannelMapping(new ElectrodePosition("H,7,1,1"), new ChannelId(3, 28)),
			new ChannelMapping(new ElectrodePosition("H,7,1,1"), new ChannelId(3, 30)),
			new ChannelMapping(new ElectrodePosition("A,8,1,1"), new ChannelId(3, 32)),
			new ChannelMapping(new ElectrodePosition("A,8,1,1"), new ChannelId(3, 34)),
			new ChannelMapping(new ElectrodePosition("B,8,1,1"), new ChannelId(3, 36)),
			new ChannelMapping(new ElectrodePosition("B,8,1,1"), new ChannelId(3, 38)),
			new ChannelMapping(new ElectrodePosition("C,8,1,1"), new ChannelId(3, 40)),
			new ChannelMapping(new ElectrodePosition("C,8,1,1"), new ChannelId(3, 42)),
			new ChannelMapping(new ElectrodePosition("D,8,1,1"), new ChannelId(3, 44)),
			new ChannelMapping(new ElectrodePosition("D,8,1,1"), new ChannelId(3, 46)),
			new ChannelMapping(new ElectrodePosition("E,8,1,1"), new ChannelId(3, 48)),
			new ChannelMapping(new ElectrodePosition("E,8,1,1"), new ChannelId(3, 50)),
			new ChannelMapping(new ElectrodePosition("F,8,1,1"), new ChannelId(3, 52)),
			new ChannelMapping(new ElectrodePosition("F,8,1,1"), new ChannelId(3, 54)),
			new ChannelMapping(new ElectrodePosition("G,8,1,1"), new ChannelId(3, 56)),
			new ChannelMapping(new ElectrodePosition("G,8,1,1"), new ChannelId(3, 58)),
			new ChannelMapping(new ElectrodePosition("H,8,1,1"), new ChannelId(3, 60)),
			new ChannelMapping(new ElectrodePosition("H,8,1,1"), new ChannelId(3, 62)),

			new ChannelMapping(new ElectrodePosition("A,9,1,1"), new ChannelId(4, 0)),
			new ChannelMapping(new ElectrodePosition("A,9,1,1"), new ChannelId(4, 2)),
			new ChannelMapping(new ElectrodePosition("B,9,1,1"), new ChannelId(4, 4)),
			new ChannelMapping(new ElectrodePosition("B,9,1,1"), new ChannelId(4, 6)),
			new ChannelMapping(new ElectrodePosition("C,9,1,1"), new ChannelId(4, 8)),
			new ChannelMapping(new ElectrodePosition("C,9,1,1"), new ChannelId(4, 10)),
			new ChannelMapping(new ElectrodePosition("D,9,1,1"), new ChannelId(4, 12)),
			new ChannelMapping(new ElectrodePosition("D,9,1,1"), new ChannelId(4, 14)),
			new ChannelMapping(new ElectrodePosition("E,9,1,1"), new ChannelId(4, 16)),
			new ChannelMapping(new ElectrodePosition("E,9,1,1"), new ChannelId(4, 18)),
			new ChannelMapping(new ElectrodePosition("F,9,1,1"), new ChannelId(4, 20)),
			new ChannelMapping(new ElectrodePosition("F,9,1,1"), new ChannelId(4, 22)),
			new ChannelMapping(new ElectrodePosition("G,9,1,1"), new ChannelId(4, 24)),
			new ChannelMapping(new ElectrodePosition("G,9,1,1"), new ChannelId(4, 26)),
			new ChannelMapping(new ElectrodePosition("H,9,1,1"), new ChannelId(4, 28)),
			new ChannelMapping(new ElectrodePosition("H,9,1,1"), new ChannelId(4, 30)),
			new ChannelMapping(new ElectrodePosition("A,10,1,1"), new ChannelId(4, 32)),
			new ChannelMapping(new ElectrodePosition("A,10,1,1"), new ChannelId(4, 34)),
			new ChannelMapping(new ElectrodePosition("B,10,1,1"), new ChannelId(4, 36)),
			new ChannelMapping(new ElectrodePosition("B,10,1,1"), new ChannelId(4, 38)),
			new ChannelMapping(new ElectrodePosition("C,10,1,1"), new ChannelId(4, 40)),
			new ChannelMapping(new ElectrodePosition("C,10,1,1"), new ChannelId(4, 42)),
			new ChannelMapping(new ElectrodePosition("D,10,1,1"), new ChannelId(4, 44)),
			new ChannelMapping(new ElectrodePosition("D,10,1,1"), new ChannelId(4, 46)),
			new ChannelMapping(new ElectrodePosition("E,10,1,1"), new ChannelId(4, 48)),
			new ChannelMapping(new ElectrodePosition("E,10,1,1"), new ChannelId(4, 50)),
			new ChannelMapping(new ElectrodePosition("F,10,1,1"), new ChannelId(4, 52)),
			new ChannelMapping(new ElectrodePosition("F,10,1,1"), new ChannelId(4, 54)),
			new ChannelMapping(new ElectrodePosition("G,10,1,1"), new ChannelId(4, 56)),
			new ChannelMapping(new ElectrodePosition("G,10,1,1"), new ChannelId(4, 58)),
			new ChannelMapping(new ElectrodePosition("H,10,1,1"), new ChannelId(4, 60)),
			new ChannelMapping(new ElectrodePosition("H,10,1,1"), new ChannelId(4, 62)),

			new ChannelMapping(new ElectrodePosition("A,11,1,1"), new ChannelId(5, 0)),
			new ChannelMapping(new ElectrodePosition("A,11,1,1"), new ChannelId(5, 2)),
			new ChannelMapping(new ElectrodePosition("B,11,1,1"), new ChannelId(5, 4)),
			new ChannelMapping(new ElectrodePosition("B,11,1,1"), new ChannelId(5, 6)),
			new ChannelMapping(new ElectrodePosition("C,11,1,1"), new ChannelId(5, 8)),
			new ChannelMapping(new ElectrodePosition("C,11,1,1"), new ChannelId(5, 10)),
			new ChannelMapping(new ElectrodePosition("D,11,1,1"), new ChannelId(5, 12)),
			new ChannelMapping(new ElectrodePosition("D,11,1,1"), new ChannelId(5, 14)),
			new ChannelMapping(new ElectrodePosition("E,11,1,1"), new ChannelId(5, 16)),
			new ChannelMapping(new ElectrodePosition("E,11,1,1"), new ChannelId(5, 18)),
			new ChannelMapping(new ElectrodePosition("F,11,1,1"), new ChannelId(5, 20)),
			new ChannelMapping(new ElectrodePosition("F,11,1,1"), new ChannelId(5, 22)),
			new ChannelMapping(new ElectrodePosition("G,11,1,1"), new ChannelId(5, 24)),
			new ChannelMapping(new ElectrodePosition("G,11,1,1"), new ChannelId(5, 26)),
			new ChannelMapping(new ElectrodePosition("H,11,1,1"), new ChannelId(5, 28)),
			new ChannelMapping(new ElectrodePosition("H,11,1,1"), new ChannelId(5, 30)),
			new ChannelMapping(new ElectrodePosition("A,12,1,1"), new ChannelId(5, 32)),
			new ChannelMapping(new ElectrodePosition("A,12,1,1"), new ChannelId(5, 34)),
			new ChannelMapping(new ElectrodePosition("B,12,1,1"), new ChannelId(5, 36)),
			new ChannelMapping(new ElectrodePosition("B,12,1,1"), new ChannelId(5, 38)),
			new ChannelMapping(new ElectrodePosition("C,12,1,1"), new ChannelId(5, 40)),
			new ChannelMapping(new ElectrodePosition("C,12,1,1"), new ChannelId(5, 42)),
			new ChannelMapping(new ElectrodePosition("D,12,1,1"), new ChannelId(5, 44)),
			new ChannelMapping(new ElectrodePosition("D,12,1,1"), new ChannelId(5, 46)),
			new ChannelMapping(new ElectrodePosition("E,12,1,1"), new ChannelId(5, 48)),
			new ChannelMapping(new ElectrodePosition("E,12,1,1"), new ChannelId(5, 50)),
			new ChannelMapping(new ElectrodePosition("F,12,1,1"), new ChannelId(5, 52)),
			new ChannelMapping(new ElectrodePosition("F,12,1,1"), new ChannelId(5, 54)),
			new ChannelMapping(new ElectrodePosition("G,12,1,1"), new ChannelId(5, 56)),
			new ChannelMapping(new ElectrodePosition("G,12,1,1"), new ChannelId(5, 58)),
			new ChannelMapping(new ElectrodePosition("H,12,1,1"), new ChannelId(5, 60)),
			new ChannelMapping(new ElectrodePosition("H,12,1,1"), new ChannelId(5, 62))
		};

		#endregion *** Mappings ***
	}
}
