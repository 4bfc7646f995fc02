/*
 * Describes a 24-well plate as a single PlateData, built once in the static constructor from two
 * builders: a hard-coded table that pairs every electrode position with a channel id, and a
 * computed geometry. The geometry comes from BuildPlateDimensions, which lays the 4 by 6 wells out
 * around a zero centre and calls BuildElectrodeGeometrys once per well for its 4 by 4 electrode
 * offsets. No mutable state is shared between the builders. Each call returns newly built
 * collections, so calling a builder directly gives fresh objects, not the ones held inside
 * PlateData. The static constructor always runs before PlateData or either builder is first used.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Lorlato.Files.Electrodes.Plates
{
    /// <summary>
    /// Static holder for one plate layout. It cannot be instantiated, and every member is reached
    /// through the type name. The public constants are compile-time values, while PlateData is
    /// filled by the static constructor.
    /// </summary>
    internal static class TwentyFourWell
    {
        /// <summary>
        /// Number of well columns. The mapping table uses column numbers 1 to 6 in the second field
        /// of each position string. Six columns times four rows times sixteen electrodes gives the
        /// 384 entries of BuildTwentyFourWell.
        /// </summary>
        public const int WellCols = 6;
        /// <summary>
        /// Number of well rows. The mapping table uses the four row letters A to D in the first
        /// field of each position string.
        /// </summary>
        public const int WellRows = 4;
        /// <summary>
        /// Electrode rows per well. BuildPlateDimensions and BuildElectrodeGeometrys declare their
        /// own local constants with the same values, so changing this one alone does not change the
        /// geometry they build.
        /// </summary>
        public const int ElecRows = 4;
        /// <summary>
        /// Electrode columns per well. As with ElecRows, the geometry builders use their own local
        /// copies of this value rather than reading it.
        /// </summary>
        public const int ElecCols = 4;
        /// <summary>
        /// Get-only auto-property, so it can be assigned only in the static constructor and keeps
        /// the same instance for the lifetime of the type. Code that mutates the collections
        /// reachable from it will see those changes shared by every reader.
        /// </summary>
        public static PlateData PlateData { get; }
        /// <summary>
        /// Runs exactly once, before the first access to PlateData or a call to either builder.
        /// Reading the const fields does not trigger it, because constants are compiled into the
        /// calling code. If a builder throws here, every later use of the type fails with a
        /// TypeInitializationException, so edits to the table or the geometry must not throw.
        /// </summary>
        static TwentyFourWell()
        {
            // The availability argument ORs two PlateAvailability flags, so the plate is offered
            // under both. The named aMod argument likewise ORs two PlateMod flags. The mapping is
            // marked Physical, and the string literal is passed through unchanged. The mapping
            // list and the dimensions are built independently, and nothing here checks that they
            // describe the same wells.
            PlateData = new PlateData(
                    PlateType.TwentyFourWell,
                    BuildTwentyFourWell(),
                    BuildPlateDimensions(),
                    PlateAvailability.MaestroPro | PlateAvailability.MaestroEdge,
                    MappingType.Physical,
                    "M384-tMEA-24",
                    aMod: PlateMod.Transparent | PlateMod.EstimPlus);
        }

        /// <summary>
        /// Returns a new list of 384 mappings on every call, so callers may modify it without
        /// affecting PlateData. The entries fall into six groups of 64, one per well column. The
        /// first ChannelId value is the group, 0 to 5, and the second runs 0 to 63 within it. Each
        /// well takes 16 consecutive channels, so channel n of a group belongs to the (n / 16)th
        /// well of that group and to the (n % 16)th entry of the well's electrode order.
        /// </summary>
        public static List<ChannelMapping> BuildTwentyFourWell()
        {
            // Groups 0 to 2 (well columns 1 to 3) list wells in row order D, C, B, A, while groups
            // 3 to 5 (columns 4 to 6) use A, B, C, D. The two halves also use different,
            // non-raster electrode orders, but within each well all 16 electrode pairs from 1,1 to
            // 4,4 appear once. For example, ChannelId(3, 20) gives 20 / 16 = 1, the second well in
            // A-to-D order, which is B. Then 20 % 16 = 4 picks the fifth entry of the second-half
            // order, which is 3,3, giving "B,4,3,3". Entries must be edited one by one, since no
            // formula generates them.
            return new List<ChannelMapping> {
                new ChannelMapping(new ElectrodePosition("D,1,4,1"), new ChannelId(0, 0)),
                new ChannelMapping(new ElectrodePosition("D,1,2,1"), new ChannelId(0, 1)),
                new ChannelMapping(new ElectrodePosition("D,1,3,1"), new ChannelId(0, 2)),
                new ChannelMapping(new ElectrodePosition("D,1,1,1"), new ChannelId(0, 3)),
                new ChannelMapping(new ElectrodePosition("D,1,1,2"), new ChannelId(0, 4)),
                new ChannelMapping(new ElectrodePosition("D,1,1,3"), new ChannelId(0, 5)),
                new ChannelMapping(new ElectrodePosition("D,1,2,2"), new ChannelId(0, 6)),
                new ChannelMapping(new ElectrodePosition("D,1,2,3"), new ChannelId(0, 7)),
                new ChannelMapping(new ElectrodePosition("D,1,1,4"), new ChannelId(0, 8)),
                new ChannelMapping(new ElectrodePosition("D,1,3,3"), new ChannelId(0, 9)),
                new ChannelMapping(new ElectrodePosition("D,1,2,4"), new ChannelId(0, 10)),
                new ChannelMapping(new ElectrodePosition("D,1,3,4"), new ChannelId(0, 11)),
                new ChannelMapping(new ElectrodePosition("D,1,3,2"), new ChannelId(0, 12)),
                new ChannelMapping(new ElectrodePosition("D,1,4,3"), new ChannelId(0, 13)),
                new ChannelMapping(new ElectrodePosition("D,1,4,4"), new ChannelId(0, 14)),
                new ChannelMapping(new ElectrodePosition("D,1,4,2"), new ChannelId(0, 15)),
                new ChannelMapping(new ElectrodePosition("C,1,4,1"), new ChannelId(0, 16)),
                new ChannelMapping(new ElectrodePosition("C,1,2,1"), new ChannelId(0, 17)),
                new ChannelMapping(new ElectrodePosition("C,1,3,1"), new ChannelId(0, 18)),
                new ChannelMapping(new ElectrodePosition("C,1,1,1"), new ChannelId(0, 19)),
                new ChannelMapping(new ElectrodePosition("C,1,1,2"), new ChannelId(0, 20)),
                new ChannelMapping(new ElectrodePosition("C,1,1,3"), new ChannelId(0, 21)),
                new ChannelMapping(new ElectrodePosition("C,1,2,2"), new ChannelId(0, 22)),
                new ChannelMapping(new ElectrodePosition("C,1,2,3"), new ChannelId(0, 23)),
                new ChannelMapping(new ElectrodePosition("C,1,1,4"), new ChannelId(0, 24)),
                new ChannelMapping(new ElectrodePosition("C,1,3,3"), new ChannelId(0, 25)),
                new ChannelMapping(new ElectrodePosition("C,1,2,4"), new ChannelId(0, 26)),
                new ChannelMapping(new ElectrodePosition("C,1,3,4"), new ChannelId(0, 27)),
                new ChannelMapping(new ElectrodePosition("C,1,3,2"), new ChannelId(0, 28)),
                new ChannelMapping(new ElectrodePosition("C,1,4,3"), new ChannelId(0, 29)),
                new ChannelMapping(new ElectrodePosition("C,1,4,4"), new ChannelId(0, 30)),
                new ChannelMapping(new ElectrodePosition("C,1,4,2"), new ChannelId(0, 31)),
                new ChannelMapping(new ElectrodePosition("B,1,4,1"), new ChannelId(0, 32)),
                new ChannelMapping(new ElectrodePosition("B,1,2,1"), new ChannelId(0, 33)),
                new ChannelMapping(new ElectrodePosition("B,1,3,1"), new ChannelId(0, 34)),
                new ChannelMapping(new ElectrodePosition("B,1,1,1"), new ChannelId(0, 35)),
                new ChannelMapping(new ElectrodePosition("B,1,1,2"), new ChannelId(0, 36)),
                new ChannelMapping(new ElectrodePosition("B,1,1,3"), new ChannelId(0, 37)),
                new ChannelMapping(new ElectrodePosition("B,1,2,2"), new ChannelId(0, 38)),
                new ChannelMapping(new ElectrodePosition("B,1,2,3"), new ChannelId(0, 39)),
                new ChannelMapping(new ElectrodePosition("B,1,1,4"), new ChannelId(0, 40)),
                new ChannelMapping(new ElectrodePosition("B,1,3,3"), new ChannelId(0, 41)),
                new ChannelMapping(new ElectrodePosition("B,1,2,4"), new ChannelId(0, 42)),
                new ChannelMapping(new ElectrodePosition("B,1,3,4"), new ChannelId(0, 43)),
                new ChannelMapping(new ElectrodePosition("B,1,3,2"), new ChannelId(0, 44)),
                new ChannelMapping(new ElectrodePosition("B,1,4,3"), new ChannelId(0, 45)),
                new ChannelMapping(new ElectrodePosition("B,1,4,4"), new ChannelId(0, 46)),
                new ChannelMapping(new ElectrodePosition("B,1,4,2"), new ChannelId(0, 47)),
                new ChannelMapping(new ElectrodePosition("A,1,4,1"), new ChannelId(0, 48)),
                new ChannelMapping(new ElectrodePosition("A,1,2,1"), new ChannelId(0, 49)),
                new ChannelMapping(new ElectrodePosition("A,1,3,1"), new ChannelId(0, 50)),
                new ChannelMapping(new ElectrodePosition("A,1,1,1"), new ChannelId(0, 51)),
                new ChannelMapping(new ElectrodePosition("A,1,1,2"), new ChannelId(0, 52)),
                new ChannelMapping(new ElectrodePosition("A,1,1,3"), new ChannelId(0, 53)),
                new ChannelMapping(new ElectrodePosition("A,1,2,2"), new ChannelId(0, 54)),
                new ChannelMapping(new ElectrodePosition("A,1,2,3"), new ChannelId(0, 55)),
                new ChannelMapping(new ElectrodePosition("A,1,1,4"), new ChannelId(0, 56)),
                new ChannelMapping(new ElectrodePosition("A,1,3,3"), new ChannelId(0, 57)),
                new ChannelMapping(new ElectrodePosition("A,1,2,4"), new ChannelId(0, 58)),
                new ChannelMapping(new ElectrodePosition("A,1,3,4"), new ChannelId(0, 59)),
                new ChannelMapping(new ElectrodePosition("A,1,3,2"), new ChannelId(0, 60)),
                new ChannelMapping(new ElectrodePosition("A,1,4,3"), new ChannelId(0, 61)),
                new ChannelMapping(new ElectrodePosition("A,1,4,4"), new ChannelId(0, 62)),
                new ChannelMapping(new ElectrodePosition("A,1,4,2"), new ChannelId(0, 63)),
                new ChannelMapping(new ElectrodePosition("D,2,4,1"), new ChannelId(1, 0)),
                new ChannelMapping(new ElectrodePosition("D,2,2,1"), new ChannelId(1, 1)),
                new ChannelMapping(new ElectrodePosition("D,2,3,1"), new ChannelId(1, 2)),
                new ChannelMapping(new ElectrodePosition("D,2,1,1"), new ChannelId(1, 3)),
                new ChannelMapping(new ElectrodePosition("D,2,1,2"), new ChannelId(1, 4)),
                new ChannelMapping(new ElectrodePosition("D,2,1,3"), new ChannelId(1, 5)),
                new ChannelMapping(new ElectrodePosition("D,2,2,2"), new ChannelId(1, 6)),
                new ChannelMapping(new ElectrodePosition("D,2,2,3"), new ChannelId(1, 7)),
                new ChannelMapping(new ElectrodePosition("D,2,1,4"), new ChannelId(1, 8)),
                new ChannelMapping(new ElectrodePosition("D,2,3,3"), new ChannelId(1, 9)),
                new ChannelMapping(new ElectrodePosition("D,2,2,4"), new ChannelId(1, 10)),
                new ChannelMapping(new ElectrodePosition("D,2,3,4"), new ChannelId(1, 11)),
                new ChannelMapping(new ElectrodePosition("D,2,3,2"), new ChannelId(1, 12)),
                new ChannelMapping(new ElectrodePosition("D,2,4,3"), new ChannelId(1, 13)),
                new ChannelMapping(new ElectrodePosition("D,2,4,4"), new ChannelId(1, 14)),
                new ChannelMapping(new ElectrodePosition("D,2,4,2"), new ChannelId(1, 15)),
                new ChannelMapping(new ElectrodePosition("C,2,4,1"), new ChannelId(1, 16)),
                new ChannelMapping(new ElectrodePosition("C,2,2,1"), new ChannelId(1, 17)),
                new ChannelMapping(new ElectrodePosition("C,2,3,1"), new ChannelId(1, 18)),
                new ChannelMapping(new ElectrodePosition("C,2,1,1"), new ChannelId(1, 19)),
                new ChannelMapping(new ElectrodePosition("C,2,1,2"), new ChannelId(1, 20)),
                new ChannelMapping(new ElectrodePosition("C,2,1,3"), new ChannelId(1, 21)),
                new ChannelMapping(new ElectrodePosition("C,2,2,2"), new ChannelId(1, 22)),
                new ChannelMapping(new ElectrodePosition("C,2,2,3"), new ChannelId(1, 23)),
                new ChannelMapping(new ElectrodePosition("C,2,1,4"), new ChannelId(1, 24)),
                new ChannelMapping(new ElectrodePosition("C,2,3,3"), new ChannelId(1, 25)),
                new ChannelMapping(new ElectrodePosition("C,2,2,4"), new ChannelId(1, 26)),
                new ChannelMapping(new ElectrodePosition("C,2,3,4"), new ChannelId(1, 27)),
                new ChannelMapping(new ElectrodePosition("C,2,3,2"), new ChannelId(1, 28)),
                new ChannelMapping(new ElectrodePosition("C,2,4,3"), new ChannelId(1, 29)),
                new ChannelMapping(new ElectrodePosition("C,2,4,4"), new ChannelId(1, 30)),
                new ChannelMapping(new ElectrodePosition("C,2,4,2"), new ChannelId(1, 31)),
                new ChannelMapping(new ElectrodePosition("B,2,4,1"), new ChannelId(1, 32)),
                new ChannelMapping(new ElectrodePosition("B,2,2,1"), new ChannelId(1, 33)),
                new ChannelMapping(new ElectrodePosition("B,2,3,1"), new ChannelId(1, 34)),
                new ChannelMapping(new ElectrodePosition("B,2,1,1"), new ChannelId(1, 35)),
                new ChannelMapping(new ElectrodePosition("B,2,1,2"), new ChannelId(1, 36)),
                new ChannelMapping(new ElectrodePosition("B,2,1,3"), new ChannelId(1, 37)),
                new ChannelMapping(new ElectrodePosition("B,2,2,2"), new ChannelId(1, 38)),
                new ChannelMapping(new ElectrodePosition("B,2,2,3"), new ChannelId(1, 39)),
                new ChannelMapping(new ElectrodePosition("B,2,1,4"), new ChannelId(1, 40)),
                new ChannelMapping(new ElectrodePosition("B,2,3,3"), new ChannelId(1, 41)),
                new ChannelMapping(new ElectrodePosition("B,2,2,4"), new ChannelId(1, 42)),
                new ChannelMapping(new ElectrodePosition("B,2,3,4"), new ChannelId(1, 43)),
                new ChannelMapping(new ElectrodePosition("B,2,3,2"), new ChannelId(1, 44)),
                new ChannelMapping(new ElectrodePosition("B,2,4,3"), new ChannelId(1, 45)),
                new ChannelMapping(new ElectrodePosition("B,2,4,4"), new ChannelId(1, 46)),
                new ChannelMapping(new ElectrodePosition("B,2,4,2"), new ChannelId(1, 47)),
                new ChannelMapping(new ElectrodePosition("A,2,4,1"), new ChannelId(1, 48)),
                new ChannelMapping(new ElectrodePosition("A,2,2,1"), new ChannelId(1, 49)),
                new ChannelMapping(new ElectrodePosition("A,2,3,1"), new ChannelId(1, 50)),
                new ChannelMapping(new ElectrodePosition("A,2,1,1"), new ChannelId(1, 51)),
                new ChannelMapping(new ElectrodePosition("A,2,1,2"), new ChannelId(1, 52)),
                new ChannelMapping(new ElectrodePosition("A,2,1,3"), new ChannelId(1, 53)),
                new ChannelMapping(new ElectrodePosition("A,2,2,2"), new ChannelId(1, 54)),
                new ChannelMapping(new ElectrodePosition("A,2,2,3"), new ChannelId(1, 55)),
                new ChannelMapping(new ElectrodePosition("A,2,1,4"), new ChannelId(1, 56)),
                new ChannelMapping(new ElectrodePosition("A,2,3,3"), new ChannelId(1, 57)),
                new ChannelMapping(new ElectrodePosition("A,2,2,4"), new ChannelId(1, 58)),
                new ChannelMapping(new ElectrodePosition("A,2,3,4"), new ChannelId(1, 59)),
                new ChannelMapping(new ElectrodePosition("A,2,3,2"), new ChannelId(1, 60)),
                new ChannelMapping(new ElectrodePosition("A,2,4,3"), new ChannelId(1, 61)),
                new ChannelMapping(new ElectrodePosition("A,2,4,4"), new ChannelId(1, 62)),
                new ChannelMapping(new ElectrodePosition("A,2,4,2"), new ChannelId(1, 63)),
                new ChannelMapping(new ElectrodePosition("D,3,4,1"), new ChannelId(2, 0)),
                new ChannelMapping(new ElectrodePosition("D,3,2,1"), new ChannelId(2, 1)),
                new ChannelMapping(new ElectrodePosition("D,3,3,1"), new ChannelId(2, 2)),
                new ChannelMapping(new ElectrodePosition("D,3,1,1"), new ChannelId(2, 3)),
                new ChannelMapping(new ElectrodePosition("D,3,1,2"), new ChannelId(2, 4)),
                new ChannelMapping(new ElectrodePosition("D,3,1,3"), new ChannelId(2, 5)),
                new ChannelMapping(new ElectrodePosition("D,3,2,2"), new ChannelId(2, 6)),
                new ChannelMapping(new ElectrodePosition("D,3,2,3"), new ChannelId(2, 7)),
                new ChannelMapping(new ElectrodePosition("D,3,1,4"), new ChannelId(2, 8)),
                new ChannelMapping(new ElectrodePosition("D,3,3,3"), new ChannelId(2, 9)),
                new ChannelMapping(new ElectrodePosition("D,3,2,4"), new ChannelId(2, 10)),
                new ChannelMapping(new ElectrodePosition("D,3,3,4"), new ChannelId(2, 11)),
                new ChannelMapping(new ElectrodePosition("D,3,3,2"), new ChannelId(2, 12)),
                new ChannelMapping(new ElectrodePosition("D,3,4,3"), new ChannelId(2, 13)),
                new ChannelMapping(new ElectrodePosition("D,3,4,4"), new ChannelId(2, 14)),
                new ChannelMapping(new ElectrodePosition("D,3,4,2"), new ChannelId(2, 15)),
                new ChannelMapping(new ElectrodePosition("C,3,4,1"), new ChannelId(2, 16)),
                new ChannelMapping(new ElectrodePosition("C,3,2,1"), new ChannelId(2, 17)),
                new ChannelMapping(new ElectrodePosition("C,3,3,1"), new ChannelId(2, 18)),
                new ChannelMapping(new ElectrodePosition("C,3,1,1"), new ChannelId(2, 19)),
                new ChannelMapping(new ElectrodePosition("C,3,1,2"), new ChannelId(2, 20)),
                new ChannelMapping(new ElectrodePosition("C,3,1,3"), new ChannelId(2, 21)),
                new ChannelMapping(new ElectrodePosition("C,3,2,2"), new ChannelId(2, 22)),
                new ChannelMapping(new ElectrodePosition("C,3,2,3"), new ChannelId(2, 23)),
                new ChannelMapping(new ElectrodePosition("C,3,1,4"), new ChannelId(2, 24)),
                new ChannelMapping(new ElectrodePosition("C,3,3,3"), new ChannelId(2, 25)),
                new ChannelMapping(new ElectrodePosition("C,3,2,4"), new ChannelId(2, 26)),
                new ChannelMapping(new ElectrodePosition("C,3,3,4"), new ChannelId(2, 27)),
                new ChannelMapping(new ElectrodePosition("C,3,3,2"), new ChannelId(2, 28)),
                new ChannelMapping(new ElectrodePosition("C,3,4,3"), new ChannelId(2, 29)),
                new ChannelMapping(new ElectrodePosition("C,3,4,4"), new ChannelId(2, 30)),
                new ChannelMapping(new ElectrodePosition("C,3,4,2"), new ChannelId(2, 31)),
                new ChannelMapping(new ElectrodePosition("B,3,4,1"), new ChannelId(2, 32)),
                new ChannelMapping(new ElectrodePosition("B,3,2,1"), new ChannelId(2, 33)),
                new ChannelMapping(new ElectrodePosition("B,3,3,1"), new ChannelId(2, 34)),
                new ChannelMapping(new ElectrodePosition("B,3,1,1"), new ChannelId(2, 35)),
                new ChannelMapping(new ElectrodePosition("B,3,1,2"), new ChannelId(2, 36)),
                new ChannelMapping(new ElectrodePosition("B,3,1,3"), new ChannelId(2, 37)),
                new ChannelMapping(new ElectrodePosition("B,3,2,2"), new ChannelId(2, 38)),
                new ChannelMapping(new ElectrodePosition("B,3,2,3"), new ChannelId(2, 39)),
                new ChannelMapping(new ElectrodePosition("B,3,1,4"), new ChannelId(2, 40)),
                new ChannelMapping(new ElectrodePosition("B,3,3,3"), new ChannelId(2, 41)),
                new ChannelMapping(new ElectrodePosition("B,3,2,4"), new ChannelId(2, 42)),
                new ChannelMapping(new ElectrodePosition("B,3,3,4"), new ChannelId(2, 43)),
                new ChannelMapping(new ElectrodePosition("B,3,3,2"), new ChannelId(2, 44)),
                new ChannelMapping(new ElectrodePosition("B,3,4,3"), new ChannelId(2, 45)),
                new ChannelMapping(new ElectrodePosition("B,3,4,4"), new ChannelId(2, 46)),
                new ChannelMapping(new ElectrodePosition("B,3,4,2"), new ChannelId(2, 47)),
                new ChannelMapping(new ElectrodePosition("A,3,4,1"), new ChannelId(2, 48)),
                new ChannelMapping(new ElectrodePosition("A,3,2,1"), new ChannelId(2, 49)),
                new ChannelMapping(new ElectrodePosition("A,3,3,1"), new ChannelId(2, 50)),
                new ChannelMapping(new ElectrodePosition("A,3,1,1"), new ChannelId(2, 51)),
                new ChannelMapping(new ElectrodePosition("A,3,1,2"), new ChannelId(2, 52)),
                new ChannelMapping(new ElectrodePosition("A,3,1,3"), new ChannelId(2, 53)),
                new ChannelMapping(new ElectrodePosition("A,3,2,2"), new ChannelId(2, 54)),
                new ChannelMapping(new ElectrodePosition("A,3,2,3"), new ChannelId(2, 55)),
                new ChannelMapping(new ElectrodePosition("A,3,1,4"), new ChannelId(2, 56)),
                new ChannelMapping(new ElectrodePosition("A,3,3,3"), new ChannelId(2, 57)),
                new ChannelMapping(new ElectrodePosition("A,3,2,4"), new ChannelId(2, 58)),
                new ChannelMapping(new ElectrodePosition("A,3,3,4"), new ChannelId(2, 59)),
                new ChannelMapping(new ElectrodePosition("A,3,3,2"), new ChannelId(2, 60)),
                new ChannelMapping(new ElectrodePosition("A,3,4,3"), new ChannelId(2, 61)),
                new ChannelMapping(new ElectrodePosition("A,3,4,4"), new ChannelId(2, 62)),
                new ChannelMapping(new ElectrodePosition("A,3,4,2"), new ChannelId(2, 63)),
                new ChannelMapping(new ElectrodePosition("A,4,1,4"), new ChannelId(3, 0)),
                new ChannelMapping(new ElectrodePosition("A,4,1,2"), new ChannelId(3, 1)),
                new ChannelMapping(new ElectrodePosition("A,4,1,3"), new ChannelId(3, 2)),
                new ChannelMapping(new ElectrodePosition("A,4,1,1"), new ChannelId(3, 3)),
                new ChannelMapping(new ElectrodePosition("A,4,3,3"), new ChannelId(3, 4)),
                new ChannelMapping(new ElectrodePosition("A,4,2,3"), new ChannelId(3, 5)),
                new ChannelMapping(new ElectrodePosition("A,4,3,4"), new ChannelId(3, 6)),
                new ChannelMapping(new ElectrodePosition("A,4,2,4"), new ChannelId(3, 7)),
                new ChannelMapping(new ElectrodePosition("A,4,4,2"), new ChannelId(3, 8)),
                new ChannelMapping(new ElectrodePosition("A,4,4,3"), new ChannelId(3, 9)),
                new ChannelMapping(new ElectrodePosition("A,4,3,2"), new ChannelId(3, 10)),
                new ChannelMapping(new ElectrodePosition("A,4,4,4"), new ChannelId(3, 11)),
                new ChannelMapping(new ElectrodePosition("A,4,2,1"), new ChannelId(3, 12)),
                new ChannelMapping(new ElectrodePosition("A,4,4,1"), new ChannelId(3, 13)),
                new ChannelMapping(new ElectrodePosition("A,4,3,1"), new ChannelId(3, 14)),
                new ChannelMapping(new ElectrodePosition("A,4,2,2"), new ChannelId(3, 15)),
                new ChannelMapping(new ElectrodePosition("B,4,1,4"), new ChannelId(3, 16)),
                new ChannelMapping(new ElectrodePosition("B,4,1,2"), new ChannelId(3, 17)),
                new ChannelMapping(new ElectrodePosition("B,4,1,3"), new ChannelId(3, 18)),
                new ChannelMapping(new ElectrodePosition("B,4,1,1"), new ChannelId(3, 19)),
                new ChannelMapping(new ElectrodePosition("B,4,3,3"), new ChannelId(3, 20)),
                new ChannelMapping(new ElectrodePosition("B,4,2,3"), new ChannelId(3, 21)),
                new ChannelMapping(new ElectrodePosition("B,4,3,4"), new ChannelId(3, 22)),
                new ChannelMapping(new ElectrodePosition("B,4,2,4"), new ChannelId(3, 23)),
                new ChannelMapping(new ElectrodePosition("B,4,4,2"), new ChannelId(3, 24)),
                new ChannelMapping(new ElectrodePosition("B,4,4,3"), new ChannelId(3, 25)),
                new ChannelMapping(new ElectrodePosition("B,4,3,2"), new ChannelId(3, 26)),
                new ChannelMapping(new ElectrodePosition("B,4,4,4"), new ChannelId(3, 27)),
                new ChannelMapping(new ElectrodePosition("B,4,2,1"), new ChannelId(3, 28)),
                new ChannelMapping(new ElectrodePosition("B,4,4,1"), new ChannelId(3, 29)),
                new ChannelMapping(new ElectrodePosition("B,4,3,1"), new ChannelId(3, 30)),
                new ChannelMapping(new ElectrodePosition("B,4,2,2"), new ChannelId(3, 31)),
                new ChannelMapping(new ElectrodePosition("C,4,1,4"), new ChannelId(3, 32)),
                new ChannelMapping(new ElectrodePosition("C,4,1,2"), new ChannelId(3, 33)),
                new ChannelMapping(new ElectrodePosition("C,4,1,3"), new ChannelId(3, 34)),
                new ChannelMapping(new ElectrodePosition("C,4,1,1"), new ChannelId(3, 35)),
                new ChannelMapping(new ElectrodePosition("C,4,3,3"), new ChannelId(3, 36)),
                new ChannelMapping(new ElectrodePosition("C,4,2,3"), new ChannelId(3, 37)),
                new ChannelMapping(new ElectrodePosition("C,4,3,4"), new ChannelId(3, 38)),
                new ChannelMapping(new ElectrodePosition("C,4,2,4"), new ChannelId(3, 39)),
                new ChannelMapping(new ElectrodePosition("C,4,4,2"), new ChannelId(3, 40)),
                new ChannelMapping(new ElectrodePosition("C,4,4,3"), new ChannelId(3, 41)),
                new ChannelMapping(new ElectrodePosition("C,4,3,2"), new ChannelId(3, 42)),
                new ChannelMapping(new ElectrodePosition("C,4,4,4"), new ChannelId(3, 43)),
                new ChannelMapping(new ElectrodePosition("C,4,2,1"), new ChannelId(3, 44)),
                new ChannelMapping(new ElectrodePosition("C,4,4,1"), new ChannelId(3, 45)),
                new ChannelMapping(new ElectrodePosition("C,4,3,1"), new ChannelId(3, 46)),
                new ChannelMapping(new ElectrodePosition("C,4,2,2"), new ChannelId(3, 47)),
                new ChannelMapping(new ElectrodePosition("D,4,1,4"), new ChannelId(3, 48)),
                new ChannelMapping(new ElectrodePosition("D,4,1,2"), new ChannelId(3, 49)),
                new ChannelMapping(new ElectrodePosition("D,4,1,3"), new ChannelId(3, 50)),
                new ChannelMapping(new ElectrodePosition("D,4,1,1"), new ChannelId(3, 51)),
                new ChannelMapping(new ElectrodePosition("D,4,3,3"), new ChannelId(3, 52)),
                new ChannelMapping(new ElectrodePosition("D,4,2,3"), new ChannelId(3, 53)),
                new ChannelMapping(new ElectrodePosition("D,4,3,4"), new ChannelId(3, 54)),
                new ChannelMapping(new ElectrodePosition("D,4,2,4"), new ChannelId(3, 55)),
                new ChannelMapping(new ElectrodePosition("D,4,4,2"), new ChannelId(3, 56)),
                new ChannelMapping(new ElectrodePosition("D,4,4,3"), new ChannelId(3, 57)),
                new ChannelMapping(new ElectrodePosition("D,4,3,2"), new ChannelId(3, 58)),
                new ChannelMapping(new ElectrodePosition("D,4,4,4"), new ChannelId(3, 59)),
                new ChannelMapping(new ElectrodePosition("D,4,2,1"), new ChannelId(3, 60)),
                new ChannelMapping(new ElectrodePosition("D,4,4,1"), new ChannelId(3, 61)),
                new ChannelMapping(new ElectrodePosition("D,4,3,1"), new ChannelId(3, 62)),
                new ChannelMapping(new ElectrodePosition("D,4,2,2"), new ChannelId(3, 63)),
                new ChannelMapping(new ElectrodePosition("A,5,1,4"), new ChannelId(4, 0)),
                new ChannelMapping(new ElectrodePosition("A,5,1,2"), new ChannelId(4, 1)),
                new ChannelMapping(new ElectrodePosition("A,5,1,3"), new ChannelId(4, 2)),
                new ChannelMapping(new ElectrodePosition("A,5,1,1"), new ChannelId(4, 3)),
                new ChannelMapping(new ElectrodePosition("A,5,3,3"), new ChannelId(4, 4)),
                new ChannelMapping(new ElectrodePosition("A,5,2,3"), new ChannelId(4, 5)),
                new ChannelMapping(new ElectrodePosition("A,5,3,4"), new ChannelId(4, 6)),
                new ChannelMapping(new ElectrodePosition("A,5,2,4"), new ChannelId(4, 7)),
                new ChannelMapping(new ElectrodePosition("A,5,4,2"), new ChannelId(4, 8)),
                new ChannelMapping(new ElectrodePosition("A,5,4,3"), new ChannelId(4, 9)),
                new ChannelMapping(new ElectrodePosition("A,5,3,2"), new ChannelId(4, 10)),
                new ChannelMapping(new ElectrodePosition("A,5,4,4"), new ChannelId(4, 11)),
                new ChannelMapping(new ElectrodePosition("A,5,2,1"), new ChannelId(4, 12)),
                new ChannelMapping(new ElectrodePosition("A,5,4,1"), new ChannelId(4, 13)),
                new ChannelMapping(new ElectrodePosition("A,5,3,1"), new ChannelId(4, 14)),
                new ChannelMapping(new ElectrodePosition("A,5,2,2"), new ChannelId(4, 15)),
                new ChannelMapping(new ElectrodePosition("B,5,1,4"), new ChannelId(4, 16)),
                new ChannelMapping(new ElectrodePosition("B,5,1,2"), new ChannelId(4, 17)),
                new ChannelMapping(new ElectrodePosition("B,5,1,3"), new ChannelId(4, 18)),
                new ChannelMapping(new ElectrodePosition("B,5,1,1"), new ChannelId(4, 19)),
                new ChannelMapping(new ElectrodePosition("B,5,3,3"), new ChannelId(4, 20)),
                new ChannelMapping(new ElectrodePosition("B,5,2,3"), new ChannelId(4, 21)),
                new ChannelMapping(new ElectrodePosition("B,5,3,4"), new ChannelId(4, 22)),
                new ChannelMapping(new ElectrodePosition("B,5,2,4"), new ChannelId(4, 23)),
                new ChannelMapping(new ElectrodePosition("B,5,4,2"), new ChannelId(4, 24)),
                new ChannelMapping(new ElectrodePosition("B,5,4,3"), new ChannelId(4, 25)),
                new ChannelMapping(new ElectrodePosition("B,5,3,2"), new ChannelId(4, 26)),
                new ChannelMapping(new ElectrodePosition("B,5,4,4"), new ChannelId(4, 27)),
                new ChannelMapping(new ElectrodePosition("B,5,2,1"), new ChannelId(4, 28)),
                new ChannelMapping(new ElectrodePosition("B,5,4,1"), new ChannelId(4, 29)),
                new ChannelMapping(new ElectrodePosition("B,5,3,1"), new ChannelId(4, 30)),
                new ChannelMapping(new ElectrodePosition("B,5,2,2"), new ChannelId(4, 31)),
                new ChannelMapping(new ElectrodePosition("C,5,1,4"), new ChannelId(4, 32)),
                new ChannelMapping(new ElectrodePosition("C,5,1,2"), new ChannelId(4, 33)),
                new ChannelMapping(new ElectrodePosition("C,5,1,3"), new ChannelId(4, 34)),
                new ChannelMapping(new ElectrodePosition("C,5,1,1"), new ChannelId(4, 35)),
                new ChannelMapping(new ElectrodePosition("C,5,3,3"), new ChannelId(4, 36)),
                new ChannelMapping(new ElectrodePosition("C,5,2,3"), new ChannelId(4, 37)),
                new ChannelMapping(new ElectrodePosition("C,5,3,4"), new ChannelId(4, 38)),
                new ChannelMapping(new ElectrodePosition("C,5,2,4"), new ChannelId(4, 39)),
                new ChannelMapping(new ElectrodePosition("C,5,4,2"), new ChannelId(4, 40)),
                new ChannelMapping(new ElectrodePosition("C,5,4,3"), new ChannelId(4, 41)),
                new ChannelMapping(new ElectrodePosition("C,5,3,2"), new ChannelId(4, 42)),
                new ChannelMapping(new ElectrodePosition("C,5,4,4"), new ChannelId(4, 43)),
                new ChannelMapping(new ElectrodePosition("C,5,2,1"), new ChannelId(4, 44)),
                new ChannelMapping(new ElectrodePosition("C,5,4,1"), new ChannelId(4, 45)),
                new ChannelMapping(new ElectrodePosition("C,5,3,1"), new ChannelId(4, 46)),
                new ChannelMapping(new ElectrodePosition("C,5,2,2"), new ChannelId(4, 47)),
                new ChannelMapping(new ElectrodePosition("D,5,1,4"), new ChannelId(4, 48)),
                new ChannelMapping(new ElectrodePosition("D,5,1,2"), new ChannelId(4, 49)),
                new ChannelMapping(new ElectrodePosition("D,5,1,3"), new ChannelId(4, 50)),
                new ChannelMapping(new ElectrodePosition("D,5,1,1"), new ChannelId(4, 51)),
                new ChannelMapping(new ElectrodePosition("D,5,3,3"), new ChannelId(4, 52)),
                new ChannelMapping(new ElectrodePosition("D,5,2,3"), new ChannelId(4, 53)),
                new ChannelMapping(new ElectrodePosition("D,5,3,4"), new ChannelId(4, 54)),
                new ChannelMapping(new ElectrodePosition("D,5,2,4"), new ChannelId(4, 55)),
                new ChannelMapping(new ElectrodePosition("D,5,4,2"), new ChannelId(4, 56)),
                new ChannelMapping(new ElectrodePosition("D,5,4,3"), new ChannelId(4, 57)),
                new ChannelMapping(new ElectrodePosition("D,5,3,2"), new ChannelId(4, 58)),
                new ChannelMapping(new ElectrodePosition("D,5,4,4"), new ChannelId(4, 59)),
                new ChannelMapping(new ElectrodePosition("D,5,2,1"), new ChannelId(4, 60)),
                new ChannelMapping(new ElectrodePosition("D,5,4,1"), new ChannelId(4, 61)),
                new ChannelMapping(new ElectrodePosition("D,5,3,1"), new ChannelId(4, 62)),
                new ChannelMapping(new ElectrodePosition("D,5,2,2"), new ChannelId(4, 63)),
                new ChannelMapping(new ElectrodePosition("A,6,1,4"), new ChannelId(5, 0)),
                new ChannelMapping(new ElectrodePosition("A,6,1,2"), new ChannelId(5, 1)),
                new ChannelMapping(new ElectrodePosition("A,6,1,3"), new ChannelId(5, 2)),
                new ChannelMapping(new ElectrodePosition("A,6,1,1"), new ChannelId(5, 3)),
                new ChannelMapping(new ElectrodePosition("A,6,3,3"), new ChannelId(5, 4)),
                new ChannelMapping(new ElectrodePosition("A,6,2,3"), new ChannelId(5, 5)),
                new ChannelMapping(new ElectrodePosition("A,6,3,4"), new ChannelId(5, 6)),
                new ChannelMapping(new ElectrodePosition("A,6,2,4"), new ChannelId(5, 7)),
                new ChannelMapping(new ElectrodePosition("A,6,4,2"), new ChannelId(5, 8)),
                new ChannelMapping(new ElectrodePosition("A,6,4,3"), new ChannelId(5, 9)),
                new ChannelMapping(new ElectrodePosition("A,6,3,2"), new ChannelId(5, 10)),
                new ChannelMapping(new ElectrodePosition("A,6,4,4"), new ChannelId(5, 11)),
                new ChannelMapping(new ElectrodePosition("A,6,2,1"), new ChannelId(5, 12)),
                new ChannelMapping(new ElectrodePosition("A,6,4,1"), new ChannelId(5, 13)),
                new ChannelMapping(new ElectrodePosition("A,6,3,1"), new ChannelId(5, 14)),
                new ChannelMapping(new ElectrodePosition("A,6,2,2"), new ChannelId(5, 15)),
                new ChannelMapping(new ElectrodePosition("B,6,1,4"), new ChannelId(5, 16)),
                new ChannelMapping(new ElectrodePosition("B,6,1,2"), new ChannelId(5, 17)),
                new ChannelMapping(new ElectrodePosition("B,6,1,3"), new ChannelId(5, 18)),
                new ChannelMapping(new ElectrodePosition("B,6,1,1"), new ChannelId(5, 19)),
                new ChannelMapping(new ElectrodePosition("B,6,3,3"), new ChannelId(5, 20)),
                new ChannelMapping(new ElectrodePosition("B,6,2,3"), new ChannelId(5, 21)),
                new ChannelMapping(new ElectrodePosition("B,6,3,4"), new ChannelId(5, 22)),
                new ChannelMapping(new ElectrodePosition("B,6,2,4"), new ChannelId(5, 23)),
                new ChannelMapping(new ElectrodePosition("B,6,4,2"), new ChannelId(5, 24)),
                new ChannelMapping(new ElectrodePosition("B,6,4,3"), new ChannelId(5, 25)),
                new ChannelMapping(new ElectrodePosition("B,6,3,2"), new ChannelId(5, 26)),
                new ChannelMapping(new ElectrodePosition("B,6,4,4"), new ChannelId(5, 27)),
                new ChannelMapping(new ElectrodePosition("B,6,2,1"), new ChannelId(5, 28)),
                new ChannelMapping(new ElectrodePosition("B,6,4,1"), new ChannelId(5, 29)),
                new ChannelMapping(new ElectrodePosition("B,6,3,1"), new ChannelId(5, 30)),
                new ChannelMapping(new ElectrodePosition("B,6,2,2"), new ChannelId(5, 31)),
                new ChannelMapping(new ElectrodePosition("C,6,1,4"), new ChannelId(5, 32)),
                new ChannelMapping(new ElectrodePosition("C,6,1,2"), new ChannelId(5, 33)),
                new ChannelMapping(new ElectrodePosition("C,6,1,3"), new ChannelId(5, 34)),
                new ChannelMapping(new ElectrodePosition("C,6,1,1"), new ChannelId(5, 35)),
                new ChannelMapping(new ElectrodePosition("C,6,3,3"), new ChannelId(5, 36)),
                new ChannelMapping(new ElectrodePosition("C,6,2,3"), new ChannelId(5, 37)),
                new ChannelMapping(new ElectrodePosition("C,6,3,4"), new ChannelId(5, 38)),
                new ChannelMapping(new ElectrodePosition("C,6,2,4"), new ChannelId(5, 39)),
                new ChannelMapping(new ElectrodePosition("C,6,4,2"), new ChannelId(5, 40)),
                new ChannelMapping(new ElectrodePosition("C,6,4,3"), new ChannelId(5, 41)),
                new ChannelMapping(new ElectrodePosition("C,6,3,2"), new ChannelId(5, 42)),
                new ChannelMapping(new ElectrodePosition("C,6,4,4"), new ChannelId(5, 43)),
                new ChannelMapping(new ElectrodePosition("C,6,2,1"), new ChannelId(5, 44)),
                new ChannelMapping(new ElectrodePosition("C,6,4,1"), new ChannelId(5, 45)),
                new ChannelMapping(new ElectrodePosition("C,6,3,1"), new ChannelId(5, 46)),
                new ChannelMapping(new ElectrodePosition("C,6,2,2"), new ChannelId(5, 47)),
                new ChannelMapping(new ElectrodePosition("D,6,1,4"), new ChannelId(5, 48)),
                new ChannelMapping(new ElectrodePosition("D,6,1,2"), new ChannelId(5, 49)),
                new ChannelMapping(new ElectrodePosition("D,6,1,3"), new ChannelId(5, 50)),
                new ChannelMapping(new ElectrodePosition("D,6,1,1"), new ChannelId(5, 51)),
                new ChannelMapping(new ElectrodePosition("D,6,3,3"), new ChannelId(5, 52)),
                new ChannelMapping(new ElectrodePosition("D,6,2,3"), new ChannelId(5, 53)),
                new ChannelMapping(new ElectrodePosition("D,6,3,4"), new ChannelId(5, 54)),
                new ChannelMapping(new ElectrodePosition("D,6,2,4"), new ChannelId(5, 55)),
                new ChannelMapping(new ElectrodePosition("D,6,4,2"), new ChannelId(5, 56)),
                new ChannelMapping(new ElectrodePosition("D,6,4,3"), new ChannelId(5, 57)),
                new ChannelMapping(new ElectrodePosition("D,6,3,2"), new ChannelId(5, 58)),
                new ChannelMapping(new ElectrodePosition("D,6,4,4"), new ChannelId(5, 59)),
                new ChannelMapping(new ElectrodePosition("D,6,2,1"), new ChannelId(5, 60)),
                new ChannelMapping(new ElectrodePosition("D,6,4,1"), new ChannelId(5, 61)),
                new ChannelMapping(new ElectrodePosition("D,6,3,1"), new ChannelId(5, 62)),
                new ChannelMapping(new ElectrodePosition("D,6,2,2"), new ChannelId(5, 63))
            };
        }

        /// <summary>
        /// Computes the positions of all 24 wells, each with its electrode geometry, and returns
        /// them with the grid counts. The result is built fresh on every call. The well centres are
        /// symmetric about zero, so the plate centre is the origin.
        /// </summary>
        public static PlateDimensions BuildPlateDimensions()
        {
            // Local row count that shadows the class constant. It drives both the row position
            // array and the outer loop, so both stay the same length.
            const int WellRows = 4;
            // Local column count that shadows the class constant. It sizes the column position
            // array and bounds the inner loop.
            const int WellCols = 6;
            // Given in millimetres and divided by 1000 in the position formula. For the four rows,
            // (-a + 1.5) * 18 / 1000 gives 0.027, 0.009, -0.009 and -0.027 m, so row 1 has the
            // largest value and later rows move negative.
            const int WellRowSpacing_m = 18; //mm
            // Also in millimetres and scaled by 1000 below. Together with the row spacing, this
            // gives an 18 mm pitch in both directions.
            const int WellColSpacing_m = 18; //mm
            // Already in metres, so it is passed to WellGeometry without scaling, unlike the two
            // spacings above.
            const double WellDiameter_m = 0.0027; //meters
            // Well depth, also in metres and passed unscaled.
            const double WellDepth_m = 0.0075;

            // Local electrode row count. It is used only for the PlateDimensions result, while the
            // per-well electrodes come from BuildElectrodeGeometrys and its own constants.
            const int ElecRows = 4;
            // Local electrode column count. Like ElecRows above, it goes only into the returned
            // PlateDimensions.
            const int ElecCols = 4;


            // Negative as well position starts in negative measurements
            var tempWellRowPositions = Enumerable
                                                .Range(0, WellRows)
                                                .Select(a => ((a * -1) + (double)(WellRows - 1) / 2) * WellRowSpacing_m / 1000d)
                                                .ToArray();

            // Column centres in metres, increasing with the column index, unlike the row array.
            // The cast to double keeps (6 - 1) / 2 at 2.5 instead of integer 2, so the centres
            // stay symmetric: (a - 2.5) * 0.018 gives -0.045, -0.027, -0.009, 0.009, 0.027 and
            // 0.045. Index a is zero-based, while the loops below are one-based, hence the "- 1"
            // when indexing.
            var tempWellColPositons = Enumerable
                                                .Range(0, WellCols)
                                                .Select(a => (a - (double)(WellCols - 1) / 2) * WellColSpacing_m / 1000d)
                                                .ToArray();


            // Wells keyed by their one-based row and column. It is wrapped read-only at the end
            // and no other reference to it escapes.
            var tempWells = new Dictionary<WellCoordinates, WellGeometry>();
            // One-based byte counter for the well row, matching the byte coordinates that
            // WellCoordinates takes. Row 1 reads tempWellRowPositions[0].
            for (byte wR = 1; wR <= WellRows; wR++)
            {
                // One-based well column. Together with the outer loop, this visits all 4 by 6 = 24
                // wells, row by row.
                for (byte wC = 1; wC <= WellCols; wC++)
                {
                    // The same coordinates instance becomes the dictionary key, is stored in the
                    // WellGeometry, and is passed to BuildElectrodeGeometrys.
                    var tempWellCoordinates = new WellCoordinates(wR, wC);
                    // Add, unlike the indexer, throws on a key that is already present. The
                    // constructor takes the column position before the row position, so well (1,
                    // 1) gets -0.045 then 0.027. Each well gets its own newly built electrode
                    // dictionary of 16 entries.
                    tempWells.Add(
                        tempWellCoordinates,
                        new WellGeometry(
                            tempWellCoordinates,
                            tempWellColPositons[wC - 1],
                            tempWellRowPositions[wR - 1],
                            WellDiameter_m,
                            WellDepth_m,
                            BuildElectrodeGeometrys(tempWellCoordinates))
                        );
                }
            }

            // The argument order is columns before rows, for both wells and electrodes.
            // ReadOnlyDictionary wraps tempWells rather than copying it, which is fine because
            // tempWells is local and no longer touched. Callers receive 24 wells.
            return new PlateDimensions(WellCols, WellRows, ElecCols, ElecRows, new ReadOnlyDictionary<WellCoordinates, WellGeometry>(tempWells));
        }

        /// <summary>
        /// Builds the 16 electrodes of one well as offsets from its centre. The offsets are the
        /// same for every well, and only the electrode positions carry the well coordinates. Each
        /// call returns a new read-only dictionary, and BuildPlateDimensions calls it once for each
        /// of the 24 wells.
        /// </summary>
        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(WellCoordinates aWell)
        {
            // Bounds the row loop. It must not exceed the four entries of tempSpacings, or
            // indexing throws IndexOutOfRangeException.
            const int ElecRows = 4;
            // Bounds the column loop, with the same four-entry limit on tempSpacings.
            const int ElecCols = 4;
            // Electrode diameter in metres: 0.000025 m is 25 micrometres. It is the same for every
            // electrode.
            const double ElecDiameter_m = 0.000025; //meters

            // Offsets in metres for indices 1 to 4, symmetric about the well centre with a pitch
            // of 0.00035 m between neighbours. Rows and columns share this table, so index 1 maps
            // to -0.000525 and index 4 to 0.000525.
            var tempSpacings = new double[] { -0.000525, -0.000175, 0.000175, 0.000525 };

            // Keyed by the electrode's one-based row and column within the well. It stays local
            // until wrapped read-only on return.
            var tempElecs = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();
            // One-based byte row counter, matching ElectrodeCoordinates. Row r reads
            // tempSpacings[r - 1].
            for (byte elecR = 1; elecR <= ElecRows; elecR++)
            {
                // One-based column counter. The nested loops add the 16 coordinates row by row,
                // from 1,1 through 4,4.
                for (byte elecC = 1; elecC <= ElecCols; elecC++)
                {
                    // Electrode coordinates within the well. They are used both as the key and,
                    // combined with the well, in the ElectrodePosition.
                    var tempCoords = new ElectrodeCoordinates(elecR, elecC);
                    // The row offset is passed before the column offset here. For example,
                    // electrode (1, 4) gets -0.000525 then 0.000525. The ElectrodePosition
                    // combines the well and the electrode coordinates, so each geometry records
                    // which well it belongs to.
                    tempElecs.Add(tempCoords, new ElectrodeGeometry(new ElectrodePosition(aWell, tempCoords), tempSpacings[elecR - 1], tempSpacings[elecC - 1], ElecDiameter_m));
                }
            }

            // Wraps the local dictionary without copying it. Since nothing else keeps tempElecs,
            // the caller gets a view that cannot be changed through the returned interface.
            return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(tempElecs);
        }
    }
}
