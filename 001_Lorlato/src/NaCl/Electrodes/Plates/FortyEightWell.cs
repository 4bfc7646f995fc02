/*
 * Describes the fixed layout of a forty-eight-well plate and bundles it into one PlateData object:
 * a six-by-eight grid of wells, each holding a four-by-four grid of electrodes, plus a
 * hand-written table that pairs every electrode position with a channel identifier. The static
 * constructor drives everything, first taking the channel table from BuildFortyEightWell and then
 * the geometry from BuildPlateDimensions, which calls BuildElectrodeGeometrys once per well. The
 * four size constants are shared by both geometry methods and by the PlateDimensions argument
 * list, so changing one affects loop bounds, array indexing and the reported plate size together.
 * After construction the finished object is only read through the PlateData property.
 */
using System;
using Lorlato.Files.Electrodes;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Lorlato.NaCl.Channels;

namespace Lorlato.NaCl.Electrodes.Plates
{
    /// <summary>
    /// A static class, so it is never instantiated and every member is reached through the type
    /// name. Its only runtime state is the PlateData property, which is filled once by the static
    /// constructor and never reassigned. The public build methods keep no state between calls: each
    /// call allocates fresh dictionaries, lists and geometry objects. Calling them from outside
    /// therefore produces a second, independent copy of the plate description rather than handing
    /// back the parts held inside PlateData.
    /// </summary>
    static class FortyEightWell
    {
        /// <summary>
        /// An explicit static constructor runs once, just before the first access to a static
        /// member of the class, whether that is the PlateData property or one of the build methods.
        /// Reading WellCols, WellRows, ElecRows or ElecCols does not run it, because const values
        /// are copied into the calling code at compile time. If anything inside throws, for example
        /// a malformed position string in the channel table, the runtime rethrows it as a
        /// TypeInitializationException, and every later access to the class fails the same way for
        /// the rest of the process.
        /// </summary>
        static FortyEightWell()
        {
            // C# evaluates arguments from left to right, so the 768-entry channel table is built
            // before the well and electrode geometry. The remaining arguments are fixed values:
            // the plate type, an availability value, a mapping type of Physical, a label string, a
            // PlateMod value and null for the final parameter. The result is stored once in the
            // get-only PlateData property. Because both build methods run inside this constructor,
            // an exception thrown by either one surfaces as a TypeInitializationException on first
            // use of the class.
            PlateData = new PlateData(PlateType.FortyEightWell, BuildFortyEightWell(), BuildPlateDimensions(), PlateAvailability.MaestroPro, MappingType.Physical, "M768-KAP-48", PlateMod.Classic, null);
        }

        /// <summary>
        /// The number of well columns. It sets the length of xPositions, the upper bound of the
        /// inner loop in BuildPlateDimensions and the first size passed to PlateDimensions. With
        /// the current values the plate has 8 × 6 = 48 wells. The centering formula uses integer
        /// division, WellCols / 2, so the columns sit symmetrically about zero only while this
        /// count is even: with 8 the offsets run from −3.5 to +3.5 pitches, but an odd count such
        /// as 7 would give −3 to +3.5.
        /// </summary>
        public const int WellCols = 8;
        /// <summary>
        /// The number of well rows, which combines with WellCols to give the 48 wells. It sets the
        /// length of yPositions and the outer loop bound in BuildPlateDimensions. The integer
        /// division WellRows / 2 keeps the rows centered on zero only for an even count: 6 gives
        /// +2.5 down to −2.5 pitches. Both loop counters are bytes, so this and every other grid
        /// constant must stay below 255. At 255 the test i &lt;= 255 would always hold, the counter
        /// would wrap to zero and Add would throw on a repeated key.
        /// </summary>
        public const int WellRows = 6;

        /// <summary>
        /// The number of electrode rows in each well. It bounds the outer loop in
        /// BuildElectrodeGeometrys, where i - 1 indexes the offsets array. That array holds exactly
        /// four values, so any value above 4 would throw IndexOutOfRangeException while the static
        /// constructor runs. A smaller value would quietly use only the first entries of the array,
        /// and the electrode grid would then no longer be centered on zero.
        /// </summary>
        public const int ElecRows = 4;
        /// <summary>
        /// The number of electrode columns in each well; it bounds the inner loop in
        /// BuildElectrodeGeometrys and indexes the same four-entry offsets array through j - 1, so
        /// the same upper limit of 4 applies. Rows and columns are both 4, so each well has 16
        /// electrodes and the plate has 48 × 16 = 768. This total matches the 12 groups of 64
        /// channels in BuildFortyEightWell. Because both electrode counts are equal, swapping them
        /// anywhere in this file would not change the output.
        /// </summary>
        public const int ElecCols = 4;

        #region BuildPlateDimensions
        /// <summary>
        /// Builds the geometry for the whole plate as a read-only dictionary keyed by well
        /// coordinates. It first computes one x coordinate per column and one y coordinate per row,
        /// then walks every row and column pair. For each well it stores the well's center, two
        /// values that are the same for every well, and that well's 16-electrode dictionary from
        /// BuildElectrodeGeometrys. The result holds 48 entries. Every call allocates new objects
        /// and does not reuse the copy built for PlateData.
        /// </summary>
        public static PlateDimensions BuildPlateDimensions()
        {
            // Plain Dictionary.Add throws ArgumentException when a key that compares equal to an
            // existing one is added. The nested loops below produce each (row, column) pair
            // exactly once, so with value-based key equality no insert collides. The local
            // dictionary is referenced only by the ReadOnlyDictionary created at the end of the
            // method, so no caller can change its contents after it is returned.
            Dictionary<WellCoordinates, WellGeometry> wells = new Dictionary<WellCoordinates, WellGeometry>();

            // Computes the vertical center of each well row. The row index is negated, so y falls
            // as the row number rises: row 1 sits highest and row 6 lowest. With WellRows = 6,
            // WellRows / 2 is 3 in integer arithmetic, and 3 − 0.5 gives 2.5. Index 0 therefore
            // yields 2.5 × 0.01308 = 0.0327, index 1 yields 0.01962, index 2 yields 0.00654, index
            // 3 yields −0.00654 and index 5 yields −0.0327. Adjacent rows are 0.01308 apart and
            // the set is symmetric about zero.
            double[] yPositions = Enumerable.Range(0, WellRows).Select(index => (-index + (WellRows / 2 - 0.5d)) * 0.01308).ToArray();
            // Computes the horizontal center of each well column. The index is not negated, so x
            // rises with the column number: column 1 is leftmost. WellCols / 2 is 4, and 4 − 0.5
            // gives 3.5. Index 0 yields −3.5 × 0.01308 = −0.04578, index 3 yields −0.00654, index
            // 4 yields +0.00654 and index 7 yields +0.04578. The column pitch, 0.01308, is the
            // same as the row pitch. ToArray evaluates the query once here, so the loops below
            // only index into a finished array.
            double[] xPositions = Enumerable.Range(0, WellCols).Select(index => (index - (WellCols / 2 - 0.5d)) * 0.01308).ToArray();

            // Row numbers are 1-based, running from 1 to WellRows, so every index into the
            // zero-based position arrays subtracts one. The byte type matches the byte arguments
            // of WellCoordinates. Iterating rows in the outer loop only affects the order in which
            // entries are inserted, not which entries the dictionary ends up with.
            for (byte i = 1; i <= WellRows; i++)
            {
                // Column numbers are also 1-based, running from 1 to WellCols. For the current
                // constants the two loops together make 6 × 8 = 48 iterations, each producing one
                // dictionary entry and one call to BuildElectrodeGeometrys.
                for (byte j = 1; j <= WellCols; j++)
                {
                    // The coordinates are built row first and column second. The same object
                    // serves as the dictionary key, is stored inside the WellGeometry, and is
                    // passed to BuildElectrodeGeometrys, so that every electrode's
                    // ElectrodePosition refers to this well.
                    WellCoordinates wellCoords = new WellCoordinates(i, j);
                    // The column index j selects the x value and the row index i selects the y
                    // value. Well (1,1) is placed at x −0.04578, y 0.0327, and well (6,8) at x
                    // 0.04578, y −0.0327. The constants 0.0032 and 0.006075 are passed unchanged
                    // for every well. The electrode dictionary is built fresh for each well, so no
                    // two wells share an electrode dictionary even though their offset values are
                    // identical.
                    wells.Add(wellCoords, new WellGeometry(wellCoords, xPositions[j - 1], yPositions[i - 1], 0.0032, 0.006075, BuildElectrodeGeometrys(wellCoords)));
                }
            }

            // The grid sizes are narrowed from int to ushort, which is lossless at these sizes.
            // The order matters because all four arguments have the same type, so the compiler
            // would not catch a swap: well columns come before well rows, while electrode rows
            // come before electrode columns. The dictionary is wrapped in a ReadOnlyDictionary,
            // which gives callers a view they cannot change through its interface.
            return new PlateDimensions((ushort)WellCols, (ushort)WellRows, (ushort)ElecRows, (ushort)ElecCols, new ReadOnlyDictionary<WellCoordinates, WellGeometry>(wells));
        }
        #endregion

        #region BuildElectrodeGeometrys
        /// <summary>
        /// Builds the sixteen electrodes of a single well, keyed by their row and column within
        /// that well. The offsets stored here do not depend on aWell: every well gets the same
        /// values, and the well's own position is not added to them. The argument is used only to
        /// build each ElectrodePosition, which records which well the electrode belongs to. No
        /// check is made that aWell lies inside the plate, so any coordinates produce a full
        /// electrode set.
        /// </summary>
        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(WellCoordinates aWell)
        {
            // A fresh dictionary on each call, so two wells never share the same dictionary
            // instance. As in BuildPlateDimensions, Add would throw on a repeated key, but the
            // loops below produce each of the 16 electrode coordinate pairs only once.
            Dictionary<ElectrodeCoordinates, ElectrodeGeometry> electrodes = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();

            // Four offsets symmetric about zero, each 0.00035 from the next: −0.000525, −0.000175,
            // 0.000175, 0.000525. The same array serves both electrode rows and electrode columns,
            // so its length must stay at least ElecRows and at least ElecCols. With an even count
            // of evenly spaced values the middle of the grid falls at zero, between the second and
            // third entries, so the electrodes are centered on their well.
            double[] offsets = new double[] { -0.000525, -0.000175, 0.000175, 0.000525 };

            // Electrode rows are numbered from 1 to ElecRows, and i - 1 selects the matching
            // offset. The byte counter matches the byte arguments of ElectrodeCoordinates.
            for (byte i = 1; i <= ElecRows; i++)
            {
                // Electrode columns are numbered from 1 to ElecCols, and j - 1 selects the
                // matching offset. Together the two loops run 4 × 4 = 16 times per call.
                for (byte j = 1; j <= ElecCols; j++)
                {
                    // Within-well coordinates, row first and column second. They are used both as
                    // the dictionary key and, together with aWell, inside the ElectrodePosition,
                    // so the key and the stored position always agree.
                    ElectrodeCoordinates elecCoords = new ElectrodeCoordinates(i, j);
                    // Here the first offset comes from the electrode row i and the second from the
                    // column j, and the row offset rises with the row number. In
                    // BuildPlateDimensions, by contrast, the column picks the first coordinate and
                    // the row value falls as the row rises. Electrode (1,4) gets −0.000525 then
                    // 0.000525, and electrode (3,2) gets 0.000175 then −0.000175. The value
                    // 2.5e-05 is passed unchanged to every electrode.
                    electrodes.Add(elecCoords, new ElectrodeGeometry(new ElectrodePosition(aWell, elecCoords), offsets[i - 1], offsets[j - 1], 2.5e-05));
                }
            }

            // The dictionary is wrapped in a read-only view before being returned. That view
            // becomes part of the WellGeometry built for the current well, and callers cannot
            // change it through its interface.
            return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(electrodes);
        }
        #endregion

