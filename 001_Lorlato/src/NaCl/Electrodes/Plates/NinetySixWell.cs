/*
 * Describes a plate of 8 rows by 12 columns of wells, each holding eight electrodes, by building
 * two things: the position and size of every well and electrode, and a table that ties each
 * electrode position to a hardware channel. The static constructor runs both builders once and
 * packs their results, together with fixed type, availability, mapping-kind and part-number
 * values, into the PlateData property. BuildPlateDimensions walks the well grid and calls
 * BuildElectrodeGeometrys for each well, so all 96 wells get the same electrode offsets, and a
 * well's centre is kept only in its WellGeometry. BuildNinetySixWell returns a literal list of 768
 * channel entries in 12 groups of 64, which equals 96 wells times 8 electrodes. The builders are
 * public, and each call returns newly created collections that are separate from the ones held by
 * PlateData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Channels;
using Double = System.Double;
using Math = System.Math;

namespace Lorlato.NaCl.Electrodes.Plates
{
    /// <summary>
    /// Static holder for one plate layout with no instances. Its only stored value is the PlateData
    /// property. The constants below are compile-time values, so reading them does not run the
    /// static constructor, whereas reading PlateData or calling a Build method does.
    /// </summary>
    internal static class NinetySixWell
    {
        /// <summary>
        /// Number of well columns. BuildPlateDimensions uses it both to size the wellX centres (12
        /// values, from -5.5 to +5.5 steps of the 9e-3 spacing) and as the bound of the inner loop,
        /// so the two stay in step if it changes. It is also passed to PlateDimensions. The channel
        /// table in BuildNinetySixWell is written out literally for 12 columns and does not read
        /// this constant.
        /// </summary>
        public const int WellCols = 12;
        /// <summary>
        /// Number of well rows, used the same way as WellCols: it sizes wellY, bounds the outer
        /// loop and is passed to PlateDimensions. The channel table names wells with the eight
        /// letters A to H, and its strings are literal rather than derived from this value.
        /// </summary>
        public const int WellRows = 8;
        /// <summary>
        /// Electrode slots per well along the row index. Together with ElecCols it sets the 3 by 3
        /// loops in BuildElectrodeGeometrys and the second dimension of the eX and eY arrays.
        /// Because those arrays are created with explicit constant sizes and literal initializers,
        /// changing this value without rewriting the literals makes their shape disagree with the
        /// declared size, and the compiler rejects that.
        /// </summary>
        public const int ElecRows = 3;
        /// <summary>
        /// Electrode slots along the column index. It is the first dimension of eX and eY, so each
        /// brace row in those literals belongs to one elecCol value, and its entries run over
        /// elecRow.
        /// </summary>
        public const int ElecCols = 3;
        /// <summary>
        /// Electrodes actually present per well. The 3 by 3 grid has nine slots, but one slot in
        /// the geometry tables holds NaN and is skipped, leaving 8. This number is passed to
        /// PlateDimensions as a constant rather than counted from the tables, so it has to be kept
        /// equal to the number of non-NaN slots by hand. 96 wells times 8 gives the 768 entries
        /// listed in BuildNinetySixWell.
        /// </summary>
        public const int ElecsPerWell = 8;

        // Maestro Pro - Channel Mappings!
        private const string mcPartNumber = "M768-KAP-96";

        /// <summary>
        /// Runs once, before PlateData is first read or a Build method is first called, and builds
        /// the whole layout eagerly at that point. Any exception thrown by the constructors or
        /// Dictionary.Add calls reached from here surfaces as a TypeInitializationException. After
        /// that the type stays unusable for the rest of the process, so a bad table entry shows up
        /// at the first use of this class rather than at the line where the entry is written.
        /// </summary>
        static NinetySixWell()
        {
            // C# evaluates arguments left to right, so BuildNinetySixWell runs before
            // BuildPlateDimensions. Neither builder depends on the other, so this order does not
            // change the result. The other arguments are fixed: the plate type, the availability
            // value, MappingType.Physical, the part-number constant, PlateMod.Classic and a final
            // null. What that null parameter does is decided inside the PlateData constructor.
            PlateData = new PlateData(PlateType.NinetySixWell, BuildNinetySixWell(), BuildPlateDimensions(),
                PlateAvailability.MaestroPro, MappingType.Physical, mcPartNumber, Files.Electrodes.PlateMod.Classic, null);
        }

        /// <summary>
        /// Creates the geometry of all 96 wells. Each well gets a centre x and y from an evenly
        /// spaced grid centred on the origin, two fixed size values shared by every well, and its
        /// own electrode dictionary. The method returns a new PlateDimensions holding the grid
        /// counts and a read-only view over the well dictionary. Each call builds everything
        /// afresh, including 96 separate electrode dictionaries.
        /// </summary>
        public static PlateDimensions BuildPlateDimensions()
        {
            // Keyed by well coordinate. It is filled only by the loops below and then handed out
            // only through a ReadOnlyDictionary wrapper, so the returned PlateDimensions gives no
            // way to add or remove wells.
            var wells = new Dictionary<WellCoordinates, WellGeometry>();
            // Y centre for each well row, indexed by row minus 1. The expression (3.5 - a) times
            // 9e-3 steps down by 9e-3 per row. It is symmetric about zero because 3.5 is the
            // midpoint of indices 0 to 7: row 1 (a = 0) gets +0.0315, row 4 gets +0.0045, row 5
            // gets -0.0045 and row 8 gets -0.0315. Higher row numbers therefore have smaller y.
            var wellY = Enumerable.Range(0, WellRows).Select(a => (a*-1d + 3.5)*9e-3).ToArray();
            // X centre for each well column, indexed by column minus 1. (a - 5.5) times 9e-3 is
            // symmetric about zero because 5.5 is the midpoint of 0 to 11: column 1 gets -0.0495,
            // columns 6 and 7 get -0.0045 and +0.0045, and column 12 gets +0.0495. X grows with
            // the column number while y shrinks with the row number, so row 1 lies at the largest
            // y and column 1 at the smallest x.
            var wellX = Enumerable.Range(0, WellCols).Select(a => (a - 5.5)*9e-3).ToArray();

            // The counters run 1 to 8 and 1 to 12 as bytes, the same one-based values that go into
            // WellCoordinates. The centre arrays above are zero-based, hence the minus 1 when
            // indexing them. At most 12 steps cannot overflow a byte.
            for (byte wellRow = 1; wellRow <= WellRows; wellRow++)
            {
                // Columns form the inner loop, so wells are added row by row: 1,1 then 1,2 up to
                // 1,12, then 2,1 and onward, 96 additions in total.
                for (byte wellCol = 1; wellCol <= WellCols; wellCol++)
                {
                    // This one coordinate value is used as the dictionary key, given to
                    // WellGeometry and passed to BuildElectrodeGeometrys. The well's key and the
                    // well recorded in each of its electrode positions therefore come from the
                    // same row and column.
                    var wellCoord = new WellCoordinates(wellRow, wellCol);
                    // Dictionary.Add throws on a repeated key, but the loops produce each row and
                    // column pair only once. For well row 2, column 3: x = wellX[2] = (2 - 5.5)
                    // times 9e-3 = -0.0315, and y = wellY[1] = (3.5 - 1) times 9e-3 = 0.0225. The
                    // two literal size values, 3.2e-3 and 4.035e-3, are the same for every well.
                    // The electrode dictionary is built here, once per well.
                    wells.Add(wellCoord,
                        new WellGeometry(wellCoord, wellX[wellCol - 1], wellY[wellRow - 1],
                            3.2e-3, 4.035e-3,
                            BuildElectrodeGeometrys(wellCoord)));
                }
            }
            // Grid counts are passed as WellCols, WellRows, ElecRows, ElecCols, ElecsPerWell, so
            // the electrode pair is given rows first while the well pair is given columns first.
            // ElecRows and ElecCols are both 3, so their order has no effect on the current
            // values. Any change to one of them must be checked against the PlateDimensions
            // parameter order. The well dictionary is wrapped as a read-only view, not copied.
            return new PlateDimensions(
                WellCols,
                WellRows,
                ElecRows,
                ElecCols,
                ElecsPerWell,
                new ReadOnlyDictionary<WellCoordinates, WellGeometry>(wells));
        }

        /// <summary>
        /// Returns the eight electrodes of one well as a read-only dictionary keyed by electrode
        /// coordinate. Positions come from two fixed 3 by 3 tables and are the same for every well.
        /// aWell goes only into each ElectrodePosition, so electrode x and y are offsets that do
        /// not include the well centre from BuildPlateDimensions. The slot whose table entries are
        /// NaN is left out, which is how nine grid slots become eight electrodes.
        /// </summary>
        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(WellCoordinates aWell)
        {
            // A local dictionary that only this method fills. It is wrapped at the end, so the
            // returned view is its only outside reference.
            var electrodes = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();
            // X offsets, declared as [ElecCols, ElecRows] and read below as eX[elecCol - 1,
            // elecRow - 1]. Each brace row is therefore one elecCol value, and its three entries
            // run over elecRow 1 to 3. For elecCol 1 and 3 the x values are -0.35e-3, 0 and
            // +0.35e-3. For elecCol 2 they are -0.175e-3 and +0.175e-3, with NaN in the elecRow 3
            // position marking the slot with no electrode. The middle line is shifted by half the
            // 0.35e-3 spacing, which staggers it against the outer lines.
            Double[,] eX = new Double[ElecCols,ElecRows]
                          {
                              { -0.35E-3, 0.0000E+0, 0.35E-3 },
                              { -0.175E-3, 0.175E-3, Double.NaN },
                              { -0.35E-3, 0.0000E+0, 0.35E-3 }
                          };
            // Y offsets, laid out the same way as eX: each brace row is one elecCol and holds a
            // single y for that whole line of electrodes. The values are -0.3031e-3 for elecCol 1,
            // 0 for elecCol 2 and +0.3031e-3 for elecCol 3. 0.3031e-3 is about 0.35e-3 times the
            // square root of 3 over 2. So the distance from (-0.35e-3, -0.3031e-3) to (-0.175e-3,
            // 0) is the square root of 0.175e-3 squared plus 0.3031e-3 squared, about 0.35e-3, the
            // same as the spacing along a line. The NaN sits in the same slot as in eX.
            Double[,] eY = new Double[ElecCols,ElecRows]
                          {
                              { -.3031E-3, -.3031E-3, -.3031E-3 },
                              { 0.0000E+0, 0.0000E+0, Double.NaN },
                              { .3031E-3, .3031E-3, .3031E-3 }
                          };
            // One radius for every electrode, unlike the offsets, which vary by slot. Twice 25e-6
            // is 50e-6, well under the 0.35e-3 distance between neighbouring centres, so the
            // electrode circles do not touch.
            const double electrodeRadius = 25E-6;

            // Loops over electrode rows 1 to 3 with byte counters, as in BuildPlateDimensions.
            // Together with the inner loop it visits all nine slots, including the one that is
            // then skipped.
            for (byte elecRow = 1; elecRow <= ElecRows; elecRow++)
            {
                // Columns form the inner loop, so slots are visited as row 1 col 1, row 1 col 2,
                // row 1 col 3, row 2 col 1 and so on. Row 3 col 2 is the one slot that is not
                // added.
                for (byte elecCol = 1; elecCol <= ElecCols; elecCol++)
                {
                    // The coordinate is created before the NaN test, so one is also made for the
                    // skipped slot, but it is never stored.
                    var elecCoord = new ElectrodeCoordinates(elecRow, elecCol);
                    // The index order is column first, then row, to match how the arrays are
                    // declared. For example, elecRow 1 and elecCol 2 reads eX[1, 0] = -0.175e-3,
                    // while elecRow 3 and elecCol 2 reads eX[1, 2] = NaN, the empty slot. Swapping
                    // the indices would place electrodes at transposed positions and drop a
                    // different slot.
                    Double x = eX[elecCol - 1, elecRow - 1];
                    // Uses the same index order for y. elecRow 1 and elecCol 2 reads eY[1, 0] = 0,
                    // so that electrode sits at (-0.175e-3, 0) relative to its well. elecRow 1 and
                    // elecCol 1 reads eY[0, 0] = -0.3031e-3, so it sits at (-0.35e-3, -0.3031e-3).
                    Double y = eY[elecCol - 1, elecRow - 1];
                    // NaN marks an empty slot. Double.IsNaN is needed because NaN never compares
                    // equal to anything, itself included, so an equality test against Double.NaN
                    // would never match. Both coordinates are tested, so a slot is skipped if
                    // either table holds NaN there. In the current tables only elecRow 3 and
                    // elecCol 2 is NaN, and it is NaN in both tables.
                    if (!Double.IsNaN(x) && !Double.IsNaN(y))
                    {
                        // Adds one electrode with its well and slot, its offsets and the shared
                        // radius. Add would throw on a repeated key, but each row and column pair
                        // is visited once. After the loops the dictionary holds eight entries, the
                        // count that ElecsPerWell states.
                        electrodes.Add(elecCoord, new ElectrodeGeometry(new ElectrodePosition(aWell, elecCoord), x, y, electrodeRadius));
                    }
                }
            }
            // Wraps the local dictionary without copying it. No other reference to that dictionary
            // leaves this method, so the returned view is the only way to reach these eight
            // entries.
            return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(electrodes);
        }

        /// <summary>
        /// Holds the layout built by the static constructor. It has no setter, so the value
        /// assigned there is the one every reader gets. The first read runs the static constructor,
        /// which builds all the geometry and the 768 channel entries before the value is returned.
        /// </summary>
        public static PlateData PlateData { get; }

        /// <summary>
        /// Returns the fixed table that pairs each electrode position with a channel. Each
        /// ChannelId takes a group number from 0 to 11 and an index from 0 to 63 within that group,
        /// and each of the 12 groups lists indices 0 to 63 once, giving 768 entries. Group 0 covers
        /// wells in rows A to D of columns 1 and 2, and each of groups 1 to 5 moves two columns to
        /// the right. Groups 6 to 11 cover rows E to H over the same column pairs. A new list is
        /// created on every call.
        /// </summary>
        public static List<ChannelMapping> BuildNinetySixWell()
        {
            // Position strings have four comma-separated fields: a well row letter, a well column
            // number and two electrode indices. In group 0, indices 0 to 15 alternate in pairs
            // between wells B1 and D1, then 16 to 31 between A1 and C1, 32 to 47 between B2 and
            // D2, and 48 to 63 between A2 and C2. For example, ChannelId(0, 2) is D1 with indices
            // 3,1. Well B1 uses the pairs 3,1 2,1 1,1 1,2 1,3 2,3 3,3 2,2, which leave out 3,2,
            // the NaN slot of the geometry tables, if the third field is read as electrode row and
            // the fourth as column.
            return new List<ChannelMapping>
                    {
                        // Redop Box 1
                        new ChannelMapping( new ElectrodePosition("B,1,3,1"), new ChannelId( 0, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,2,1"), new ChannelId( 0, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,3,1"), new ChannelId( 0, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,2,1"), new ChannelId( 0, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,1,1"), new ChannelId( 0, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,1,2"), new ChannelId( 0, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,1,1"), new ChannelId( 0, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,1,2"), new ChannelId( 0, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,1,3"), new ChannelId( 0, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,2,3"), new ChannelId( 0, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,1,3"), new ChannelId( 0, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,2,3"), new ChannelId( 0, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,3,3"), new ChannelId( 0, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("B,1,2,2"), new ChannelId( 0, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,3,3"), new ChannelId( 0, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("D,1,2,2"), new ChannelId( 0, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,3,1"), new ChannelId( 0, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,2,1"), new ChannelId( 0, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,3,1"), new ChannelId( 0, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,2,1"), new ChannelId( 0, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,1,1"), new ChannelId( 0, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,1,2"), new ChannelId( 0, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,1,1"), new ChannelId( 0, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,1,2"), new ChannelId( 0, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,1,3"), new ChannelId( 0, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,2,3"), new ChannelId( 0, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,1,3"), new ChannelId( 0, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,2,3"), new ChannelId( 0, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,3,3"), new ChannelId( 0, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("A,1,2,2"), new ChannelId( 0, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,3,3"), new ChannelId( 0, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("C,1,2,2"), new ChannelId( 0, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,3,1"), new ChannelId( 0, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,2,1"), new ChannelId( 0, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,3,1"), new ChannelId( 0, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,2,1"), new ChannelId( 0, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,1,1"), new ChannelId( 0, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,1,2"), new ChannelId( 0, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,1,1"), new ChannelId( 0, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,1,2"), new ChannelId( 0, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,1,3"), new ChannelId( 0, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,2,3"), new ChannelId( 0, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,1,3"), new ChannelId( 0, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,2,3"), new ChannelId( 0, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,3,3"), new ChannelId( 0, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("B,2,2,2"), new ChannelId( 0, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,3,3"), new ChannelId( 0, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("D,2,2,2"), new ChannelId( 0, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,3,1"), new ChannelId( 0, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,2,1"), new ChannelId( 0, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,3,1"), new ChannelId( 0, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,2,1"), new ChannelId( 0, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,1,1"), new ChannelId( 0, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,1,2"), new ChannelId( 0, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,1,1"), new ChannelId( 0, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,1,2"), new ChannelId( 0, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,1,3"), new ChannelId( 0, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,2,3"), new ChannelId( 0, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,1,3"), new ChannelId( 0, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,2,3"), new ChannelId( 0, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,3,3"), new ChannelId( 0, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("A,2,2,2"), new ChannelId( 0, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,3,3"), new ChannelId( 0, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("C,2,2,2"), new ChannelId( 0, (byte)63 ) ),
                        // Redop Box 2
                        new ChannelMapping( new ElectrodePosition("B,3,3,1"), new ChannelId( 1, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,2,1"), new ChannelId( 1, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,3,1"), new ChannelId( 1, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,2,1"), new ChannelId( 1, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,1,1"), new ChannelId( 1, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,1,2"), new ChannelId( 1, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,1,1"), new ChannelId( 1, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,1,2"), new ChannelId( 1, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,1,3"), new ChannelId( 1, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,2,3"), new ChannelId( 1, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,1,3"), new ChannelId( 1, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,2,3"), new ChannelId( 1, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,3,3"), new ChannelId( 1, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("B,3,2,2"), new ChannelId( 1, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,3,3"), new ChannelId( 1, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("D,3,2,2"), new ChannelId( 1, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,3,1"), new ChannelId( 1, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,2,1"), new ChannelId( 1, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,3,1"), new ChannelId( 1, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,2,1"), new ChannelId( 1, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,1,1"), new ChannelId( 1, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,1,2"), new ChannelId( 1, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,1,1"), new ChannelId( 1, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,1,2"), new ChannelId( 1, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,1,3"), new ChannelId( 1, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,2,3"), new ChannelId( 1, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,1,3"), new ChannelId( 1, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,2,3"), new ChannelId( 1, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,3,3"), new ChannelId( 1, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("A,3,2,2"), new ChannelId( 1, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,3,3"), new ChannelId( 1, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("C,3,2,2"), new ChannelId( 1, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,3,1"), new ChannelId( 1, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,2,1"), new ChannelId( 1, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,3,1"), new ChannelId( 1, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,2,1"), new ChannelId( 1, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,1,1"), new ChannelId( 1, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,1,2"), new ChannelId( 1, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,1,1"), new ChannelId( 1, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,1,2"), new ChannelId( 1, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,1,3"), new ChannelId( 1, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,2,3"), new ChannelId( 1, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,1,3"), new ChannelId( 1, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,2,3"), new ChannelId( 1, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,3,3"), new ChannelId( 1, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("B,4,2,2"), new ChannelId( 1, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,3,3"), new ChannelId( 1, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("D,4,2,2"), new ChannelId( 1, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,3,1"), new ChannelId( 1, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,2,1"), new ChannelId( 1, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,3,1"), new ChannelId( 1, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,2,1"), new ChannelId( 1, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,1,1"), new ChannelId( 1, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,1,2"), new ChannelId( 1, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,1,1"), new ChannelId( 1, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,1,2"), new ChannelId( 1, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,1,3"), new ChannelId( 1, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,2,3"), new ChannelId( 1, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,1,3"), new ChannelId( 1, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,2,3"), new ChannelId( 1, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,3,3"), new ChannelId( 1, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("A,4,2,2"), new ChannelId( 1, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,3,3"), new ChannelId( 1, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("C,4,2,2"), new ChannelId( 1, (byte)63 ) ),
                        // Redop Box 3
                        new ChannelMapping( new ElectrodePosition("B,5,3,1"), new ChannelId( 2, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,2,1"), new ChannelId( 2, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,3,1"), new ChannelId( 2, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,2,1"), new ChannelId( 2, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,1,1"), new ChannelId( 2, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,1,2"), new ChannelId( 2, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,1,1"), new ChannelId( 2, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,1,2"), new ChannelId( 2, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,1,3"), new ChannelId( 2, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,2,3"), new ChannelId( 2, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,1,3"), new ChannelId( 2, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,2,3"), new ChannelId( 2, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,3,3"), new ChannelId( 2, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("B,5,2,2"), new ChannelId( 2, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,3,3"), new ChannelId( 2, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("D,5,2,2"), new ChannelId( 2, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,3,1"), new ChannelId( 2, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,2,1"), new ChannelId( 2, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,3,1"), new ChannelId( 2, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,2,1"), new ChannelId( 2, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,1,1"), new ChannelId( 2, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,1,2"), new ChannelId( 2, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,1,1"), new ChannelId( 2, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,1,2"), new ChannelId( 2, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,1,3"), new ChannelId( 2, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,2,3"), new ChannelId( 2, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,1,3"), new ChannelId( 2, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,2,3"), new ChannelId( 2, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,3,3"), new ChannelId( 2, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("A,5,2,2"), new ChannelId( 2, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,3,3"), new ChannelId( 2, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("C,5,2,2"), new ChannelId( 2, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,3,1"), new ChannelId( 2, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,2,1"), new ChannelId( 2, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,3,1"), new ChannelId( 2, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,2,1"), new ChannelId( 2, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,1,1"), new ChannelId( 2, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,1,2"), new ChannelId( 2, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,1,1"), new ChannelId( 2, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,1,2"), new ChannelId( 2, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,1,3"), new ChannelId( 2, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,2,3"), new ChannelId( 2, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,1,3"), new ChannelId( 2, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,2,3"), new ChannelId( 2, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,3,3"), new ChannelId( 2, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("B,6,2,2"), new ChannelId( 2, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,3,3"), new ChannelId( 2, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("D,6,2,2"), new ChannelId( 2, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,3,1"), new ChannelId( 2, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,2,1"), new ChannelId( 2, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,3,1"), new ChannelId( 2, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,2,1"), new ChannelId( 2, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,1,1"), new ChannelId( 2, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,1,2"), new ChannelId( 2, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,1,1"), new ChannelId( 2, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,1,2"), new ChannelId( 2, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,1,3"), new ChannelId( 2, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,2,3"), new ChannelId( 2, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,1,3"), new ChannelId( 2, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,2,3"), new ChannelId( 2, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,3,3"), new ChannelId( 2, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("A,6,2,2"), new ChannelId( 2, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,3,3"), new ChannelId( 2, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("C,6,2,2"), new ChannelId( 2, (byte)63 ) ),
                        // Redop Box 4
                        new ChannelMapping( new ElectrodePosition("A,7,1,3"), new ChannelId( 3, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,1,2"), new ChannelId( 3, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,1,3"), new ChannelId( 3, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,1,2"), new ChannelId( 3, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,3,3"), new ChannelId( 3, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,2,3"), new ChannelId( 3, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,3,3"), new ChannelId( 3, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,2,3"), new ChannelId( 3, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,3,1"), new ChannelId( 3, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,2,2"), new ChannelId( 3, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,3,1"), new ChannelId( 3, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,2,2"), new ChannelId( 3, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,1,1"), new ChannelId( 3, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("A,7,2,1"), new ChannelId( 3, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,1,1"), new ChannelId( 3, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("C,7,2,1"), new ChannelId( 3, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,1,3"), new ChannelId( 3, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,1,2"), new ChannelId( 3, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,1,3"), new ChannelId( 3, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,1,2"), new ChannelId( 3, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,3,3"), new ChannelId( 3, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,2,3"), new ChannelId( 3, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,3,3"), new ChannelId( 3, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,2,3"), new ChannelId( 3, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,3,1"), new ChannelId( 3, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,2,2"), new ChannelId( 3, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,3,1"), new ChannelId( 3, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,2,2"), new ChannelId( 3, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,1,1"), new ChannelId( 3, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("B,7,2,1"), new ChannelId( 3, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,1,1"), new ChannelId( 3, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("D,7,2,1"), new ChannelId( 3, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,1,3"), new ChannelId( 3, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,1,2"), new ChannelId( 3, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,1,3"), new ChannelId( 3, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,1,2"), new ChannelId( 3, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,3,3"), new ChannelId( 3, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,2,3"), new ChannelId( 3, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,3,3"), new ChannelId( 3, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,2,3"), new ChannelId( 3, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,3,1"), new ChannelId( 3, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,2,2"), new ChannelId( 3, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,3,1"), new ChannelId( 3, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,2,2"), new ChannelId( 3, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,1,1"), new ChannelId( 3, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("A,8,2,1"), new ChannelId( 3, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,1,1"), new ChannelId( 3, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("C,8,2,1"), new ChannelId( 3, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,1,3"), new ChannelId( 3, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,1,2"), new ChannelId( 3, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,1,3"), new ChannelId( 3, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,1,2"), new ChannelId( 3, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,3,3"), new ChannelId( 3, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,2,3"), new ChannelId( 3, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,3,3"), new ChannelId( 3, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,2,3"), new ChannelId( 3, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,3,1"), new ChannelId( 3, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,2,2"), new ChannelId( 3, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,3,1"), new ChannelId( 3, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,2,2"), new ChannelId( 3, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,1,1"), new ChannelId( 3, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("B,8,2,1"), new ChannelId( 3, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,1,1"), new ChannelId( 3, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("D,8,2,1"), new ChannelId( 3, (byte)63 ) ),
                        // Redop Box 5
                        new ChannelMapping( new ElectrodePosition("A,9,1,3"), new ChannelId( 4, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,1,2"), new ChannelId( 4, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,1,3"), new ChannelId( 4, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,1,2"), new ChannelId( 4, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,3,3"), new ChannelId( 4, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,2,3"), new ChannelId( 4, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,3,3"), new ChannelId( 4, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,2,3"), new ChannelId( 4, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,3,1"), new ChannelId( 4, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,2,2"), new ChannelId( 4, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,3,1"), new ChannelId( 4, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,2,2"), new ChannelId( 4, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,1,1"), new ChannelId( 4, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("A,9,2,1"), new ChannelId( 4, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,1,1"), new ChannelId( 4, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("C,9,2,1"), new ChannelId( 4, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,1,3"), new ChannelId( 4, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,1,2"), new ChannelId( 4, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,1,3"), new ChannelId( 4, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,1,2"), new ChannelId( 4, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,3,3"), new ChannelId( 4, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,2,3"), new ChannelId( 4, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,3,3"), new ChannelId( 4, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,2,3"), new ChannelId( 4, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,3,1"), new ChannelId( 4, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,2,2"), new ChannelId( 4, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,3,1"), new ChannelId( 4, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,2,2"), new ChannelId( 4, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,1,1"), new ChannelId( 4, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("B,9,2,1"), new ChannelId( 4, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,1,1"), new ChannelId( 4, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("D,9,2,1"), new ChannelId( 4, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,1,3"), new ChannelId( 4, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,1,2"), new ChannelId( 4, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,1,3"), new ChannelId( 4, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,1,2"), new ChannelId( 4, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,3,3"), new ChannelId( 4, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,2,3"), new ChannelId( 4, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,3,3"), new ChannelId( 4, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,2,3"), new ChannelId( 4, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,3,1"), new ChannelId( 4, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,2,2"), new ChannelId( 4, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,3,1"), new ChannelId( 4, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,2,2"), new ChannelId( 4, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,1,1"), new ChannelId( 4, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("A,10,2,1"), new ChannelId( 4, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,1,1"), new ChannelId( 4, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("C,10,2,1"), new ChannelId( 4, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,1,3"), new ChannelId( 4, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,1,2"), new ChannelId( 4, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,1,3"), new ChannelId( 4, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,1,2"), new ChannelId( 4, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,3,3"), new ChannelId( 4, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,2,3"), new ChannelId( 4, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,3,3"), new ChannelId( 4, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,2,3"), new ChannelId( 4, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,3,1"), new ChannelId( 4, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,2,2"), new ChannelId( 4, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,3,1"), new ChannelId( 4, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,2,2"), new ChannelId( 4, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,1,1"), new ChannelId( 4, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("B,10,2,1"), new ChannelId( 4, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,1,1"), new ChannelId( 4, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("D,10,2,1"), new ChannelId( 4, (byte)63 ) ),
                        // Redop Box 6
                        new ChannelMapping( new ElectrodePosition("A,11,1,3"), new ChannelId( 5, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,1,2"), new ChannelId( 5, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,1,3"), new ChannelId( 5, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,1,2"), new ChannelId( 5, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,3,3"), new ChannelId( 5, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,2,3"), new ChannelId( 5, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,3,3"), new ChannelId( 5, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,2,3"), new ChannelId( 5, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,3,1"), new ChannelId( 5, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,2,2"), new ChannelId( 5, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,3,1"), new ChannelId( 5, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,2,2"), new ChannelId( 5, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,1,1"), new ChannelId( 5, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("A,11,2,1"), new ChannelId( 5, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,1,1"), new ChannelId( 5, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("C,11,2,1"), new ChannelId( 5, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,1,3"), new ChannelId( 5, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,1,2"), new ChannelId( 5, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,1,3"), new ChannelId( 5, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,1,2"), new ChannelId( 5, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,3,3"), new ChannelId( 5, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,2,3"), new ChannelId( 5, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,3,3"), new ChannelId( 5, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,2,3"), new ChannelId( 5, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,3,1"), new ChannelId( 5, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,2,2"), new ChannelId( 5, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,3,1"), new ChannelId( 5, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,2,2"), new ChannelId( 5, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,1,1"), new ChannelId( 5, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("B,11,2,1"), new ChannelId( 5, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,1,1"), new ChannelId( 5, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("D,11,2,1"), new ChannelId( 5, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,1,3"), new ChannelId( 5, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,1,2"), new ChannelId( 5, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,1,3"), new ChannelId( 5, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,1,2"), new ChannelId( 5, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,3,3"), new ChannelId( 5, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,2,3"), new ChannelId( 5, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,3,3"), new ChannelId( 5, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,2,3"), new ChannelId( 5, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,3,1"), new ChannelId( 5, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,2,2"), new ChannelId( 5, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,3,1"), new ChannelId( 5, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,2,2"), new ChannelId( 5, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,1,1"), new ChannelId( 5, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("A,12,2,1"), new ChannelId( 5, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,1,1"), new ChannelId( 5, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("C,12,2,1"), new ChannelId( 5, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,1,3"), new ChannelId( 5, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,1,2"), new ChannelId( 5, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,1,3"), new ChannelId( 5, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,1,2"), new ChannelId( 5, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,3,3"), new ChannelId( 5, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,2,3"), new ChannelId( 5, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,3,3"), new ChannelId( 5, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,2,3"), new ChannelId( 5, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,3,1"), new ChannelId( 5, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,2,2"), new ChannelId( 5, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,3,1"), new ChannelId( 5, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,2,2"), new ChannelId( 5, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,1,1"), new ChannelId( 5, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("B,12,2,1"), new ChannelId( 5, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,1,1"), new ChannelId( 5, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("D,12,2,1"), new ChannelId( 5, (byte)63 ) ),
                        // Redop Box 7
                        new ChannelMapping( new ElectrodePosition("H,2,3,1"), new ChannelId( 6, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,2,2"), new ChannelId( 6, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,3,1"), new ChannelId( 6, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,2,2"), new ChannelId( 6, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,1,1"), new ChannelId( 6, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,2,1"), new ChannelId( 6, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,1,1"), new ChannelId( 6, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,2,1"), new ChannelId( 6, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,1,3"), new ChannelId( 6, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,1,2"), new ChannelId( 6, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,1,3"), new ChannelId( 6, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,1,2"), new ChannelId( 6, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,3,3"), new ChannelId( 6, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("H,2,2,3"), new ChannelId( 6, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,3,3"), new ChannelId( 6, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("F,2,2,3"), new ChannelId( 6, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,3,1"), new ChannelId( 6, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,2,2"), new ChannelId( 6, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,3,1"), new ChannelId( 6, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,2,2"), new ChannelId( 6, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,1,1"), new ChannelId( 6, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,2,1"), new ChannelId( 6, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,1,1"), new ChannelId( 6, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,2,1"), new ChannelId( 6, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,1,3"), new ChannelId( 6, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,1,2"), new ChannelId( 6, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,1,3"), new ChannelId( 6, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,1,2"), new ChannelId( 6, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,3,3"), new ChannelId( 6, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("G,2,2,3"), new ChannelId( 6, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,3,3"), new ChannelId( 6, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("E,2,2,3"), new ChannelId( 6, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,3,1"), new ChannelId( 6, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,2,2"), new ChannelId( 6, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,3,1"), new ChannelId( 6, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,2,2"), new ChannelId( 6, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,1,1"), new ChannelId( 6, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,2,1"), new ChannelId( 6, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,1,1"), new ChannelId( 6, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,2,1"), new ChannelId( 6, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,1,3"), new ChannelId( 6, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,1,2"), new ChannelId( 6, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,1,3"), new ChannelId( 6, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,1,2"), new ChannelId( 6, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,3,3"), new ChannelId( 6, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("H,1,2,3"), new ChannelId( 6, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,3,3"), new ChannelId( 6, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("F,1,2,3"), new ChannelId( 6, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,3,1"), new ChannelId( 6, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,2,2"), new ChannelId( 6, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,3,1"), new ChannelId( 6, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,2,2"), new ChannelId( 6, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,1,1"), new ChannelId( 6, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,2,1"), new ChannelId( 6, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,1,1"), new ChannelId( 6, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,2,1"), new ChannelId( 6, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,1,3"), new ChannelId( 6, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,1,2"), new ChannelId( 6, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,1,3"), new ChannelId( 6, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,1,2"), new ChannelId( 6, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,3,3"), new ChannelId( 6, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("G,1,2,3"), new ChannelId( 6, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,3,3"), new ChannelId( 6, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("E,1,2,3"), new ChannelId( 6, (byte)63 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,3,1"), new ChannelId( 7, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,2,2"), new ChannelId( 7, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,3,1"), new ChannelId( 7, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,2,2"), new ChannelId( 7, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,1,1"), new ChannelId( 7, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,2,1"), new ChannelId( 7, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,1,1"), new ChannelId( 7, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,2,1"), new ChannelId( 7, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,1,3"), new ChannelId( 7, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,1,2"), new ChannelId( 7, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,1,3"), new ChannelId( 7, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,1,2"), new ChannelId( 7, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,3,3"), new ChannelId( 7, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("H,4,2,3"), new ChannelId( 7, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,3,3"), new ChannelId( 7, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("F,4,2,3"), new ChannelId( 7, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,3,1"), new ChannelId( 7, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,2,2"), new ChannelId( 7, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,3,1"), new ChannelId( 7, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,2,2"), new ChannelId( 7, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,1,1"), new ChannelId( 7, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,2,1"), new ChannelId( 7, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,1,1"), new ChannelId( 7, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,2,1"), new ChannelId( 7, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,1,3"), new ChannelId( 7, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,1,2"), new ChannelId( 7, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,1,3"), new ChannelId( 7, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,1,2"), new ChannelId( 7, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,3,3"), new ChannelId( 7, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("G,4,2,3"), new ChannelId( 7, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,3,3"), new ChannelId( 7, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("E,4,2,3"), new ChannelId( 7, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,3,1"), new ChannelId( 7, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,2,2"), new ChannelId( 7, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,3,1"), new ChannelId( 7, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,2,2"), new ChannelId( 7, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,1,1"), new ChannelId( 7, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,2,1"), new ChannelId( 7, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,1,1"), new ChannelId( 7, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,2,1"), new ChannelId( 7, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,1,3"), new ChannelId( 7, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,1,2"), new ChannelId( 7, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,1,3"), new ChannelId( 7, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,1,2"), new ChannelId( 7, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,3,3"), new ChannelId( 7, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("H,3,2,3"), new ChannelId( 7, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,3,3"), new ChannelId( 7, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("F,3,2,3"), new ChannelId( 7, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,3,1"), new ChannelId( 7, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,2,2"), new ChannelId( 7, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,3,1"), new ChannelId( 7, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,2,2"), new ChannelId( 7, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,1,1"), new ChannelId( 7, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,2,1"), new ChannelId( 7, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,1,1"), new ChannelId( 7, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,2,1"), new ChannelId( 7, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,1,3"), new ChannelId( 7, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,1,2"), new ChannelId( 7, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,1,3"), new ChannelId( 7, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,1,2"), new ChannelId( 7, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,3,3"), new ChannelId( 7, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("G,3,2,3"), new ChannelId( 7, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,3,3"), new ChannelId( 7, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("E,3,2,3"), new ChannelId( 7, (byte)63 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,2,2"), new ChannelId( 8, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,2,2"), new ChannelId( 8, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,3,1"), new ChannelId( 8, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,3,1"), new ChannelId( 8, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,1,1"), new ChannelId( 8, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,2,1"), new ChannelId( 8, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,1,1"), new ChannelId( 8, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,2,1"), new ChannelId( 8, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,1,3"), new ChannelId( 8, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,1,2"), new ChannelId( 8, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,1,3"), new ChannelId( 8, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,1,2"), new ChannelId( 8, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,3,3"), new ChannelId( 8, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("H,6,2,3"), new ChannelId( 8, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,3,3"), new ChannelId( 8, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("F,6,2,3"), new ChannelId( 8, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,3,1"), new ChannelId( 8, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,2,2"), new ChannelId( 8, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,3,1"), new ChannelId( 8, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,2,2"), new ChannelId( 8, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,1,1"), new ChannelId( 8, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,2,1"), new ChannelId( 8, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,1,1"), new ChannelId( 8, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,2,1"), new ChannelId( 8, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,1,3"), new ChannelId( 8, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,1,2"), new ChannelId( 8, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,1,3"), new ChannelId( 8, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,1,2"), new ChannelId( 8, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,3,3"), new ChannelId( 8, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("G,6,2,3"), new ChannelId( 8, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,3,3"), new ChannelId( 8, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("E,6,2,3"), new ChannelId( 8, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,3,1"), new ChannelId( 8, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,2,2"), new ChannelId( 8, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,3,1"), new ChannelId( 8, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,2,2"), new ChannelId( 8, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,1,1"), new ChannelId( 8, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,2,1"), new ChannelId( 8, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,1,1"), new ChannelId( 8, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,2,1"), new ChannelId( 8, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,1,3"), new ChannelId( 8, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,1,2"), new ChannelId( 8, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,1,3"), new ChannelId( 8, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,1,2"), new ChannelId( 8, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,3,3"), new ChannelId( 8, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("H,5,2,3"), new ChannelId( 8, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,3,3"), new ChannelId( 8, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("F,5,2,3"), new ChannelId( 8, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,3,1"), new ChannelId( 8, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,2,2"), new ChannelId( 8, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,3,1"), new ChannelId( 8, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,2,2"), new ChannelId( 8, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,1,1"), new ChannelId( 8, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,2,1"), new ChannelId( 8, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,1,1"), new ChannelId( 8, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,2,1"), new ChannelId( 8, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,1,3"), new ChannelId( 8, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,1,2"), new ChannelId( 8, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,1,3"), new ChannelId( 8, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,1,2"), new ChannelId( 8, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,3,3"), new ChannelId( 8, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("G,5,2,3"), new ChannelId( 8, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,3,3"), new ChannelId( 8, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("E,5,2,3"), new ChannelId( 8, (byte)63 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,1,3"), new ChannelId( 9, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,2,3"), new ChannelId( 9, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,1,3"), new ChannelId( 9, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,2,3"), new ChannelId( 9, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,3,3"), new ChannelId( 9, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,2,2"), new ChannelId( 9, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,3,3"), new ChannelId( 9, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,2,2"), new ChannelId( 9, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,3,1"), new ChannelId( 9, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,2,1"), new ChannelId( 9, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,3,1"), new ChannelId( 9, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,2,1"), new ChannelId( 9, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,1,1"), new ChannelId( 9, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("G,8,1,2"), new ChannelId( 9, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,1,1"), new ChannelId( 9, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("E,8,1,2"), new ChannelId( 9, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,1,3"), new ChannelId( 9, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,2,3"), new ChannelId( 9, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,1,3"), new ChannelId( 9, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,2,3"), new ChannelId( 9, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,3,3"), new ChannelId( 9, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,2,2"), new ChannelId( 9, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,3,3"), new ChannelId( 9, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,2,2"), new ChannelId( 9, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,3,1"), new ChannelId( 9, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,2,1"), new ChannelId( 9, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,3,1"), new ChannelId( 9, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,2,1"), new ChannelId( 9, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,1,1"), new ChannelId( 9, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("H,8,1,2"), new ChannelId( 9, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,1,1"), new ChannelId( 9, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("F,8,1,2"), new ChannelId( 9, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,1,3"), new ChannelId( 9, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,2,3"), new ChannelId( 9, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,1,3"), new ChannelId( 9, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,2,3"), new ChannelId( 9, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,3,3"), new ChannelId( 9, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,2,2"), new ChannelId( 9, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,3,3"), new ChannelId( 9, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,2,2"), new ChannelId( 9, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,3,1"), new ChannelId( 9, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,2,1"), new ChannelId( 9, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,3,1"), new ChannelId( 9, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,2,1"), new ChannelId( 9, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,1,1"), new ChannelId( 9, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("G,7,1,2"), new ChannelId( 9, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,1,1"), new ChannelId( 9, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("E,7,1,2"), new ChannelId( 9, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,1,3"), new ChannelId( 9, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,2,3"), new ChannelId( 9, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,1,3"), new ChannelId( 9, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,2,3"), new ChannelId( 9, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,3,3"), new ChannelId( 9, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,2,2"), new ChannelId( 9, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,3,3"), new ChannelId( 9, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,2,2"), new ChannelId( 9, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,3,1"), new ChannelId( 9, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,2,1"), new ChannelId( 9, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,3,1"), new ChannelId( 9, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,2,1"), new ChannelId( 9, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,1,1"), new ChannelId( 9, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("H,7,1,2"), new ChannelId( 9, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,1,1"), new ChannelId( 9, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("F,7,1,2"), new ChannelId( 9, (byte)63 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,1,3"), new ChannelId( 10, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,2,3"), new ChannelId( 10, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,1,3"), new ChannelId( 10, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,2,3"), new ChannelId( 10, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,3,3"), new ChannelId( 10, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,2,2"), new ChannelId( 10, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,3,3"), new ChannelId( 10, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,2,2"), new ChannelId( 10, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,3,1"), new ChannelId( 10, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,2,1"), new ChannelId( 10, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,3,1"), new ChannelId( 10, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,2,1"), new ChannelId( 10, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,1,1"), new ChannelId( 10, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("G,10,1,2"), new ChannelId( 10, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,1,1"), new ChannelId( 10, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("E,10,1,2"), new ChannelId( 10, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,1,3"), new ChannelId( 10, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,2,3"), new ChannelId( 10, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,1,3"), new ChannelId( 10, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,2,3"), new ChannelId( 10, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,3,3"), new ChannelId( 10, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,2,2"), new ChannelId( 10, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,3,3"), new ChannelId( 10, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,2,2"), new ChannelId( 10, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,3,1"), new ChannelId( 10, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,2,1"), new ChannelId( 10, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,3,1"), new ChannelId( 10, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,2,1"), new ChannelId( 10, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,1,1"), new ChannelId( 10, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("H,10,1,2"), new ChannelId( 10, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,1,1"), new ChannelId( 10, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("F,10,1,2"), new ChannelId( 10, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,1,3"), new ChannelId( 10, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,2,3"), new ChannelId( 10, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,1,3"), new ChannelId( 10, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,2,3"), new ChannelId( 10, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,3,3"), new ChannelId( 10, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,2,2"), new ChannelId( 10, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,3,3"), new ChannelId( 10, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,2,2"), new ChannelId( 10, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,3,1"), new ChannelId( 10, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,2,1"), new ChannelId( 10, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,3,1"), new ChannelId( 10, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,2,1"), new ChannelId( 10, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,1,1"), new ChannelId( 10, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("G,9,1,2"), new ChannelId( 10, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,1,1"), new ChannelId( 10, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("E,9,1,2"), new ChannelId( 10, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,1,3"), new ChannelId( 10, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,2,3"), new ChannelId( 10, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,1,3"), new ChannelId( 10, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,2,3"), new ChannelId( 10, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,3,3"), new ChannelId( 10, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,2,2"), new ChannelId( 10, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,3,3"), new ChannelId( 10, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,2,2"), new ChannelId( 10, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,3,1"), new ChannelId( 10, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,2,1"), new ChannelId( 10, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,3,1"), new ChannelId( 10, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,2,1"), new ChannelId( 10, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,1,1"), new ChannelId( 10, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("H,9,1,2"), new ChannelId( 10, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,1,1"), new ChannelId( 10, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("F,9,1,2"), new ChannelId( 10, (byte)63 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,1,3"), new ChannelId( 11, (byte)0 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,2,3"), new ChannelId( 11, (byte)1 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,1,3"), new ChannelId( 11, (byte)2 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,2,3"), new ChannelId( 11, (byte)3 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,3,3"), new ChannelId( 11, (byte)4 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,2,2"), new ChannelId( 11, (byte)5 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,3,3"), new ChannelId( 11, (byte)6 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,2,2"), new ChannelId( 11, (byte)7 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,3,1"), new ChannelId( 11, (byte)8 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,2,1"), new ChannelId( 11, (byte)9 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,3,1"), new ChannelId( 11, (byte)10 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,2,1"), new ChannelId( 11, (byte)11 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,1,1"), new ChannelId( 11, (byte)12 ) ),
                        new ChannelMapping( new ElectrodePosition("G,12,1,2"), new ChannelId( 11, (byte)13 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,1,1"), new ChannelId( 11, (byte)14 ) ),
                        new ChannelMapping( new ElectrodePosition("E,12,1,2"), new ChannelId( 11, (byte)15 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,1,3"), new ChannelId( 11, (byte)16 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,2,3"), new ChannelId( 11, (byte)17 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,1,3"), new ChannelId( 11, (byte)18 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,2,3"), new ChannelId( 11, (byte)19 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,3,3"), new ChannelId( 11, (byte)20 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,2,2"), new ChannelId( 11, (byte)21 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,3,3"), new ChannelId( 11, (byte)22 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,2,2"), new ChannelId( 11, (byte)23 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,3,1"), new ChannelId( 11, (byte)24 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,2,1"), new ChannelId( 11, (byte)25 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,3,1"), new ChannelId( 11, (byte)26 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,2,1"), new ChannelId( 11, (byte)27 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,1,1"), new ChannelId( 11, (byte)28 ) ),
                        new ChannelMapping( new ElectrodePosition("H,12,1,2"), new ChannelId( 11, (byte)29 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,1,1"), new ChannelId( 11, (byte)30 ) ),
                        new ChannelMapping( new ElectrodePosition("F,12,1,2"), new ChannelId( 11, (byte)31 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,1,3"), new ChannelId( 11, (byte)32 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,2,3"), new ChannelId( 11, (byte)33 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,1,3"), new ChannelId( 11, (byte)34 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,2,3"), new ChannelId( 11, (byte)35 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,3,3"), new ChannelId( 11, (byte)36 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,2,2"), new ChannelId( 11, (byte)37 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,3,3"), new ChannelId( 11, (byte)38 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,2,2"), new ChannelId( 11, (byte)39 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,3,1"), new ChannelId( 11, (byte)40 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,2,1"), new ChannelId( 11, (byte)41 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,3,1"), new ChannelId( 11, (byte)42 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,2,1"), new ChannelId( 11, (byte)43 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,1,1"), new ChannelId( 11, (byte)44 ) ),
                        new ChannelMapping( new ElectrodePosition("G,11,1,2"), new ChannelId( 11, (byte)45 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,1,1"), new ChannelId( 11, (byte)46 ) ),
                        new ChannelMapping( new ElectrodePosition("E,11,1,2"), new ChannelId( 11, (byte)47 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,1,3"), new ChannelId( 11, (byte)48 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,2,3"), new ChannelId( 11, (byte)49 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,1,3"), new ChannelId( 11, (byte)50 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,2,3"), new ChannelId( 11, (byte)51 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,3,3"), new ChannelId( 11, (byte)52 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,2,2"), new ChannelId( 11, (byte)53 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,3,3"), new ChannelId( 11, (byte)54 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,2,2"), new ChannelId( 11, (byte)55 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,3,1"), new ChannelId( 11, (byte)56 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,2,1"), new ChannelId( 11, (byte)57 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,3,1"), new ChannelId( 11, (byte)58 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,2,1"), new ChannelId( 11, (byte)59 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,1,1"), new ChannelId( 11, (byte)60 ) ),
                        new ChannelMapping( new ElectrodePosition("H,11,1,2"), new ChannelId( 11, (byte)61 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,1,1"), new ChannelId( 11, (byte)62 ) ),
                        new ChannelMapping( new ElectrodePosition("F,11,1,2"), new ChannelId( 11, (byte)63 ) )
                    };
        }
    }
}
