/*
 * Builds a fixed description of a 96-well plate with one electrode per well and exposes it as a
 * single shared PlateData value. The static constructor assembles that value from three sources: a
 * hand-written table of channel mappings from BuildMappings, plate dimensions taken from
 * NinetySixWellImpedance, and fixed enum and string settings. Every well in rows A–H and columns
 * 1–12 appears twice in the table, each time bound to a different channel, so the table holds 192
 * entries. Nothing is computed when the value is read. Readers only read PlateData, and nothing in
 * the class changes it after construction.
 */
using System.Collections.Generic;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates
{
    /// <summary>
    /// The class is static, so the plate description exists as one shared value per application
    /// domain. It is internal, so only code in the same assembly can reach PlateData. The class has
    /// no instance state, so its whole behaviour is the one-time setup done in the static
    /// constructor.
    /// </summary>
    internal static class NinetySixWellImpedanceConductiveTech
    {
        /// <summary>
        /// The runtime runs this once, before the first access to PlateData, and guards it so that
        /// concurrent first readers all see one finished value. If BuildMappings,
        /// BuildPlateDimensions or the PlateData constructor throws here, the type is left
        /// unusable. Every later access to PlateData then throws TypeInitializationException, so a
        /// bad table entry shows up at the first read of PlateData and not where the table is
        /// written.
        /// </summary>
        static NinetySixWellImpedanceConductiveTech()
        {
            // The arguments are positional, so their order must match the PlateData constructor.
            // C# evaluates them left to right, so the mapping table is built before the dimensions
            // are requested. The dimensions come from NinetySixWellImpedance, so this plate shares
            // that geometry, and a change to that method changes this plate as well. The enum
            // values and the string are passed through as fixed settings.
            PlateData = new PlateData(
                PlateType.NinetySixWellImpedanceConductiveTech,
                BuildMappings(),
                NinetySixWellImpedance.BuildPlateDimensions(),
                PlateAvailability.AllSystems,
                MappingType.Physical,
                "TEMP_NEW_IMPEDANCE_96",
                PlateMod.Impedance);
        }

        /// <summary>
        /// This is a get-only auto-property assigned only in the static constructor, so every
        /// reader receives the same PlateData instance.
        /// </summary>
        public static PlateData PlateData { get; }

        #region Internals
        /// <summary>
        /// This is the radius of one electrode, given as a plain number with no unit attached in
        /// this class. The PlateData built above takes its dimensions from NinetySixWellImpedance,
        /// not from this value.
        /// </summary>
        private const double mcElectrodeRadius = 1;
        /// <summary>
        /// Twelve columns match the column numbers 1–12 that appear as the second field of each
        /// position string in the mapping table.
        /// </summary>
        private const int mcWellCols = 12;
        /// <summary>
        /// Eight rows match the row letters A–H in the first field of each position string. With
        /// twelve columns, this gives 8 × 12 = 96 wells.
        /// </summary>
        private const int mcWellRows = 8;
        /// <summary>
        /// One electrode row per well matches the third field of every position string in the
        /// table, which is always 1.
        /// </summary>
        private const int mcElectrodeRows = 1;
        /// <summary>
        /// One electrode column per well matches the fourth field of every position string, which
        /// is also always 1.
        /// </summary>
        private const int mcElectrodeColumns = 1;
        /// <summary>
        /// With a 1 × 1 electrode grid, each well has exactly one electrode position. The table
        /// still binds that single position to two channels.
        /// </summary>
        private const int mcElectrodesPerWell = 1;

        /// <summary>
        /// Returns the fixed table that binds each well position to a channel. It is private and
        /// called only from the static constructor, so the new list it builds is created once. Each
        /// ChannelId pairs a group value from 0 to 5 with an offset. Columns 1–2 go to group 0,
        /// columns 3–4 to group 1, and so on up to columns 11–12 in group 5. In integer division,
        /// group = (column − 1) / 2, so column 12 gives 11 / 2 = 5. Within a group, the 16 wells of
        /// its two columns take offsets 0, 4, … 60 in the order listed.
        /// </summary>
        private static IEnumerable<ChannelMapping> BuildMappings()
        {
            // The list has two halves of 96 entries that list the wells in the same order. The
            // second half repeats each well with its offset raised by 2, so every well maps to two
            // channels in the same group. For example, D,1 maps to (0, 0) and (0, 2), B,2 to (0,
            // 56) and (0, 58), and D,12 to (5, 60) and (5, 62). Together the halves fill every
            // even offset from 0 to 62 in each group exactly once, and no odd offset. The row
            // order within a column changes from column to column and follows no formula. An edit
            // to one half must therefore be repeated at the same position in the other half.
            return new List<ChannelMapping>
            {
                new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(0, 0)),
                new ChannelMapping(new ElectrodePosition("H,1,1,1"), new ChannelId(0, 4)),
                new ChannelMapping(new ElectrodePosition("G,1,1,1"), new ChannelId(0, 8)),
                new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 12)),
                new ChannelMapping(new ElectrodePosition("F,1,1,1"), new ChannelId(0, 16)),
                new ChannelMapping(new ElectrodePosition("E,1,1,1"), new ChannelId(0, 20)),
                new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 24)),
                new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 28)),
                new ChannelMapping(new ElectrodePosition("H,2,1,1"), new ChannelId(0, 32)),
                new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(0, 36)),
                new ChannelMapping(new ElectrodePosition("G,2,1,1"), new ChannelId(0, 40)),
                new ChannelMapping(new ElectrodePosition("F,2,1,1"), new ChannelId(0, 44)),
                new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(0, 48)),
                new ChannelMapping(new ElectrodePosition("E,2,1,1"), new ChannelId(0, 52)),
                new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(0, 56)),
                new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(0, 60)),
                new ChannelMapping(new ElectrodePosition("H,3,1,1"), new ChannelId(1, 0)),
                new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(1, 4)),
                new ChannelMapping(new ElectrodePosition("G,3,1,1"), new ChannelId(1, 8)),
                new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(1, 12)),
                new ChannelMapping(new ElectrodePosition("F,3,1,1"), new ChannelId(1, 16)),
                new ChannelMapping(new ElectrodePosition("E,3,1,1"), new ChannelId(1, 20)),
                new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(1, 24)),
                new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(1, 28)),
                new ChannelMapping(new ElectrodePosition("H,4,1,1"), new ChannelId(1, 32)),
                new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(1, 36)),
                new ChannelMapping(new ElectrodePosition("G,4,1,1"), new ChannelId(1, 40)),
                new ChannelMapping(new ElectrodePosition("F,4,1,1"), new ChannelId(1, 44)),
                new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(1, 48)),
                new ChannelMapping(new ElectrodePosition("E,4,1,1"), new ChannelId(1, 52)),
                new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(1, 56)),
                new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(1, 60)),
                new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(2, 0)),
                new ChannelMapping(new ElectrodePosition("H,5,1,1"), new ChannelId(2, 4)),
                new ChannelMapping(new ElectrodePosition("G,5,1,1"), new ChannelId(2, 8)),
                new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(2, 12)),
                new ChannelMapping(new ElectrodePosition("F,5,1,1"), new ChannelId(2, 16)),
                new ChannelMapping(new ElectrodePosition("E,5,1,1"), new ChannelId(2, 20)),
                new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(2, 24)),
                new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(2, 28)),
                new ChannelMapping(new ElectrodePosition("H,6,1,1"), new ChannelId(2, 32)),
                new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(2, 36)),
                new ChannelMapping(new ElectrodePosition("G,6,1,1"), new ChannelId(2, 40)),
                new ChannelMapping(new ElectrodePosition("F,6,1,1"), new ChannelId(2, 44)),
                new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(2, 48)),
                new ChannelMapping(new ElectrodePosition("E,6,1,1"), new ChannelId(2, 52)),
                new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(2, 56)),
                new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(2, 60)),
                new ChannelMapping(new ElectrodePosition("A,7,1,1"), new ChannelId(3, 0)),
                new ChannelMapping(new ElectrodePosition("B,7,1,1"), new ChannelId(3, 4)),
                new ChannelMapping(new ElectrodePosition("E,7,1,1"), new ChannelId(3, 8)),
                new ChannelMapping(new ElectrodePosition("C,7,1,1"), new ChannelId(3, 12)),
                new ChannelMapping(new ElectrodePosition("F,7,1,1"), new ChannelId(3, 16)),
                new ChannelMapping(new ElectrodePosition("G,7,1,1"), new ChannelId(3, 20)),
                new ChannelMapping(new ElectrodePosition("D,7,1,1"), new ChannelId(3, 24)),
                new ChannelMapping(new ElectrodePosition("H,7,1,1"), new ChannelId(3, 28)),
                new ChannelMapping(new ElectrodePosition("B,8,1,1"), new ChannelId(3, 32)),
                new ChannelMapping(new ElectrodePosition("A,8,1,1"), new ChannelId(3, 36)),
                new ChannelMapping(new ElectrodePosition("E,8,1,1"), new ChannelId(3, 40)),
                new ChannelMapping(new ElectrodePosition("F,8,1,1"), new ChannelId(3, 44)),
                new ChannelMapping(new ElectrodePosition("C,8,1,1"), new ChannelId(3, 48)),
                new ChannelMapping(new ElectrodePosition("G,8,1,1"), new ChannelId(3, 52)),
                new ChannelMapping(new ElectrodePosition("H,8,1,1"), new ChannelId(3, 56)),
                new ChannelMapping(new ElectrodePosition("D,8,1,1"), new ChannelId(3, 60)),
                new ChannelMapping(new ElectrodePosition("B,9,1,1"), new ChannelId(4, 0)),
                new ChannelMapping(new ElectrodePosition("A,9,1,1"), new ChannelId(4, 4)),
                new ChannelMapping(new ElectrodePosition("E,9,1,1"), new ChannelId(4, 8)),
                new ChannelMapping(new ElectrodePosition("C,9,1,1"), new ChannelId(4, 12)),
                new ChannelMapping(new ElectrodePosition("F,9,1,1"), new ChannelId(4, 16)),
                new ChannelMapping(new ElectrodePosition("G,9,1,1"), new ChannelId(4, 20)),
                new ChannelMapping(new ElectrodePosition("D,9,1,1"), new ChannelId(4, 24)),
                new ChannelMapping(new ElectrodePosition("H,9,1,1"), new ChannelId(4, 28)),
                new ChannelMapping(new ElectrodePosition("B,10,1,1"), new ChannelId(4, 32)),
                new ChannelMapping(new ElectrodePosition("A,10,1,1"), new ChannelId(4, 36)),
                new ChannelMapping(new ElectrodePosition("E,10,1,1"), new ChannelId(4, 40)),
                new ChannelMapping(new ElectrodePosition("F,10,1,1"), new ChannelId(4, 44)),
                new ChannelMapping(new ElectrodePosition("C,10,1,1"), new ChannelId(4, 48)),
                new ChannelMapping(new ElectrodePosition("G,10,1,1"), new ChannelId(4, 52)),
                new ChannelMapping(new ElectrodePosition("D,10,1,1"), new ChannelId(4, 56)),
                new ChannelMapping(new ElectrodePosition("H,10,1,1"), new ChannelId(4, 60)),
                new ChannelMapping(new ElectrodePosition("A,11,1,1"), new ChannelId(5, 0)),
                new ChannelMapping(new ElectrodePosition("B,11,1,1"), new ChannelId(5, 4)),
                new ChannelMapping(new ElectrodePosition("E,11,1,1"), new ChannelId(5, 8)),
                new ChannelMapping(new ElectrodePosition("C,11,1,1"), new ChannelId(5, 12)),
                new ChannelMapping(new ElectrodePosition("F,11,1,1"), new ChannelId(5, 16)),
                new ChannelMapping(new ElectrodePosition("G,11,1,1"), new ChannelId(5, 20)),
                new ChannelMapping(new ElectrodePosition("D,11,1,1"), new ChannelId(5, 24)),
                new ChannelMapping(new ElectrodePosition("H,11,1,1"), new ChannelId(5, 28)),
                new ChannelMapping(new ElectrodePosition("B,12,1,1"), new ChannelId(5, 32)),
                new ChannelMapping(new ElectrodePosition("A,12,1,1"), new ChannelId(5, 36)),
                new ChannelMapping(new ElectrodePosition("E,12,1,1"), new ChannelId(5, 40)),
                new ChannelMapping(new ElectrodePosition("F,12,1,1"), new ChannelId(5, 44)),
                new ChannelMapping(new ElectrodePosition("C,12,1,1"), new ChannelId(5, 48)),
                new ChannelMapping(new ElectrodePosition("G,12,1,1"), new ChannelId(5, 52)),
                new ChannelMapping(new ElectrodePosition("H,12,1,1"), new ChannelId(5, 56)),
                new ChannelMapping(new ElectrodePosition("D,12,1,1"), new ChannelId(5, 60)),

                new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(0, 2)),
                new ChannelMapping(new ElectrodePosition("H,1,1,1"), new ChannelId(0, 6)),
                new ChannelMapping(new ElectrodePosition("G,1,1,1"), new ChannelId(0, 10)),
                new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 14)),
                new ChannelMapping(new ElectrodePosition("F,1,1,1"), new ChannelId(0, 18)),
                new ChannelMapping(new ElectrodePosition("E,1,1,1"), new ChannelId(0, 22)),
                new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 26)),
                new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 30)),
                new ChannelMapping(new ElectrodePosition("H,2,1,1"), new ChannelId(0, 34)),
                new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(0, 38)),
                new ChannelMapping(new ElectrodePosition("G,2,1,1"), new ChannelId(0, 42)),
                new ChannelMapping(new ElectrodePosition("F,2,1,1"), new ChannelId(0, 46)),
                new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(0, 50)),
                new ChannelMapping(new ElectrodePosition("E,2,1,1"), new ChannelId(0, 54)),
                new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(0, 58)),
                new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(0, 62)),
                new ChannelMapping(new ElectrodePosition("H,3,1,1"), new ChannelId(1, 2)),
                new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(1, 6)),
                new ChannelMapping(new ElectrodePosition("G,3,1,1"), new ChannelId(1, 10)),
                new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(1, 14)),
                new ChannelMapping(new ElectrodePosition("F,3,1,1"), new ChannelId(1, 18)),
                new ChannelMapping(new ElectrodePosition("E,3,1,1"), new ChannelId(1, 22)),
                new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(1, 26)),
                new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(1, 30)),
                new ChannelMapping(new ElectrodePosition("H,4,1,1"), new ChannelId(1, 34)),
                new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(1, 38)),
                new ChannelMapping(new ElectrodePosition("G,4,1,1"), new ChannelId(1, 42)),
                new ChannelMapping(new ElectrodePosition("F,4,1,1"), new ChannelId(1, 46)),
                new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(1, 50)),
                new ChannelMapping(new ElectrodePosition("E,4,1,1"), new ChannelId(1, 54)),
                new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(1, 58)),
                new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(1, 62)),
                new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(2, 2)),
                new ChannelMapping(new ElectrodePosition("H,5,1,1"), new ChannelId(2, 6)),
                new ChannelMapping(new ElectrodePosition("G,5,1,1"), new ChannelId(2, 10)),
                new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(2, 14)),
                new ChannelMapping(new ElectrodePosition("F,5,1,1"), new ChannelId(2, 18)),
                new ChannelMapping(new ElectrodePosition("E,5,1,1"), new ChannelId(2, 22)),
                new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(2, 26)),
                new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(2, 30)),
                new ChannelMapping(new ElectrodePosition("H,6,1,1"), new ChannelId(2, 34)),
                new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(2, 38)),
                new ChannelMapping(new ElectrodePosition("G,6,1,1"), new ChannelId(2, 42)),
                new ChannelMapping(new ElectrodePosition("F,6,1,1"), new ChannelId(2, 46)),
                new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(2, 50)),
                new ChannelMapping(new ElectrodePosition("E,6,1,1"), new ChannelId(2, 54)),
                new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(2, 58)),
                new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(2, 62)),
                new ChannelMapping(new ElectrodePosition("A,7,1,1"), new ChannelId(3, 2)),
                new ChannelMapping(new ElectrodePosition("B,7,1,1"), new ChannelId(3, 6)),
                new ChannelMapping(new ElectrodePosition("E,7,1,1"), new ChannelId(3, 10)),
                new ChannelMapping(new ElectrodePosition("C,7,1,1"), new ChannelId(3, 14)),
                new ChannelMapping(new ElectrodePosition("F,7,1,1"), new ChannelId(3, 18)),
                new ChannelMapping(new ElectrodePosition("G,7,1,1"), new ChannelId(3, 22)),
                new ChannelMapping(new ElectrodePosition("D,7,1,1"), new ChannelId(3, 26)),
                new ChannelMapping(new ElectrodePosition("H,7,1,1"), new ChannelId(3, 30)),
                new ChannelMapping(new ElectrodePosition("B,8,1,1"), new ChannelId(3, 34)),
                new ChannelMapping(new ElectrodePosition("A,8,1,1"), new ChannelId(3, 38)),
                new ChannelMapping(new ElectrodePosition("E,8,1,1"), new ChannelId(3, 42)),
                new ChannelMapping(new ElectrodePosition("F,8,1,1"), new ChannelId(3, 46)),
                new ChannelMapping(new ElectrodePosition("C,8,1,1"), new ChannelId(3, 50)),
                new ChannelMapping(new ElectrodePosition("G,8,1,1"), new ChannelId(3, 54)),
                new ChannelMapping(new ElectrodePosition("H,8,1,1"), new ChannelId(3, 58)),
                new ChannelMapping(new ElectrodePosition("D,8,1,1"), new ChannelId(3, 62)),
                new ChannelMapping(new ElectrodePosition("B,9,1,1"), new ChannelId(4, 2)),
                new ChannelMapping(new ElectrodePosition("A,9,1,1"), new ChannelId(4, 6)),
                new ChannelMapping(new ElectrodePosition("E,9,1,1"), new ChannelId(4, 10)),
                new ChannelMapping(new ElectrodePosition("C,9,1,1"), new ChannelId(4, 14)),
                new ChannelMapping(new ElectrodePosition("F,9,1,1"), new ChannelId(4, 18)),
                new ChannelMapping(new ElectrodePosition("G,9,1,1"), new ChannelId(4, 22)),
                new ChannelMapping(new ElectrodePosition("D,9,1,1"), new ChannelId(4, 26)),
                new ChannelMapping(new ElectrodePosition("H,9,1,1"), new ChannelId(4, 30)),
                new ChannelMapping(new ElectrodePosition("B,10,1,1"), new ChannelId(4, 34)),
                new ChannelMapping(new ElectrodePosition("A,10,1,1"), new ChannelId(4, 38)),
                new ChannelMapping(new ElectrodePosition("E,10,1,1"), new ChannelId(4, 42)),
                new ChannelMapping(new ElectrodePosition("F,10,1,1"), new ChannelId(4, 46)),
                new ChannelMapping(new ElectrodePosition("C,10,1,1"), new ChannelId(4, 50)),
                new ChannelMapping(new ElectrodePosition("G,10,1,1"), new ChannelId(4, 54)),
                new ChannelMapping(new ElectrodePosition("D,10,1,1"), new ChannelId(4, 58)),
                new ChannelMapping(new ElectrodePosition("H,10,1,1"), new ChannelId(4, 62)),
                new ChannelMapping(new ElectrodePosition("A,11,1,1"), new ChannelId(5, 2)),
                new ChannelMapping(new ElectrodePosition("B,11,1,1"), new ChannelId(5, 6)),
                new ChannelMapping(new ElectrodePosition("E,11,1,1"), new ChannelId(5, 10)),
                new ChannelMapping(new ElectrodePosition("C,11,1,1"), new ChannelId(5, 14)),
                new ChannelMapping(new ElectrodePosition("F,11,1,1"), new ChannelId(5, 18)),
                new ChannelMapping(new ElectrodePosition("G,11,1,1"), new ChannelId(5, 22)),
                new ChannelMapping(new ElectrodePosition("D,11,1,1"), new ChannelId(5, 26)),
                new ChannelMapping(new ElectrodePosition("H,11,1,1"), new ChannelId(5, 30)),
                new ChannelMapping(new ElectrodePosition("B,12,1,1"), new ChannelId(5, 34)),
                new ChannelMapping(new ElectrodePosition("A,12,1,1"), new ChannelId(5, 38)),
                new ChannelMapping(new ElectrodePosition("E,12,1,1"), new ChannelId(5, 42)),
                new ChannelMapping(new ElectrodePosition("F,12,1,1"), new ChannelId(5, 46)),
                new ChannelMapping(new ElectrodePosition("C,12,1,1"), new ChannelId(5, 50)),
                new ChannelMapping(new ElectrodePosition("G,12,1,1"), new ChannelId(5, 54)),
                new ChannelMapping(new ElectrodePosition("H,12,1,1"), new ChannelId(5, 58)),
                new ChannelMapping(new ElectrodePosition("D,12,1,1"), new ChannelId(5, 62))
            };
        }
        #endregion
    }
}