        #region BuildFortyEightWell
        /// <summary>
        /// Returns the hand-written table pairing each electrode position string with a channel
        /// identifier. It holds 12 groups of 64 entries, 768 in all, which equals the number of
        /// electrodes in the geometry. Each call builds a new List and new mapping objects, so the
        /// caller is free to change what it gets back. The static constructor hands one such list
        /// to PlateData. Nothing in this method checks that each position or channel appears only
        /// once; a repeated or missing entry is passed through exactly as written.
        /// </summary>
        public static List<ChannelMapping> BuildFortyEightWell()
        {
            // Entries are grouped by the first ChannelId value, 0 to 11, and within each group by
            // the second, 0 to 63, so an entry's list index is first × 64 + second. For example,
            // ChannelId(2, 5) sits at index 133 and maps to "A,3,4,4". Each position string has
            // four comma-separated fields: a letter from A to F, a number from 1 to 8, and two
            // numbers from 1 to 4, ranges that match the well and electrode counts above. Groups 0
            // to 5 use only A, B and C, and groups 6 to 11 only D, E and F. In every group, each
            // channel of the form 4k + 3 maps to a C position in groups 0 to 5 or a D position in
            // groups 6 to 11.
            return new List<ChannelMapping>()
            {
                #region Amp0
                new ChannelMapping(new ElectrodePosition("C,4,4,2"), new ChannelId(0, 0)),
                new ChannelMapping(new ElectrodePosition("C,1,1,4"), new ChannelId(0, 1)),
                new ChannelMapping(new ElectrodePosition("C,4,3,2"), new ChannelId(0, 2)),
                new ChannelMapping(new ElectrodePosition("C,1,2,2"), new ChannelId(0, 3)),
                new ChannelMapping(new ElectrodePosition("C,1,2,4"), new ChannelId(0, 4)),
                new ChannelMapping(new ElectrodePosition("C,1,4,4"), new ChannelId(0, 5)),
                new ChannelMapping(new ElectrodePosition("C,1,3,4"), new ChannelId(0, 6)),
                new ChannelMapping(new ElectrodePosition("C,1,1,2"), new ChannelId(0, 7)),
                new ChannelMapping(new ElectrodePosition("B,1,4,1"), new ChannelId(0, 8)),
                new ChannelMapping(new ElectrodePosition("B,1,2,1"), new ChannelId(0, 9)),
                new ChannelMapping(new ElectrodePosition("B,1,3,1"), new ChannelId(0, 10)),
                new ChannelMapping(new ElectrodePosition("C,1,1,3"), new ChannelId(0, 11)),
                new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 12)),
                new ChannelMapping(new ElectrodePosition("B,1,1,2"), new ChannelId(0, 13)),
                new ChannelMapping(new ElectrodePosition("B,1,2,2"), new ChannelId(0, 14)),
                new ChannelMapping(new ElectrodePosition("C,1,2,3"), new ChannelId(0, 15)),
                new ChannelMapping(new ElectrodePosition("B,1,1,3"), new ChannelId(0, 16)),
                new ChannelMapping(new ElectrodePosition("B,1,1,4"), new ChannelId(0, 17)),
                new ChannelMapping(new ElectrodePosition("B,1,2,3"), new ChannelId(0, 18)),
                new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 19)),
                new ChannelMapping(new ElectrodePosition("B,1,2,4"), new ChannelId(0, 20)),
                new ChannelMapping(new ElectrodePosition("B,1,4,4"), new ChannelId(0, 21)),
                new ChannelMapping(new ElectrodePosition("B,1,3,4"), new ChannelId(0, 22)),
                new ChannelMapping(new ElectrodePosition("C,1,2,1"), new ChannelId(0, 23)),
                new ChannelMapping(new ElectrodePosition("B,1,3,3"), new ChannelId(0, 24)),
                new ChannelMapping(new ElectrodePosition("B,1,4,2"), new ChannelId(0, 25)),
                new ChannelMapping(new ElectrodePosition("B,1,4,3"), new ChannelId(0, 26)),
                new ChannelMapping(new ElectrodePosition("C,1,3,1"), new ChannelId(0, 27)),
                new ChannelMapping(new ElectrodePosition("B,1,3,2"), new ChannelId(0, 28)),
                new ChannelMapping(new ElectrodePosition("B,2,3,1"), new ChannelId(0, 29)),
                new ChannelMapping(new ElectrodePosition("B,2,4,1"), new ChannelId(0, 30)),
                new ChannelMapping(new ElectrodePosition("C,1,4,1"), new ChannelId(0, 31)),
                new ChannelMapping(new ElectrodePosition("B,2,2,1"), new ChannelId(0, 32)),
                new ChannelMapping(new ElectrodePosition("A,1,2,1"), new ChannelId(0, 33)),
                new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(0, 34)),
                new ChannelMapping(new ElectrodePosition("C,1,3,2"), new ChannelId(0, 35)),
                new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 36)),
                new ChannelMapping(new ElectrodePosition("A,1,1,2"), new ChannelId(0, 37)),
                new ChannelMapping(new ElectrodePosition("A,1,2,2"), new ChannelId(0, 38)),
                new ChannelMapping(new ElectrodePosition("C,1,4,2"), new ChannelId(0, 39)),
                new ChannelMapping(new ElectrodePosition("A,1,1,3"), new ChannelId(0, 40)),
                new ChannelMapping(new ElectrodePosition("A,1,1,4"), new ChannelId(0, 41)),
                new ChannelMapping(new ElectrodePosition("A,1,2,3"), new ChannelId(0, 42)),
                new ChannelMapping(new ElectrodePosition("C,1,4,3"), new ChannelId(0, 43)),
                new ChannelMapping(new ElectrodePosition("A,1,2,4"), new ChannelId(0, 44)),
                new ChannelMapping(new ElectrodePosition("A,1,4,4"), new ChannelId(0, 45)),
                new ChannelMapping(new ElectrodePosition("A,1,3,4"), new ChannelId(0, 46)),
                new ChannelMapping(new ElectrodePosition("C,1,3,3"), new ChannelId(0, 47)),
                new ChannelMapping(new ElectrodePosition("A,1,3,3"), new ChannelId(0, 48)),
                new ChannelMapping(new ElectrodePosition("A,1,4,2"), new ChannelId(0, 49)),
                new ChannelMapping(new ElectrodePosition("A,1,4,3"), new ChannelId(0, 50)),
                new ChannelMapping(new ElectrodePosition("C,2,2,2"), new ChannelId(0, 51)),
                new ChannelMapping(new ElectrodePosition("A,1,3,2"), new ChannelId(0, 52)),
                new ChannelMapping(new ElectrodePosition("A,1,3,1"), new ChannelId(0, 53)),
                new ChannelMapping(new ElectrodePosition("A,1,4,1"), new ChannelId(0, 54)),
                new ChannelMapping(new ElectrodePosition("C,2,2,3"), new ChannelId(0, 55)),
                new ChannelMapping(new ElectrodePosition("B,2,2,2"), new ChannelId(0, 56)),
                new ChannelMapping(new ElectrodePosition("B,2,1,3"), new ChannelId(0, 57)),
                new ChannelMapping(new ElectrodePosition("B,2,1,2"), new ChannelId(0, 58)),
                new ChannelMapping(new ElectrodePosition("C,2,1,3"), new ChannelId(0, 59)),
                new ChannelMapping(new ElectrodePosition("B,2,2,3"), new ChannelId(0, 60)),
                new ChannelMapping(new ElectrodePosition("B,2,2,4"), new ChannelId(0, 61)),
                new ChannelMapping(new ElectrodePosition("B,2,1,4"), new ChannelId(0, 62)),
                new ChannelMapping(new ElectrodePosition("C,2,1,2"), new ChannelId(0, 63)),
                #endregion Amp0

                #region Amp1
                new ChannelMapping(new ElectrodePosition("B,2,3,4"), new ChannelId(1, 0)),
                new ChannelMapping(new ElectrodePosition("B,2,3,3"), new ChannelId(1, 1)),
                new ChannelMapping(new ElectrodePosition("B,2,4,4"), new ChannelId(1, 2)),
                new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(1, 3)),
                new ChannelMapping(new ElectrodePosition("B,2,4,3"), new ChannelId(1, 4)),
                new ChannelMapping(new ElectrodePosition("B,2,3,2"), new ChannelId(1, 5)),
                new ChannelMapping(new ElectrodePosition("B,2,4,2"), new ChannelId(1, 6)),
                new ChannelMapping(new ElectrodePosition("C,2,2,1"), new ChannelId(1, 7)),
                new ChannelMapping(new ElectrodePosition("C,2,3,3"), new ChannelId(1, 8)),
                new ChannelMapping(new ElectrodePosition("C,2,4,2"), new ChannelId(1, 9)),
                new ChannelMapping(new ElectrodePosition("C,2,4,3"), new ChannelId(1, 10)),
                new ChannelMapping(new ElectrodePosition("C,2,3,1"), new ChannelId(1, 11)),
                new ChannelMapping(new ElectrodePosition("C,2,3,2"), new ChannelId(1, 12)),
                new ChannelMapping(new ElectrodePosition("A,2,2,1"), new ChannelId(1, 13)),
                new ChannelMapping(new ElectrodePosition("B,3,4,1"), new ChannelId(1, 14)),
                new ChannelMapping(new ElectrodePosition("C,2,4,1"), new ChannelId(1, 15)),
                new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(1, 16)),
                new ChannelMapping(new ElectrodePosition("A,2,1,2"), new ChannelId(1, 17)),
                new ChannelMapping(new ElectrodePosition("A,2,2,2"), new ChannelId(1, 18)),
                new ChannelMapping(new ElectrodePosition("C,2,1,4"), new ChannelId(1, 19)),
                new ChannelMapping(new ElectrodePosition("A,2,1,3"), new ChannelId(1, 20)),
                new ChannelMapping(new ElectrodePosition("A,2,1,4"), new ChannelId(1, 21)),
                new ChannelMapping(new ElectrodePosition("A,2,2,3"), new ChannelId(1, 22)),
                new ChannelMapping(new ElectrodePosition("C,2,2,4"), new ChannelId(1, 23)),
                new ChannelMapping(new ElectrodePosition("A,2,2,4"), new ChannelId(1, 24)),
                new ChannelMapping(new ElectrodePosition("A,2,4,4"), new ChannelId(1, 25)),
                new ChannelMapping(new ElectrodePosition("A,2,3,4"), new ChannelId(1, 26)),
                new ChannelMapping(new ElectrodePosition("C,2,3,4"), new ChannelId(1, 27)),
                new ChannelMapping(new ElectrodePosition("A,2,3,3"), new ChannelId(1, 28)),
                new ChannelMapping(new ElectrodePosition("A,2,4,2"), new ChannelId(1, 29)),
                new ChannelMapping(new ElectrodePosition("A,2,4,3"), new ChannelId(1, 30)),
                new ChannelMapping(new ElectrodePosition("C,2,4,4"), new ChannelId(1, 31)),
                new ChannelMapping(new ElectrodePosition("A,2,3,2"), new ChannelId(1, 32)),
                new ChannelMapping(new ElectrodePosition("A,2,3,1"), new ChannelId(1, 33)),
                new ChannelMapping(new ElectrodePosition("A,2,4,1"), new ChannelId(1, 34)),
                new ChannelMapping(new ElectrodePosition("C,3,2,2"), new ChannelId(1, 35)),
                new ChannelMapping(new ElectrodePosition("B,3,3,1"), new ChannelId(1, 36)),
                new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(1, 37)),
                new ChannelMapping(new ElectrodePosition("B,3,2,1"), new ChannelId(1, 38)),
                new ChannelMapping(new ElectrodePosition("C,3,1,2"), new ChannelId(1, 39)),
                new ChannelMapping(new ElectrodePosition("B,3,2,2"), new ChannelId(1, 40)),
                new ChannelMapping(new ElectrodePosition("B,3,1,3"), new ChannelId(1, 41)),
                new ChannelMapping(new ElectrodePosition("B,3,1,2"), new ChannelId(1, 42)),
                new ChannelMapping(new ElectrodePosition("C,3,1,3"), new ChannelId(1, 43)),
                new ChannelMapping(new ElectrodePosition("B,3,2,3"), new ChannelId(1, 44)),
                new ChannelMapping(new ElectrodePosition("B,3,2,4"), new ChannelId(1, 45)),
                new ChannelMapping(new ElectrodePosition("B,3,1,4"), new ChannelId(1, 46)),
                new ChannelMapping(new ElectrodePosition("C,3,2,3"), new ChannelId(1, 47)),
                new ChannelMapping(new ElectrodePosition("B,3,3,4"), new ChannelId(1, 48)),
                new ChannelMapping(new ElectrodePosition("B,3,3,3"), new ChannelId(1, 49)),
                new ChannelMapping(new ElectrodePosition("B,3,4,4"), new ChannelId(1, 50)),
                new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(1, 51)),
                new ChannelMapping(new ElectrodePosition("B,3,4,3"), new ChannelId(1, 52)),
                new ChannelMapping(new ElectrodePosition("B,3,3,2"), new ChannelId(1, 53)),
                new ChannelMapping(new ElectrodePosition("B,3,4,2"), new ChannelId(1, 54)),
                new ChannelMapping(new ElectrodePosition("C,3,2,1"), new ChannelId(1, 55)),
                new ChannelMapping(new ElectrodePosition("C,3,3,3"), new ChannelId(1, 56)),
                new ChannelMapping(new ElectrodePosition("A,3,2,1"), new ChannelId(1, 57)),
                new ChannelMapping(new ElectrodePosition("C,3,4,3"), new ChannelId(1, 58)),
                new ChannelMapping(new ElectrodePosition("C,3,3,1"), new ChannelId(1, 59)),
                new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(1, 60)),
                new ChannelMapping(new ElectrodePosition("A,3,1,2"), new ChannelId(1, 61)),
                new ChannelMapping(new ElectrodePosition("A,3,2,2"), new ChannelId(1, 62)),
                new ChannelMapping(new ElectrodePosition("C,3,4,1"), new ChannelId(1, 63)),
                #endregion Amp1

                #region Amp2
                new ChannelMapping(new ElectrodePosition("A,3,1,3"), new ChannelId(2, 0)),
                new ChannelMapping(new ElectrodePosition("A,3,1,4"), new ChannelId(2, 1)),
                new ChannelMapping(new ElectrodePosition("A,3,2,3"), new ChannelId(2, 2)),
                new ChannelMapping(new ElectrodePosition("C,3,3,2"), new ChannelId(2, 3)),
                new ChannelMapping(new ElectrodePosition("A,3,2,4"), new ChannelId(2, 4)),
                new ChannelMapping(new ElectrodePosition("A,3,4,4"), new ChannelId(2, 5)),
                new ChannelMapping(new ElectrodePosition("A,3,3,4"), new ChannelId(2, 6)),
                new ChannelMapping(new ElectrodePosition("C,3,1,4"), new ChannelId(2, 7)),
                new ChannelMapping(new ElectrodePosition("A,3,3,3"), new ChannelId(2, 8)),
                new ChannelMapping(new ElectrodePosition("A,3,4,2"), new ChannelId(2, 9)),
                new ChannelMapping(new ElectrodePosition("A,3,4,3"), new ChannelId(2, 10)),
                new ChannelMapping(new ElectrodePosition("C,3,2,4"), new ChannelId(2, 11)),
                new ChannelMapping(new ElectrodePosition("A,3,3,2"), new ChannelId(2, 12)),
                new ChannelMapping(new ElectrodePosition("A,3,3,1"), new ChannelId(2, 13)),
                new ChannelMapping(new ElectrodePosition("A,3,4,1"), new ChannelId(2, 14)),
                new ChannelMapping(new ElectrodePosition("C,3,3,4"), new ChannelId(2, 15)),
                new ChannelMapping(new ElectrodePosition("C,3,4,2"), new ChannelId(2, 16)),
                new ChannelMapping(new ElectrodePosition("B,4,3,1"), new ChannelId(2, 17)),
                new ChannelMapping(new ElectrodePosition("B,4,4,1"), new ChannelId(2, 18)),
                new ChannelMapping(new ElectrodePosition("C,3,4,4"), new ChannelId(2, 19)),
                new ChannelMapping(new ElectrodePosition("B,4,2,1"), new ChannelId(2, 20)),
                new ChannelMapping(new ElectrodePosition("B,4,2,2"), new ChannelId(2, 21)),
                new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(2, 22)),
                new ChannelMapping(new ElectrodePosition("C,4,2,2"), new ChannelId(2, 23)),
                new ChannelMapping(new ElectrodePosition("B,4,1,2"), new ChannelId(2, 24)),
                new ChannelMapping(new ElectrodePosition("B,4,2,3"), new ChannelId(2, 25)),
                new ChannelMapping(new ElectrodePosition("B,4,1,3"), new ChannelId(2, 26)),
                new ChannelMapping(new ElectrodePosition("C,4,1,2"), new ChannelId(2, 27)),
                new ChannelMapping(new ElectrodePosition("B,4,1,4"), new ChannelId(2, 28)),
                new ChannelMapping(new ElectrodePosition("B,4,3,4"), new ChannelId(2, 29)),
                new ChannelMapping(new ElectrodePosition("B,4,2,4"), new ChannelId(2, 30)),
                new ChannelMapping(new ElectrodePosition("C,4,1,3"), new ChannelId(2, 31)),
                new ChannelMapping(new ElectrodePosition("B,4,4,4"), new ChannelId(2, 32)),
                new ChannelMapping(new ElectrodePosition("B,4,4,3"), new ChannelId(2, 33)),
                new ChannelMapping(new ElectrodePosition("B,4,3,3"), new ChannelId(2, 34)),
                new ChannelMapping(new ElectrodePosition("C,4,2,3"), new ChannelId(2, 35)),
                new ChannelMapping(new ElectrodePosition("B,4,4,2"), new ChannelId(2, 36)),
                new ChannelMapping(new ElectrodePosition("A,4,2,1"), new ChannelId(2, 37)),
                new ChannelMapping(new ElectrodePosition("B,4,3,2"), new ChannelId(2, 38)),
                new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(2, 39)),
                new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(2, 40)),
                new ChannelMapping(new ElectrodePosition("A,4,1,2"), new ChannelId(2, 41)),
                new ChannelMapping(new ElectrodePosition("A,4,2,2"), new ChannelId(2, 42)),
                new ChannelMapping(new ElectrodePosition("C,4,2,1"), new ChannelId(2, 43)),
                new ChannelMapping(new ElectrodePosition("A,4,1,3"), new ChannelId(2, 44)),
                new ChannelMapping(new ElectrodePosition("A,4,1,4"), new ChannelId(2, 45)),
                new ChannelMapping(new ElectrodePosition("A,4,2,3"), new ChannelId(2, 46)),
                new ChannelMapping(new ElectrodePosition("C,4,3,1"), new ChannelId(2, 47)),
                new ChannelMapping(new ElectrodePosition("A,4,2,4"), new ChannelId(2, 48)),
                new ChannelMapping(new ElectrodePosition("A,4,4,4"), new ChannelId(2, 49)),
                new ChannelMapping(new ElectrodePosition("A,4,3,4"), new ChannelId(2, 50)),
                new ChannelMapping(new ElectrodePosition("C,4,4,1"), new ChannelId(2, 51)),
                new ChannelMapping(new ElectrodePosition("A,4,3,3"), new ChannelId(2, 52)),
                new ChannelMapping(new ElectrodePosition("A,4,4,2"), new ChannelId(2, 53)),
                new ChannelMapping(new ElectrodePosition("A,4,4,3"), new ChannelId(2, 54)),
                new ChannelMapping(new ElectrodePosition("C,4,1,4"), new ChannelId(2, 55)),
                new ChannelMapping(new ElectrodePosition("A,4,3,2"), new ChannelId(2, 56)),
                new ChannelMapping(new ElectrodePosition("A,4,3,1"), new ChannelId(2, 57)),
                new ChannelMapping(new ElectrodePosition("A,4,4,1"), new ChannelId(2, 58)),
                new ChannelMapping(new ElectrodePosition("C,4,2,4"), new ChannelId(2, 59)),
                new ChannelMapping(new ElectrodePosition("C,4,4,3"), new ChannelId(2, 60)),
                new ChannelMapping(new ElectrodePosition("C,4,3,3"), new ChannelId(2, 61)),
                new ChannelMapping(new ElectrodePosition("C,5,1,3"), new ChannelId(2, 62)),
                new ChannelMapping(new ElectrodePosition("C,5,2,3"), new ChannelId(2, 63)),
                #endregion Amp2

                #region Amp3
                new ChannelMapping(new ElectrodePosition("A,5,2,2"), new ChannelId(3, 0)),
                new ChannelMapping(new ElectrodePosition("A,5,2,1"), new ChannelId(3, 1)),
                new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(3, 2)),
                new ChannelMapping(new ElectrodePosition("C,5,3,4"), new ChannelId(3, 3)),
                new ChannelMapping(new ElectrodePosition("A,5,2,3"), new ChannelId(3, 4)),
                new ChannelMapping(new ElectrodePosition("A,5,1,2"), new ChannelId(3, 5)),
                new ChannelMapping(new ElectrodePosition("A,5,1,3"), new ChannelId(3, 6)),
                new ChannelMapping(new ElectrodePosition("C,5,4,4"), new ChannelId(3, 7)),
                new ChannelMapping(new ElectrodePosition("A,5,3,4"), new ChannelId(3, 8)),
                new ChannelMapping(new ElectrodePosition("A,5,1,4"), new ChannelId(3, 9)),
                new ChannelMapping(new ElectrodePosition("A,5,2,4"), new ChannelId(3, 10)),
                new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(3, 11)),
                new ChannelMapping(new ElectrodePosition("A,5,4,3"), new ChannelId(3, 12)),
                new ChannelMapping(new ElectrodePosition("A,5,4,4"), new ChannelId(3, 13)),
                new ChannelMapping(new ElectrodePosition("A,5,3,3"), new ChannelId(3, 14)),
                new ChannelMapping(new ElectrodePosition("C,5,2,1"), new ChannelId(3, 15)),
                new ChannelMapping(new ElectrodePosition("A,5,4,1"), new ChannelId(3, 16)),
                new ChannelMapping(new ElectrodePosition("A,5,4,2"), new ChannelId(3, 17)),
                new ChannelMapping(new ElectrodePosition("A,5,3,2"), new ChannelId(3, 18)),
                new ChannelMapping(new ElectrodePosition("C,5,3,1"), new ChannelId(3, 19)),
                new ChannelMapping(new ElectrodePosition("B,5,1,2"), new ChannelId(3, 20)),
                new ChannelMapping(new ElectrodePosition("A,5,3,1"), new ChannelId(3, 21)),
                new ChannelMapping(new ElectrodePosition("B,5,2,2"), new ChannelId(3, 22)),
                new ChannelMapping(new ElectrodePosition("C,5,4,1"), new ChannelId(3, 23)),
                new ChannelMapping(new ElectrodePosition("B,5,1,4"), new ChannelId(3, 24)),
                new ChannelMapping(new ElectrodePosition("B,5,1,3"), new ChannelId(3, 25)),
                new ChannelMapping(new ElectrodePosition("B,5,2,3"), new ChannelId(3, 26)),
                new ChannelMapping(new ElectrodePosition("C,5,3,3"), new ChannelId(3, 27)),
                new ChannelMapping(new ElectrodePosition("B,5,4,4"), new ChannelId(3, 28)),
                new ChannelMapping(new ElectrodePosition("B,5,2,4"), new ChannelId(3, 29)),
                new ChannelMapping(new ElectrodePosition("B,5,3,4"), new ChannelId(3, 30)),
                new ChannelMapping(new ElectrodePosition("C,5,4,3"), new ChannelId(3, 31)),
                new ChannelMapping(new ElectrodePosition("B,5,4,2"), new ChannelId(3, 32)),
                new ChannelMapping(new ElectrodePosition("B,5,3,3"), new ChannelId(3, 33)),
                new ChannelMapping(new ElectrodePosition("B,5,4,3"), new ChannelId(3, 34)),
                new ChannelMapping(new ElectrodePosition("C,5,4,2"), new ChannelId(3, 35)),
                new ChannelMapping(new ElectrodePosition("B,5,3,1"), new ChannelId(3, 36)),
                new ChannelMapping(new ElectrodePosition("B,5,3,2"), new ChannelId(3, 37)),
                new ChannelMapping(new ElectrodePosition("B,5,4,1"), new ChannelId(3, 38)),
                new ChannelMapping(new ElectrodePosition("C,5,3,2"), new ChannelId(3, 39)),
                new ChannelMapping(new ElectrodePosition("C,6,1,2"), new ChannelId(3, 40)),
                new ChannelMapping(new ElectrodePosition("B,5,2,1"), new ChannelId(3, 41)),
                new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(3, 42)),
                new ChannelMapping(new ElectrodePosition("C,6,1,4"), new ChannelId(3, 43)),
                new ChannelMapping(new ElectrodePosition("A,6,2,2"), new ChannelId(3, 44)),
                new ChannelMapping(new ElectrodePosition("A,6,2,1"), new ChannelId(3, 45)),
                new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(3, 46)),
                new ChannelMapping(new ElectrodePosition("C,6,2,4"), new ChannelId(3, 47)),
                new ChannelMapping(new ElectrodePosition("A,6,2,3"), new ChannelId(3, 48)),
                new ChannelMapping(new ElectrodePosition("A,6,1,2"), new ChannelId(3, 49)),
                new ChannelMapping(new ElectrodePosition("A,6,1,3"), new ChannelId(3, 50)),
                new ChannelMapping(new ElectrodePosition("C,6,3,4"), new ChannelId(3, 51)),
                new ChannelMapping(new ElectrodePosition("A,6,3,4"), new ChannelId(3, 52)),
                new ChannelMapping(new ElectrodePosition("A,6,1,4"), new ChannelId(3, 53)),
                new ChannelMapping(new ElectrodePosition("A,6,2,4"), new ChannelId(3, 54)),
                new ChannelMapping(new ElectrodePosition("C,6,4,4"), new ChannelId(3, 55)),
                new ChannelMapping(new ElectrodePosition("A,6,4,3"), new ChannelId(3, 56)),
                new ChannelMapping(new ElectrodePosition("A,6,4,4"), new ChannelId(3, 57)),
                new ChannelMapping(new ElectrodePosition("A,6,3,3"), new ChannelId(3, 58)),
                new ChannelMapping(new ElectrodePosition("C,6,2,2"), new ChannelId(3, 59)),
                new ChannelMapping(new ElectrodePosition("A,6,4,1"), new ChannelId(3, 60)),
                new ChannelMapping(new ElectrodePosition("A,6,4,2"), new ChannelId(3, 61)),
                new ChannelMapping(new ElectrodePosition("A,6,3,2"), new ChannelId(3, 62)),
                new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(3, 63)),
                #endregion Amp3

                #region Amp4
                new ChannelMapping(new ElectrodePosition("C,6,2,3"), new ChannelId(4, 0)),
                new ChannelMapping(new ElectrodePosition("A,6,3,1"), new ChannelId(4, 1)),
                new ChannelMapping(new ElectrodePosition("C,6,1,3"), new ChannelId(4, 2)),
                new ChannelMapping(new ElectrodePosition("C,6,2,1"), new ChannelId(4, 3)),
                new ChannelMapping(new ElectrodePosition("B,6,1,3"), new ChannelId(4, 4)),
                new ChannelMapping(new ElectrodePosition("B,6,2,2"), new ChannelId(4, 5)),
                new ChannelMapping(new ElectrodePosition("B,6,1,2"), new ChannelId(4, 6)),
                new ChannelMapping(new ElectrodePosition("C,6,3,1"), new ChannelId(4, 7)),
                new ChannelMapping(new ElectrodePosition("B,6,2,4"), new ChannelId(4, 8)),
                new ChannelMapping(new ElectrodePosition("B,6,2,3"), new ChannelId(4, 9)),
                new ChannelMapping(new ElectrodePosition("B,6,1,4"), new ChannelId(4, 10)),
                new ChannelMapping(new ElectrodePosition("C,6,4,1"), new ChannelId(4, 11)),
                new ChannelMapping(new ElectrodePosition("B,6,3,3"), new ChannelId(4, 12)),
                new ChannelMapping(new ElectrodePosition("B,6,3,4"), new ChannelId(4, 13)),
                new ChannelMapping(new ElectrodePosition("B,6,4,4"), new ChannelId(4, 14)),
                new ChannelMapping(new ElectrodePosition("C,6,3,3"), new ChannelId(4, 15)),
                new ChannelMapping(new ElectrodePosition("B,6,3,2"), new ChannelId(4, 16)),
                new ChannelMapping(new ElectrodePosition("B,6,4,3"), new ChannelId(4, 17)),
                new ChannelMapping(new ElectrodePosition("B,6,4,2"), new ChannelId(4, 18)),
                new ChannelMapping(new ElectrodePosition("C,6,4,3"), new ChannelId(4, 19)),
                new ChannelMapping(new ElectrodePosition("B,6,2,1"), new ChannelId(4, 20)),
                new ChannelMapping(new ElectrodePosition("B,6,4,1"), new ChannelId(4, 21)),
                new ChannelMapping(new ElectrodePosition("B,6,3,1"), new ChannelId(4, 22)),
                new ChannelMapping(new ElectrodePosition("C,6,4,2"), new ChannelId(4, 23)),
                new ChannelMapping(new ElectrodePosition("A,7,2,2"), new ChannelId(4, 24)),
                new ChannelMapping(new ElectrodePosition("A,7,2,1"), new ChannelId(4, 25)),
                new ChannelMapping(new ElectrodePosition("A,7,1,1"), new ChannelId(4, 26)),
                new ChannelMapping(new ElectrodePosition("C,6,3,2"), new ChannelId(4, 27)),
                new ChannelMapping(new ElectrodePosition("A,7,2,3"), new ChannelId(4, 28)),
                new ChannelMapping(new ElectrodePosition("A,7,1,2"), new ChannelId(4, 29)),
                new ChannelMapping(new ElectrodePosition("A,7,1,3"), new ChannelId(4, 30)),
                new ChannelMapping(new ElectrodePosition("C,7,1,4"), new ChannelId(4, 31)),
                new ChannelMapping(new ElectrodePosition("A,7,3,4"), new ChannelId(4, 32)),
                new ChannelMapping(new ElectrodePosition("A,7,1,4"), new ChannelId(4, 33)),
                new ChannelMapping(new ElectrodePosition("A,7,2,4"), new ChannelId(4, 34)),
                new ChannelMapping(new ElectrodePosition("C,7,2,4"), new ChannelId(4, 35)),
                new ChannelMapping(new ElectrodePosition("A,7,4,3"), new ChannelId(4, 36)),
                new ChannelMapping(new ElectrodePosition("A,7,4,4"), new ChannelId(4, 37)),
                new ChannelMapping(new ElectrodePosition("A,7,3,3"), new ChannelId(4, 38)),
                new ChannelMapping(new ElectrodePosition("C,7,3,4"), new ChannelId(4, 39)),
                new ChannelMapping(new ElectrodePosition("A,7,4,1"), new ChannelId(4, 40)),
                new ChannelMapping(new ElectrodePosition("A,7,4,2"), new ChannelId(4, 41)),
                new ChannelMapping(new ElectrodePosition("A,7,3,2"), new ChannelId(4, 42)),
                new ChannelMapping(new ElectrodePosition("C,7,4,4"), new ChannelId(4, 43)),
                new ChannelMapping(new ElectrodePosition("C,7,2,2"), new ChannelId(4, 44)),
                new ChannelMapping(new ElectrodePosition("A,7,3,1"), new ChannelId(4, 45)),
                new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(4, 46)),
                new ChannelMapping(new ElectrodePosition("C,7,1,1"), new ChannelId(4, 47)),
                new ChannelMapping(new ElectrodePosition("C,7,2,3"), new ChannelId(4, 48)),
                new ChannelMapping(new ElectrodePosition("C,7,1,2"), new ChannelId(4, 49)),
                new ChannelMapping(new ElectrodePosition("C,7,1,3"), new ChannelId(4, 50)),
                new ChannelMapping(new ElectrodePosition("C,7,2,1"), new ChannelId(4, 51)),
                new ChannelMapping(new ElectrodePosition("B,7,1,3"), new ChannelId(4, 52)),
                new ChannelMapping(new ElectrodePosition("B,7,2,2"), new ChannelId(4, 53)),
                new ChannelMapping(new ElectrodePosition("B,7,1,2"), new ChannelId(4, 54)),
                new ChannelMapping(new ElectrodePosition("C,7,3,1"), new ChannelId(4, 55)),
                new ChannelMapping(new ElectrodePosition("B,7,2,4"), new ChannelId(4, 56)),
                new ChannelMapping(new ElectrodePosition("B,7,2,3"), new ChannelId(4, 57)),
                new ChannelMapping(new ElectrodePosition("B,7,1,4"), new ChannelId(4, 58)),
                new ChannelMapping(new ElectrodePosition("C,7,4,1"), new ChannelId(4, 59)),
                new ChannelMapping(new ElectrodePosition("B,7,3,3"), new ChannelId(4, 60)),
                new ChannelMapping(new ElectrodePosition("B,7,3,4"), new ChannelId(4, 61)),
                new ChannelMapping(new ElectrodePosition("B,7,4,4"), new ChannelId(4, 62)),
                new ChannelMapping(new ElectrodePosition("C,7,4,2"), new ChannelId(4, 63)),
                #endregion Amp4

                #region Amp5
                new ChannelMapping(new ElectrodePosition("B,7,3,2"), new ChannelId(5, 0)),
                new ChannelMapping(new ElectrodePosition("B,7,4,3"), new ChannelId(5, 1)),
                new ChannelMapping(new ElectrodePosition("B,7,4,2"), new ChannelId(5, 2)),
                new ChannelMapping(new ElectrodePosition("C,7,4,3"), new ChannelId(5, 3)),
                new ChannelMapping(new ElectrodePosition("A,8,2,2"), new ChannelId(5, 4)),
                new ChannelMapping(new ElectrodePosition("A,8,2,1"), new ChannelId(5, 5)),
                new ChannelMapping(new ElectrodePosition("A,8,1,1"), new ChannelId(5, 6)),
                new ChannelMapping(new ElectrodePosition("C,7,3,3"), new ChannelId(5, 7)),
                new ChannelMapping(new ElectrodePosition("A,8,2,3"), new ChannelId(5, 8)),
                new ChannelMapping(new ElectrodePosition("A,8,1,2"), new ChannelId(5, 9)),
                new ChannelMapping(new ElectrodePosition("A,8,1,3"), new ChannelId(5, 10)),
                new ChannelMapping(new ElectrodePosition("C,7,3,2"), new ChannelId(5, 11)),
                new ChannelMapping(new ElectrodePosition("A,8,3,4"), new ChannelId(5, 12)),
                new ChannelMapping(new ElectrodePosition("A,8,1,4"), new ChannelId(5, 13)),
                new ChannelMapping(new ElectrodePosition("A,8,2,4"), new ChannelId(5, 14)),
                new ChannelMapping(new ElectrodePosition("C,8,2,3"), new ChannelId(5, 15)),
                new ChannelMapping(new ElectrodePosition("A,8,4,3"), new ChannelId(5, 16)),
                new ChannelMapping(new ElectrodePosition("A,8,4,4"), new ChannelId(5, 17)),
                new ChannelMapping(new ElectrodePosition("A,8,3,3"), new ChannelId(5, 18)),
                new ChannelMapping(new ElectrodePosition("C,8,1,3"), new ChannelId(5, 19)),
                new ChannelMapping(new ElectrodePosition("A,8,4,1"), new ChannelId(5, 20)),
                new ChannelMapping(new ElectrodePosition("A,8,4,2"), new ChannelId(5, 21)),
                new ChannelMapping(new ElectrodePosition("A,8,3,2"), new ChannelId(5, 22)),
                new ChannelMapping(new ElectrodePosition("C,8,1,2"), new ChannelId(5, 23)),
                new ChannelMapping(new ElectrodePosition("B,7,3,1"), new ChannelId(5, 24)),
                new ChannelMapping(new ElectrodePosition("A,8,3,1"), new ChannelId(5, 25)),
                new ChannelMapping(new ElectrodePosition("B,7,4,1"), new ChannelId(5, 26)),
                new ChannelMapping(new ElectrodePosition("C,8,2,2"), new ChannelId(5, 27)),
                new ChannelMapping(new ElectrodePosition("B,8,2,2"), new ChannelId(5, 28)),
                new ChannelMapping(new ElectrodePosition("B,7,2,1"), new ChannelId(5, 29)),
                new ChannelMapping(new ElectrodePosition("B,7,1,1"), new ChannelId(5, 30)),
                new ChannelMapping(new ElectrodePosition("C,8,1,1"), new ChannelId(5, 31)),
                new ChannelMapping(new ElectrodePosition("B,8,2,3"), new ChannelId(5, 32)),
                new ChannelMapping(new ElectrodePosition("B,8,1,2"), new ChannelId(5, 33)),
                new ChannelMapping(new ElectrodePosition("B,8,1,3"), new ChannelId(5, 34)),
                new ChannelMapping(new ElectrodePosition("C,8,2,1"), new ChannelId(5, 35)),
                new ChannelMapping(new ElectrodePosition("B,8,3,4"), new ChannelId(5, 36)),
                new ChannelMapping(new ElectrodePosition("B,8,1,4"), new ChannelId(5, 37)),
                new ChannelMapping(new ElectrodePosition("B,8,2,4"), new ChannelId(5, 38)),
                new ChannelMapping(new ElectrodePosition("C,8,3,1"), new ChannelId(5, 39)),
                new ChannelMapping(new ElectrodePosition("B,8,4,3"), new ChannelId(5, 40)),
                new ChannelMapping(new ElectrodePosition("B,8,4,4"), new ChannelId(5, 41)),
                new ChannelMapping(new ElectrodePosition("B,8,3,3"), new ChannelId(5, 42)),
                new ChannelMapping(new ElectrodePosition("C,8,4,1"), new ChannelId(5, 43)),
                new ChannelMapping(new ElectrodePosition("B,8,4,1"), new ChannelId(5, 44)),
                new ChannelMapping(new ElectrodePosition("B,8,4,2"), new ChannelId(5, 45)),
                new ChannelMapping(new ElectrodePosition("B,8,3,2"), new ChannelId(5, 46)),
                new ChannelMapping(new ElectrodePosition("C,8,3,3"), new ChannelId(5, 47)),
                new ChannelMapping(new ElectrodePosition("B,8,1,1"), new ChannelId(5, 48)),
                new ChannelMapping(new ElectrodePosition("B,8,3,1"), new ChannelId(5, 49)),
                new ChannelMapping(new ElectrodePosition("B,8,2,1"), new ChannelId(5, 50)),
                new ChannelMapping(new ElectrodePosition("C,8,4,3"), new ChannelId(5, 51)),
                new ChannelMapping(new ElectrodePosition("C,8,3,4"), new ChannelId(5, 52)),
                new ChannelMapping(new ElectrodePosition("C,8,1,4"), new ChannelId(5, 53)),
                new ChannelMapping(new ElectrodePosition("C,8,2,4"), new ChannelId(5, 54)),
                new ChannelMapping(new ElectrodePosition("C,8,4,2"), new ChannelId(5, 55)),
                new ChannelMapping(new ElectrodePosition("C,5,1,2"), new ChannelId(5, 56)),
                new ChannelMapping(new ElectrodePosition("C,8,4,4"), new ChannelId(5, 57)),
                new ChannelMapping(new ElectrodePosition("C,5,2,2"), new ChannelId(5, 58)),
                new ChannelMapping(new ElectrodePosition("C,8,3,2"), new ChannelId(5, 59)),
                new ChannelMapping(new ElectrodePosition("C,4,3,4"), new ChannelId(5, 60)),
                new ChannelMapping(new ElectrodePosition("C,4,4,4"), new ChannelId(5, 61)),
                new ChannelMapping(new ElectrodePosition("C,5,2,4"), new ChannelId(5, 62)),
                new ChannelMapping(new ElectrodePosition("C,5,1,4"), new ChannelId(5, 63)),
                #endregion Amp5

                #region Amp6
                new ChannelMapping(new ElectrodePosition("E,2,2,2"), new ChannelId(6, 0)),
                new ChannelMapping(new ElectrodePosition("E,2,2,1"), new ChannelId(6, 1)),
                new ChannelMapping(new ElectrodePosition("E,2,1,1"), new ChannelId(6, 2)),
                new ChannelMapping(new ElectrodePosition("D,2,1,3"), new ChannelId(6, 3)),
                new ChannelMapping(new ElectrodePosition("E,2,2,3"), new ChannelId(6, 4)),
                new ChannelMapping(new ElectrodePosition("E,2,1,2"), new ChannelId(6, 5)),
                new ChannelMapping(new ElectrodePosition("E,2,1,3"), new ChannelId(6, 6)),
                new ChannelMapping(new ElectrodePosition("D,2,1,2"), new ChannelId(6, 7)),
                new ChannelMapping(new ElectrodePosition("F,1,3,3"), new ChannelId(6, 8)),
                new ChannelMapping(new ElectrodePosition("F,1,3,4"), new ChannelId(6, 9)),
                new ChannelMapping(new ElectrodePosition("F,1,4,4"), new ChannelId(6, 10)),
                new ChannelMapping(new ElectrodePosition("D,2,2,2"), new ChannelId(6, 11)),
                new ChannelMapping(new ElectrodePosition("F,1,3,2"), new ChannelId(6, 12)),
                new ChannelMapping(new ElectrodePosition("F,1,4,3"), new ChannelId(6, 13)),
                new ChannelMapping(new ElectrodePosition("F,1,4,2"), new ChannelId(6, 14)),
                new ChannelMapping(new ElectrodePosition("D,2,2,3"), new ChannelId(6, 15)),
                new ChannelMapping(new ElectrodePosition("F,1,2,1"), new ChannelId(6, 16)),
                new ChannelMapping(new ElectrodePosition("F,1,4,1"), new ChannelId(6, 17)),
                new ChannelMapping(new ElectrodePosition("F,1,3,1"), new ChannelId(6, 18)),
                new ChannelMapping(new ElectrodePosition("D,1,3,2"), new ChannelId(6, 19)),
                new ChannelMapping(new ElectrodePosition("F,1,1,2"), new ChannelId(6, 20)),
                new ChannelMapping(new ElectrodePosition("F,1,1,1"), new ChannelId(6, 21)),
                new ChannelMapping(new ElectrodePosition("F,1,2,2"), new ChannelId(6, 22)),
                new ChannelMapping(new ElectrodePosition("D,1,4,2"), new ChannelId(6, 23)),
                new ChannelMapping(new ElectrodePosition("F,1,1,4"), new ChannelId(6, 24)),
                new ChannelMapping(new ElectrodePosition("F,1,1,3"), new ChannelId(6, 25)),
                new ChannelMapping(new ElectrodePosition("F,1,2,3"), new ChannelId(6, 26)),
                new ChannelMapping(new ElectrodePosition("D,1,4,3"), new ChannelId(6, 27)),
                new ChannelMapping(new ElectrodePosition("E,2,2,4"), new ChannelId(6, 28)),
                new ChannelMapping(new ElectrodePosition("F,1,2,4"), new ChannelId(6, 29)),
                new ChannelMapping(new ElectrodePosition("E,2,1,4"), new ChannelId(6, 30)),
                new ChannelMapping(new ElectrodePosition("D,1,3,3"), new ChannelId(6, 31)),
                new ChannelMapping(new ElectrodePosition("E,1,3,3"), new ChannelId(6, 32)),
                new ChannelMapping(new ElectrodePosition("E,2,3,4"), new ChannelId(6, 33)),
                new ChannelMapping(new ElectrodePosition("E,2,4,4"), new ChannelId(6, 34)),
                new ChannelMapping(new ElectrodePosition("D,1,4,4"), new ChannelId(6, 35)),
                new ChannelMapping(new ElectrodePosition("E,1,3,2"), new ChannelId(6, 36)),
                new ChannelMapping(new ElectrodePosition("E,1,4,3"), new ChannelId(6, 37)),
                new ChannelMapping(new ElectrodePosition("E,1,4,2"), new ChannelId(6, 38)),
                new ChannelMapping(new ElectrodePosition("D,1,3,4"), new ChannelId(6, 39)),
                new ChannelMapping(new ElectrodePosition("E,1,2,1"), new ChannelId(6, 40)),
                new ChannelMapping(new ElectrodePosition("E,1,4,1"), new ChannelId(6, 41)),
                new ChannelMapping(new ElectrodePosition("E,1,3,1"), new ChannelId(6, 42)),
                new ChannelMapping(new ElectrodePosition("D,1,2,4"), new ChannelId(6, 43)),
                new ChannelMapping(new ElectrodePosition("E,1,1,2"), new ChannelId(6, 44)),
                new ChannelMapping(new ElectrodePosition("E,1,1,1"), new ChannelId(6, 45)),
                new ChannelMapping(new ElectrodePosition("E,1,2,2"), new ChannelId(6, 46)),
                new ChannelMapping(new ElectrodePosition("D,1,1,4"), new ChannelId(6, 47)),
                new ChannelMapping(new ElectrodePosition("E,1,1,4"), new ChannelId(6, 48)),
                new ChannelMapping(new ElectrodePosition("E,1,1,3"), new ChannelId(6, 49)),
                new ChannelMapping(new ElectrodePosition("E,1,2,3"), new ChannelId(6, 50)),
                new ChannelMapping(new ElectrodePosition("D,1,2,2"), new ChannelId(6, 51)),
                new ChannelMapping(new ElectrodePosition("E,1,4,4"), new ChannelId(6, 52)),
                new ChannelMapping(new ElectrodePosition("E,1,2,4"), new ChannelId(6, 53)),
                new ChannelMapping(new ElectrodePosition("E,1,3,4"), new ChannelId(6, 54)),
                new ChannelMapping(new ElectrodePosition("D,1,1,2"), new ChannelId(6, 55)),
                new ChannelMapping(new ElectrodePosition("D,1,2,1"), new ChannelId(6, 56)),
                new ChannelMapping(new ElectrodePosition("D,1,4,1"), new ChannelId(6, 57)),
                new ChannelMapping(new ElectrodePosition("D,1,3,1"), new ChannelId(6, 58)),
                new ChannelMapping(new ElectrodePosition("D,1,1,3"), new ChannelId(6, 59)),
                new ChannelMapping(new ElectrodePosition("D,4,4,3"), new ChannelId(6, 60)),
                new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(6, 61)),
                new ChannelMapping(new ElectrodePosition("D,4,3,3"), new ChannelId(6, 62)),
                new ChannelMapping(new ElectrodePosition("D,1,2,3"), new ChannelId(6, 63)),
                #endregion Amp6

                #region Amp7
                new ChannelMapping(new ElectrodePosition("F,3,1,4"), new ChannelId(7, 0)),
                new ChannelMapping(new ElectrodePosition("F,3,1,3"), new ChannelId(7, 1)),
                new ChannelMapping(new ElectrodePosition("F,3,2,3"), new ChannelId(7, 2)),
                new ChannelMapping(new ElectrodePosition("D,3,4,4"), new ChannelId(7, 3)),
                new ChannelMapping(new ElectrodePosition("D,3,3,2"), new ChannelId(7, 4)),
                new ChannelMapping(new ElectrodePosition("F,3,2,4"), new ChannelId(7, 5)),
                new ChannelMapping(new ElectrodePosition("D,3,4,2"), new ChannelId(7, 6)),
                new ChannelMapping(new ElectrodePosition("D,3,3,4"), new ChannelId(7, 7)),
                new ChannelMapping(new ElectrodePosition("E,3,4,2"), new ChannelId(7, 8)),
                new ChannelMapping(new ElectrodePosition("E,3,3,3"), new ChannelId(7, 9)),
                new ChannelMapping(new ElectrodePosition("E,3,4,3"), new ChannelId(7, 10)),
                new ChannelMapping(new ElectrodePosition("D,3,2,4"), new ChannelId(7, 11)),
                new ChannelMapping(new ElectrodePosition("E,3,3,1"), new ChannelId(7, 12)),
                new ChannelMapping(new ElectrodePosition("E,3,3,2"), new ChannelId(7, 13)),
                new ChannelMapping(new ElectrodePosition("E,3,4,1"), new ChannelId(7, 14)),
                new ChannelMapping(new ElectrodePosition("D,3,1,4"), new ChannelId(7, 15)),
                new ChannelMapping(new ElectrodePosition("E,3,2,2"), new ChannelId(7, 16)),
                new ChannelMapping(new ElectrodePosition("E,3,2,1"), new ChannelId(7, 17)),
                new ChannelMapping(new ElectrodePosition("E,3,1,1"), new ChannelId(7, 18)),
                new ChannelMapping(new ElectrodePosition("D,3,2,2"), new ChannelId(7, 19)),
                new ChannelMapping(new ElectrodePosition("E,3,2,3"), new ChannelId(7, 20)),
                new ChannelMapping(new ElectrodePosition("E,3,1,2"), new ChannelId(7, 21)),
                new ChannelMapping(new ElectrodePosition("E,3,1,3"), new ChannelId(7, 22)),
                new ChannelMapping(new ElectrodePosition("D,3,1,2"), new ChannelId(7, 23)),
                new ChannelMapping(new ElectrodePosition("E,3,3,4"), new ChannelId(7, 24)),
                new ChannelMapping(new ElectrodePosition("E,3,1,4"), new ChannelId(7, 25)),
                new ChannelMapping(new ElectrodePosition("E,3,2,4"), new ChannelId(7, 26)),
                new ChannelMapping(new ElectrodePosition("D,3,1,3"), new ChannelId(7, 27)),
                new ChannelMapping(new ElectrodePosition("F,2,3,3"), new ChannelId(7, 28)),
                new ChannelMapping(new ElectrodePosition("F,2,3,4"), new ChannelId(7, 29)),
                new ChannelMapping(new ElectrodePosition("F,2,4,4"), new ChannelId(7, 30)),
                new ChannelMapping(new ElectrodePosition("D,3,2,3"), new ChannelId(7, 31)),
                new ChannelMapping(new ElectrodePosition("F,2,3,2"), new ChannelId(7, 32)),
                new ChannelMapping(new ElectrodePosition("F,2,4,3"), new ChannelId(7, 33)),
                new ChannelMapping(new ElectrodePosition("F,2,4,2"), new ChannelId(7, 34)),
                new ChannelMapping(new ElectrodePosition("D,2,4,1"), new ChannelId(7, 35)),
                new ChannelMapping(new ElectrodePosition("F,2,2,1"), new ChannelId(7, 36)),
                new ChannelMapping(new ElectrodePosition("F,2,4,1"), new ChannelId(7, 37)),
                new ChannelMapping(new ElectrodePosition("F,2,3,1"), new ChannelId(7, 38)),
                new ChannelMapping(new ElectrodePosition("D,2,3,1"), new ChannelId(7, 39)),
                new ChannelMapping(new ElectrodePosition("F,2,1,2"), new ChannelId(7, 40)),
                new ChannelMapping(new ElectrodePosition("F,2,1,1"), new ChannelId(7, 41)),
                new ChannelMapping(new ElectrodePosition("F,2,2,2"), new ChannelId(7, 42)),
                new ChannelMapping(new ElectrodePosition("D,2,2,1"), new ChannelId(7, 43)),
                new ChannelMapping(new ElectrodePosition("F,2,1,4"), new ChannelId(7, 44)),
                new ChannelMapping(new ElectrodePosition("F,2,1,3"), new ChannelId(7, 45)),
                new ChannelMapping(new ElectrodePosition("F,2,2,3"), new ChannelId(7, 46)),
                new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(7, 47)),
                new ChannelMapping(new ElectrodePosition("D,2,3,3"), new ChannelId(7, 48)),
                new ChannelMapping(new ElectrodePosition("F,2,2,4"), new ChannelId(7, 49)),
                new ChannelMapping(new ElectrodePosition("E,3,4,4"), new ChannelId(7, 50)),
                new ChannelMapping(new ElectrodePosition("D,2,4,4"), new ChannelId(7, 51)),
                new ChannelMapping(new ElectrodePosition("D,2,3,2"), new ChannelId(7, 52)),
                new ChannelMapping(new ElectrodePosition("D,2,4,3"), new ChannelId(7, 53)),
                new ChannelMapping(new ElectrodePosition("D,2,4,2"), new ChannelId(7, 54)),
                new ChannelMapping(new ElectrodePosition("D,2,3,4"), new ChannelId(7, 55)),
                new ChannelMapping(new ElectrodePosition("E,2,4,2"), new ChannelId(7, 56)),
                new ChannelMapping(new ElectrodePosition("E,2,3,3"), new ChannelId(7, 57)),
                new ChannelMapping(new ElectrodePosition("E,2,4,3"), new ChannelId(7, 58)),
                new ChannelMapping(new ElectrodePosition("D,2,2,4"), new ChannelId(7, 59)),
                new ChannelMapping(new ElectrodePosition("E,2,3,1"), new ChannelId(7, 60)),
                new ChannelMapping(new ElectrodePosition("E,2,3,2"), new ChannelId(7, 61)),
                new ChannelMapping(new ElectrodePosition("E,2,4,1"), new ChannelId(7, 62)),
                new ChannelMapping(new ElectrodePosition("D,2,1,4"), new ChannelId(7, 63)),
                #endregion Amp7

                #region Amp8
                new ChannelMapping(new ElectrodePosition("D,5,1,2"), new ChannelId(8, 0)),
                new ChannelMapping(new ElectrodePosition("D,5,2,2"), new ChannelId(8, 1)),
                new ChannelMapping(new ElectrodePosition("D,4,4,2"), new ChannelId(8, 2)),
                new ChannelMapping(new ElectrodePosition("D,4,3,2"), new ChannelId(8, 3)),
                new ChannelMapping(new ElectrodePosition("F,4,3,3"), new ChannelId(8, 4)),
                new ChannelMapping(new ElectrodePosition("F,4,3,4"), new ChannelId(8, 5)),
                new ChannelMapping(new ElectrodePosition("F,4,4,4"), new ChannelId(8, 6)),
                new ChannelMapping(new ElectrodePosition("D,4,2,1"), new ChannelId(8, 7)),
                new ChannelMapping(new ElectrodePosition("F,4,3,2"), new ChannelId(8, 8)),
                new ChannelMapping(new ElectrodePosition("F,4,4,3"), new ChannelId(8, 9)),
                new ChannelMapping(new ElectrodePosition("F,4,4,2"), new ChannelId(8, 10)),
                new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(8, 11)),
                new ChannelMapping(new ElectrodePosition("F,4,2,1"), new ChannelId(8, 12)),
                new ChannelMapping(new ElectrodePosition("F,4,4,1"), new ChannelId(8, 13)),
                new ChannelMapping(new ElectrodePosition("F,4,3,1"), new ChannelId(8, 14)),
                new ChannelMapping(new ElectrodePosition("D,4,4,4"), new ChannelId(8, 15)),
                new ChannelMapping(new ElectrodePosition("F,4,1,2"), new ChannelId(8, 16)),
                new ChannelMapping(new ElectrodePosition("F,4,1,1"), new ChannelId(8, 17)),
                new ChannelMapping(new ElectrodePosition("F,4,2,2"), new ChannelId(8, 18)),
                new ChannelMapping(new ElectrodePosition("D,4,3,4"), new ChannelId(8, 19)),
                new ChannelMapping(new ElectrodePosition("F,4,1,4"), new ChannelId(8, 20)),
                new ChannelMapping(new ElectrodePosition("F,4,1,3"), new ChannelId(8, 21)),
                new ChannelMapping(new ElectrodePosition("F,4,2,3"), new ChannelId(8, 22)),
                new ChannelMapping(new ElectrodePosition("D,4,2,4"), new ChannelId(8, 23)),
                new ChannelMapping(new ElectrodePosition("E,4,4,3"), new ChannelId(8, 24)),
                new ChannelMapping(new ElectrodePosition("F,4,2,4"), new ChannelId(8, 25)),
                new ChannelMapping(new ElectrodePosition("E,4,3,3"), new ChannelId(8, 26)),
                new ChannelMapping(new ElectrodePosition("D,4,1,4"), new ChannelId(8, 27)),
                new ChannelMapping(new ElectrodePosition("E,4,4,1"), new ChannelId(8, 28)),
                new ChannelMapping(new ElectrodePosition("E,4,4,2"), new ChannelId(8, 29)),
                new ChannelMapping(new ElectrodePosition("E,4,3,2"), new ChannelId(8, 30)),
                new ChannelMapping(new ElectrodePosition("D,4,2,2"), new ChannelId(8, 31)),
                new ChannelMapping(new ElectrodePosition("E,4,1,1"), new ChannelId(8, 32)),
                new ChannelMapping(new ElectrodePosition("E,4,3,1"), new ChannelId(8, 33)),
                new ChannelMapping(new ElectrodePosition("E,4,2,1"), new ChannelId(8, 34)),
                new ChannelMapping(new ElectrodePosition("D,4,1,2"), new ChannelId(8, 35)),
                new ChannelMapping(new ElectrodePosition("E,4,1,3"), new ChannelId(8, 36)),
                new ChannelMapping(new ElectrodePosition("E,4,2,2"), new ChannelId(8, 37)),
                new ChannelMapping(new ElectrodePosition("E,4,1,2"), new ChannelId(8, 38)),
                new ChannelMapping(new ElectrodePosition("D,4,1,3"), new ChannelId(8, 39)),
                new ChannelMapping(new ElectrodePosition("E,4,2,4"), new ChannelId(8, 40)),
                new ChannelMapping(new ElectrodePosition("E,4,2,3"), new ChannelId(8, 41)),
                new ChannelMapping(new ElectrodePosition("E,4,1,4"), new ChannelId(8, 42)),
                new ChannelMapping(new ElectrodePosition("D,4,2,3"), new ChannelId(8, 43)),
                new ChannelMapping(new ElectrodePosition("D,3,4,3"), new ChannelId(8, 44)),
                new ChannelMapping(new ElectrodePosition("E,4,3,4"), new ChannelId(8, 45)),
                new ChannelMapping(new ElectrodePosition("E,4,4,4"), new ChannelId(8, 46)),
                new ChannelMapping(new ElectrodePosition("D,3,4,1"), new ChannelId(8, 47)),
                new ChannelMapping(new ElectrodePosition("F,3,3,3"), new ChannelId(8, 48)),
                new ChannelMapping(new ElectrodePosition("F,3,3,4"), new ChannelId(8, 49)),
                new ChannelMapping(new ElectrodePosition("F,3,4,4"), new ChannelId(8, 50)),
                new ChannelMapping(new ElectrodePosition("D,3,3,1"), new ChannelId(8, 51)),
                new ChannelMapping(new ElectrodePosition("F,3,3,2"), new ChannelId(8, 52)),
                new ChannelMapping(new ElectrodePosition("F,3,4,3"), new ChannelId(8, 53)),
                new ChannelMapping(new ElectrodePosition("F,3,4,2"), new ChannelId(8, 54)),
                new ChannelMapping(new ElectrodePosition("D,3,2,1"), new ChannelId(8, 55)),
                new ChannelMapping(new ElectrodePosition("F,3,2,1"), new ChannelId(8, 56)),
                new ChannelMapping(new ElectrodePosition("F,3,4,1"), new ChannelId(8, 57)),
                new ChannelMapping(new ElectrodePosition("F,3,3,1"), new ChannelId(8, 58)),
                new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(8, 59)),
                new ChannelMapping(new ElectrodePosition("F,3,1,2"), new ChannelId(8, 60)),
                new ChannelMapping(new ElectrodePosition("F,3,1,1"), new ChannelId(8, 61)),
                new ChannelMapping(new ElectrodePosition("F,3,2,2"), new ChannelId(8, 62)),
                new ChannelMapping(new ElectrodePosition("D,3,3,3"), new ChannelId(8, 63)),
                #endregion Amp8

                #region Amp9
                new ChannelMapping(new ElectrodePosition("F,6,4,4"), new ChannelId(9, 0)),
                new ChannelMapping(new ElectrodePosition("F,6,4,3"), new ChannelId(9, 1)),
                new ChannelMapping(new ElectrodePosition("F,6,3,3"), new ChannelId(9, 2)),
                new ChannelMapping(new ElectrodePosition("D,6,1,4"), new ChannelId(9, 3)),
                new ChannelMapping(new ElectrodePosition("F,6,4,2"), new ChannelId(9, 4)),
                new ChannelMapping(new ElectrodePosition("F,6,4,1"), new ChannelId(9, 5)),
                new ChannelMapping(new ElectrodePosition("F,6,3,2"), new ChannelId(9, 6)),
                new ChannelMapping(new ElectrodePosition("D,6,2,3"), new ChannelId(9, 7)),
                new ChannelMapping(new ElectrodePosition("F,6,3,1"), new ChannelId(9, 8)),
                new ChannelMapping(new ElectrodePosition("F,6,1,1"), new ChannelId(9, 9)),
                new ChannelMapping(new ElectrodePosition("F,6,2,1"), new ChannelId(9, 10)),
                new ChannelMapping(new ElectrodePosition("D,6,4,1"), new ChannelId(9, 11)),
                new ChannelMapping(new ElectrodePosition("F,6,2,2"), new ChannelId(9, 12)),
                new ChannelMapping(new ElectrodePosition("F,6,1,3"), new ChannelId(9, 13)),
                new ChannelMapping(new ElectrodePosition("F,6,1,2"), new ChannelId(9, 14)),
                new ChannelMapping(new ElectrodePosition("D,6,3,1"), new ChannelId(9, 15)),
                new ChannelMapping(new ElectrodePosition("F,6,2,3"), new ChannelId(9, 16)),
                new ChannelMapping(new ElectrodePosition("F,6,2,4"), new ChannelId(9, 17)),
                new ChannelMapping(new ElectrodePosition("F,6,1,4"), new ChannelId(9, 18)),
                new ChannelMapping(new ElectrodePosition("D,6,2,1"), new ChannelId(9, 19)),
                new ChannelMapping(new ElectrodePosition("D,6,1,3"), new ChannelId(9, 20)),
                new ChannelMapping(new ElectrodePosition("E,5,2,4"), new ChannelId(9, 21)),
                new ChannelMapping(new ElectrodePosition("E,5,1,4"), new ChannelId(9, 22)),
                new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(9, 23)),
                new ChannelMapping(new ElectrodePosition("E,5,3,4"), new ChannelId(9, 24)),
                new ChannelMapping(new ElectrodePosition("E,5,3,3"), new ChannelId(9, 25)),
                new ChannelMapping(new ElectrodePosition("E,5,4,4"), new ChannelId(9, 26)),
                new ChannelMapping(new ElectrodePosition("D,5,3,3"), new ChannelId(9, 27)),
                new ChannelMapping(new ElectrodePosition("E,5,4,3"), new ChannelId(9, 28)),
                new ChannelMapping(new ElectrodePosition("E,5,3,2"), new ChannelId(9, 29)),
                new ChannelMapping(new ElectrodePosition("E,5,4,2"), new ChannelId(9, 30)),
                new ChannelMapping(new ElectrodePosition("D,5,4,3"), new ChannelId(9, 31)),
                new ChannelMapping(new ElectrodePosition("E,5,4,1"), new ChannelId(9, 32)),
                new ChannelMapping(new ElectrodePosition("E,5,2,1"), new ChannelId(9, 33)),
                new ChannelMapping(new ElectrodePosition("E,5,3,1"), new ChannelId(9, 34)),
                new ChannelMapping(new ElectrodePosition("D,5,4,2"), new ChannelId(9, 35)),
                new ChannelMapping(new ElectrodePosition("E,5,1,1"), new ChannelId(9, 36)),
                new ChannelMapping(new ElectrodePosition("E,5,1,2"), new ChannelId(9, 37)),
                new ChannelMapping(new ElectrodePosition("E,5,2,2"), new ChannelId(9, 38)),
                new ChannelMapping(new ElectrodePosition("D,5,3,2"), new ChannelId(9, 39)),
                new ChannelMapping(new ElectrodePosition("E,5,1,3"), new ChannelId(9, 40)),
                new ChannelMapping(new ElectrodePosition("F,5,3,4"), new ChannelId(9, 41)),
                new ChannelMapping(new ElectrodePosition("E,5,2,3"), new ChannelId(9, 42)),
                new ChannelMapping(new ElectrodePosition("D,5,4,4"), new ChannelId(9, 43)),
                new ChannelMapping(new ElectrodePosition("F,5,4,4"), new ChannelId(9, 44)),
                new ChannelMapping(new ElectrodePosition("F,5,4,3"), new ChannelId(9, 45)),
                new ChannelMapping(new ElectrodePosition("F,5,3,3"), new ChannelId(9, 46)),
                new ChannelMapping(new ElectrodePosition("D,5,3,4"), new ChannelId(9, 47)),
                new ChannelMapping(new ElectrodePosition("F,5,4,2"), new ChannelId(9, 48)),
                new ChannelMapping(new ElectrodePosition("F,5,4,1"), new ChannelId(9, 49)),
                new ChannelMapping(new ElectrodePosition("F,5,3,2"), new ChannelId(9, 50)),
                new ChannelMapping(new ElectrodePosition("D,5,2,4"), new ChannelId(9, 51)),
                new ChannelMapping(new ElectrodePosition("F,5,3,1"), new ChannelId(9, 52)),
                new ChannelMapping(new ElectrodePosition("F,5,1,1"), new ChannelId(9, 53)),
                new ChannelMapping(new ElectrodePosition("F,5,2,1"), new ChannelId(9, 54)),
                new ChannelMapping(new ElectrodePosition("D,5,1,4"), new ChannelId(9, 55)),
                new ChannelMapping(new ElectrodePosition("F,5,2,2"), new ChannelId(9, 56)),
                new ChannelMapping(new ElectrodePosition("F,5,1,3"), new ChannelId(9, 57)),
                new ChannelMapping(new ElectrodePosition("F,5,1,2"), new ChannelId(9, 58)),
                new ChannelMapping(new ElectrodePosition("D,5,4,1"), new ChannelId(9, 59)),
                new ChannelMapping(new ElectrodePosition("F,5,2,3"), new ChannelId(9, 60)),
                new ChannelMapping(new ElectrodePosition("F,5,2,4"), new ChannelId(9, 61)),
                new ChannelMapping(new ElectrodePosition("F,5,1,4"), new ChannelId(9, 62)),
                new ChannelMapping(new ElectrodePosition("D,5,3,1"), new ChannelId(9, 63)),
                #endregion Amp9

                #region Amp10
                new ChannelMapping(new ElectrodePosition("E,7,3,2"), new ChannelId(10, 0)),
                new ChannelMapping(new ElectrodePosition("E,7,3,1"), new ChannelId(10, 1)),
                new ChannelMapping(new ElectrodePosition("E,7,4,1"), new ChannelId(10, 2)),
                new ChannelMapping(new ElectrodePosition("D,7,4,3"), new ChannelId(10, 3)),
                new ChannelMapping(new ElectrodePosition("E,7,2,1"), new ChannelId(10, 4)),
                new ChannelMapping(new ElectrodePosition("E,7,2,2"), new ChannelId(10, 5)),
                new ChannelMapping(new ElectrodePosition("E,7,1,1"), new ChannelId(10, 6)),
                new ChannelMapping(new ElectrodePosition("D,7,4,4"), new ChannelId(10, 7)),
                new ChannelMapping(new ElectrodePosition("E,7,1,2"), new ChannelId(10, 8)),
                new ChannelMapping(new ElectrodePosition("E,7,2,3"), new ChannelId(10, 9)),
                new ChannelMapping(new ElectrodePosition("E,7,1,3"), new ChannelId(10, 10)),
                new ChannelMapping(new ElectrodePosition("D,7,3,4"), new ChannelId(10, 11)),
                new ChannelMapping(new ElectrodePosition("D,7,2,2"), new ChannelId(10, 12)),
                new ChannelMapping(new ElectrodePosition("D,7,1,3"), new ChannelId(10, 13)),
                new ChannelMapping(new ElectrodePosition("D,7,1,2"), new ChannelId(10, 14)),
                new ChannelMapping(new ElectrodePosition("D,7,2,4"), new ChannelId(10, 15)),
                new ChannelMapping(new ElectrodePosition("D,7,2,3"), new ChannelId(10, 16)),
                new ChannelMapping(new ElectrodePosition("F,7,3,4"), new ChannelId(10, 17)),
                new ChannelMapping(new ElectrodePosition("E,6,1,4"), new ChannelId(10, 18)),
                new ChannelMapping(new ElectrodePosition("D,7,1,4"), new ChannelId(10, 19)),
                new ChannelMapping(new ElectrodePosition("F,7,4,4"), new ChannelId(10, 20)),
                new ChannelMapping(new ElectrodePosition("F,7,4,3"), new ChannelId(10, 21)),
                new ChannelMapping(new ElectrodePosition("F,7,3,3"), new ChannelId(10, 22)),
                new ChannelMapping(new ElectrodePosition("D,7,4,1"), new ChannelId(10, 23)),
                new ChannelMapping(new ElectrodePosition("F,7,4,2"), new ChannelId(10, 24)),
                new ChannelMapping(new ElectrodePosition("F,7,4,1"), new ChannelId(10, 25)),
                new ChannelMapping(new ElectrodePosition("F,7,3,2"), new ChannelId(10, 26)),
                new ChannelMapping(new ElectrodePosition("D,7,3,1"), new ChannelId(10, 27)),
                new ChannelMapping(new ElectrodePosition("F,7,3,1"), new ChannelId(10, 28)),
                new ChannelMapping(new ElectrodePosition("F,7,1,1"), new ChannelId(10, 29)),
                new ChannelMapping(new ElectrodePosition("F,7,2,1"), new ChannelId(10, 30)),
                new ChannelMapping(new ElectrodePosition("D,7,2,1"), new ChannelId(10, 31)),
                new ChannelMapping(new ElectrodePosition("F,7,2,2"), new ChannelId(10, 32)),
                new ChannelMapping(new ElectrodePosition("F,7,1,3"), new ChannelId(10, 33)),
                new ChannelMapping(new ElectrodePosition("F,7,1,2"), new ChannelId(10, 34)),
                new ChannelMapping(new ElectrodePosition("D,7,1,1"), new ChannelId(10, 35)),
                new ChannelMapping(new ElectrodePosition("F,7,2,3"), new ChannelId(10, 36)),
                new ChannelMapping(new ElectrodePosition("F,7,2,4"), new ChannelId(10, 37)),
                new ChannelMapping(new ElectrodePosition("F,7,1,4"), new ChannelId(10, 38)),
                new ChannelMapping(new ElectrodePosition("D,6,3,3"), new ChannelId(10, 39)),
                new ChannelMapping(new ElectrodePosition("E,6,2,4"), new ChannelId(10, 40)),
                new ChannelMapping(new ElectrodePosition("E,6,4,4"), new ChannelId(10, 41)),
                new ChannelMapping(new ElectrodePosition("E,6,3,4"), new ChannelId(10, 42)),
                new ChannelMapping(new ElectrodePosition("D,6,4,3"), new ChannelId(10, 43)),
                new ChannelMapping(new ElectrodePosition("E,6,3,3"), new ChannelId(10, 44)),
                new ChannelMapping(new ElectrodePosition("E,6,4,2"), new ChannelId(10, 45)),
                new ChannelMapping(new ElectrodePosition("E,6,4,3"), new ChannelId(10, 46)),
                new ChannelMapping(new ElectrodePosition("D,6,4,2"), new ChannelId(10, 47)),
                new ChannelMapping(new ElectrodePosition("E,6,3,2"), new ChannelId(10, 48)),
                new ChannelMapping(new ElectrodePosition("E,6,3,1"), new ChannelId(10, 49)),
                new ChannelMapping(new ElectrodePosition("E,6,4,1"), new ChannelId(10, 50)),
                new ChannelMapping(new ElectrodePosition("D,6,3,2"), new ChannelId(10, 51)),
                new ChannelMapping(new ElectrodePosition("E,6,2,1"), new ChannelId(10, 52)),
                new ChannelMapping(new ElectrodePosition("E,6,2,2"), new ChannelId(10, 53)),
                new ChannelMapping(new ElectrodePosition("E,6,1,1"), new ChannelId(10, 54)),
                new ChannelMapping(new ElectrodePosition("D,6,4,4"), new ChannelId(10, 55)),
                new ChannelMapping(new ElectrodePosition("E,6,1,2"), new ChannelId(10, 56)),
                new ChannelMapping(new ElectrodePosition("E,6,2,3"), new ChannelId(10, 57)),
                new ChannelMapping(new ElectrodePosition("E,6,1,3"), new ChannelId(10, 58)),
                new ChannelMapping(new ElectrodePosition("D,6,3,4"), new ChannelId(10, 59)),
                new ChannelMapping(new ElectrodePosition("D,6,2,2"), new ChannelId(10, 60)),
                new ChannelMapping(new ElectrodePosition("F,6,3,4"), new ChannelId(10, 61)),
                new ChannelMapping(new ElectrodePosition("D,6,1,2"), new ChannelId(10, 62)),
                new ChannelMapping(new ElectrodePosition("D,6,2,4"), new ChannelId(10, 63)),
                #endregion Amp10

                #region Amp11
                new ChannelMapping(new ElectrodePosition("D,4,3,1"), new ChannelId(11, 0)),
                new ChannelMapping(new ElectrodePosition("D,4,4,1"), new ChannelId(11, 1)),
                new ChannelMapping(new ElectrodePosition("D,5,2,1"), new ChannelId(11, 2)),
                new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(11, 3)),
                new ChannelMapping(new ElectrodePosition("D,5,1,3"), new ChannelId(11, 4)),
                new ChannelMapping(new ElectrodePosition("D,8,4,1"), new ChannelId(11, 5)),
                new ChannelMapping(new ElectrodePosition("D,5,2,3"), new ChannelId(11, 6)),
                new ChannelMapping(new ElectrodePosition("D,8,3,3"), new ChannelId(11, 7)),
                new ChannelMapping(new ElectrodePosition("D,8,3,1"), new ChannelId(11, 8)),
                new ChannelMapping(new ElectrodePosition("D,8,1,1"), new ChannelId(11, 9)),
                new ChannelMapping(new ElectrodePosition("D,8,2,1"), new ChannelId(11, 10)),
                new ChannelMapping(new ElectrodePosition("D,8,4,3"), new ChannelId(11, 11)),
                new ChannelMapping(new ElectrodePosition("E,8,1,4"), new ChannelId(11, 12)),
                new ChannelMapping(new ElectrodePosition("E,8,3,4"), new ChannelId(11, 13)),
                new ChannelMapping(new ElectrodePosition("E,8,2,4"), new ChannelId(11, 14)),
                new ChannelMapping(new ElectrodePosition("D,8,4,2"), new ChannelId(11, 15)),
                new ChannelMapping(new ElectrodePosition("E,8,4,4"), new ChannelId(11, 16)),
                new ChannelMapping(new ElectrodePosition("E,8,4,3"), new ChannelId(11, 17)),
                new ChannelMapping(new ElectrodePosition("E,8,3,3"), new ChannelId(11, 18)),
                new ChannelMapping(new ElectrodePosition("D,8,3,2"), new ChannelId(11, 19)),
                new ChannelMapping(new ElectrodePosition("E,8,4,2"), new ChannelId(11, 20)),
                new ChannelMapping(new ElectrodePosition("E,8,4,1"), new ChannelId(11, 21)),
                new ChannelMapping(new ElectrodePosition("E,8,3,2"), new ChannelId(11, 22)),
                new ChannelMapping(new ElectrodePosition("D,8,4,4"), new ChannelId(11, 23)),
                new ChannelMapping(new ElectrodePosition("E,8,3,1"), new ChannelId(11, 24)),
                new ChannelMapping(new ElectrodePosition("E,8,1,1"), new ChannelId(11, 25)),
                new ChannelMapping(new ElectrodePosition("E,8,2,1"), new ChannelId(11, 26)),
                new ChannelMapping(new ElectrodePosition("D,8,3,4"), new ChannelId(11, 27)),
                new ChannelMapping(new ElectrodePosition("E,8,2,2"), new ChannelId(11, 28)),
                new ChannelMapping(new ElectrodePosition("E,8,1,3"), new ChannelId(11, 29)),
                new ChannelMapping(new ElectrodePosition("E,8,1,2"), new ChannelId(11, 30)),
                new ChannelMapping(new ElectrodePosition("D,8,2,4"), new ChannelId(11, 31)),
                new ChannelMapping(new ElectrodePosition("E,8,2,3"), new ChannelId(11, 32)),
                new ChannelMapping(new ElectrodePosition("E,7,2,4"), new ChannelId(11, 33)),
                new ChannelMapping(new ElectrodePosition("E,7,1,4"), new ChannelId(11, 34)),
                new ChannelMapping(new ElectrodePosition("D,8,1,4"), new ChannelId(11, 35)),
                new ChannelMapping(new ElectrodePosition("E,7,3,4"), new ChannelId(11, 36)),
                new ChannelMapping(new ElectrodePosition("F,8,3,4"), new ChannelId(11, 37)),
                new ChannelMapping(new ElectrodePosition("E,7,4,4"), new ChannelId(11, 38)),
                new ChannelMapping(new ElectrodePosition("D,8,2,3"), new ChannelId(11, 39)),
                new ChannelMapping(new ElectrodePosition("F,8,4,4"), new ChannelId(11, 40)),
                new ChannelMapping(new ElectrodePosition("F,8,4,3"), new ChannelId(11, 41)),
                new ChannelMapping(new ElectrodePosition("F,8,3,3"), new ChannelId(11, 42)),
                new ChannelMapping(new ElectrodePosition("D,8,1,3"), new ChannelId(11, 43)),
                new ChannelMapping(new ElectrodePosition("F,8,4,2"), new ChannelId(11, 44)),
                new ChannelMapping(new ElectrodePosition("F,8,4,1"), new ChannelId(11, 45)),
                new ChannelMapping(new ElectrodePosition("F,8,3,2"), new ChannelId(11, 46)),
                new ChannelMapping(new ElectrodePosition("D,8,1,2"), new ChannelId(11, 47)),
                new ChannelMapping(new ElectrodePosition("F,8,3,1"), new ChannelId(11, 48)),
                new ChannelMapping(new ElectrodePosition("F,8,1,1"), new ChannelId(11, 49)),
                new ChannelMapping(new ElectrodePosition("F,8,2,1"), new ChannelId(11, 50)),
                new ChannelMapping(new ElectrodePosition("D,8,2,2"), new ChannelId(11, 51)),
                new ChannelMapping(new ElectrodePosition("F,8,2,2"), new ChannelId(11, 52)),
                new ChannelMapping(new ElectrodePosition("F,8,1,3"), new ChannelId(11, 53)),
                new ChannelMapping(new ElectrodePosition("F,8,1,2"), new ChannelId(11, 54)),
                new ChannelMapping(new ElectrodePosition("D,7,3,3"), new ChannelId(11, 55)),
                new ChannelMapping(new ElectrodePosition("F,8,2,3"), new ChannelId(11, 56)),
                new ChannelMapping(new ElectrodePosition("F,8,2,4"), new ChannelId(11, 57)),
                new ChannelMapping(new ElectrodePosition("F,8,1,4"), new ChannelId(11, 58)),
                new ChannelMapping(new ElectrodePosition("D,7,3,2"), new ChannelId(11, 59)),
                new ChannelMapping(new ElectrodePosition("E,7,3,3"), new ChannelId(11, 60)),
                new ChannelMapping(new ElectrodePosition("E,7,4,2"), new ChannelId(11, 61)),
                new ChannelMapping(new ElectrodePosition("E,7,4,3"), new ChannelId(11, 62)),
                new ChannelMapping(new ElectrodePosition("D,7,4,2"), new ChannelId(11, 63)),
                #endregion Amp11
            };
        } 
        #endregion
        
        /// <summary>
        /// A get-only auto-property, so it can be assigned only in the static constructor, which
        /// sets it exactly once. Every read returns the same PlateData instance. The first read of
        /// this property is what normally runs the static constructor, so that read bears the cost
        /// of building all 768 channel mappings and the 48 well geometries.
        /// </summary>
        public static PlateData PlateData { get;  }
    }
}
