/*
 * Describes a single-well plate whose 64 electrodes lie along one line. The static constructor
 * builds PlateData once, from a channel mapping list and a plate geometry. Both are made by
 * walking the 8×8 grid in the same order: from row 8 down to row 1, and across columns 1 to 8
 * within each row. Because of this, the running index is both the channel number and the position
 * along the line. BuildElectrodeGeometrys is public, and the twelve-well plate reuses it for each
 * of its wells.
 */
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Channels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorlato.NaCl.Electrodes.Plates
{
    internal static class LinearSingleWell64
    {
        public const Int32 WellCols = 1;
        public const Int32 WellRows = 1;
        public const Int32 ElecRows = 8;
        public const Int32 ElecCols = 8;

        /// <summary>
        /// Runs once, before PlateData or any other static member is first used, so every later
        /// read sees the same instance.
        /// </summary>
        static LinearSingleWell64()
        {
            PlateData = new PlateData(
                    PlateType.LinearSingleWell64,
                    BuildLinearSingleWell64(),
                    BuildPlateDimensions(),
                    PlateAvailability.None,
                    MappingType.Logical,
                    "Artichoke",
                    PlateMod.Classic, null);
        }

        public static PlateData PlateData { get; }

        public static PlateDimensions BuildPlateDimensions()
        {
            var wells = new Dictionary<WellCoordinates, WellGeometry>();
            var wellCoordinates = new WellCoordinates((Byte)LinearSingleWell64.WellRows, (Byte)LinearSingleWell64.WellCols);
            // The single well is keyed at row 1, column 1, and its own geometry values are NaN.
            // Only the electrodes carry positions.
            wells.Add(wellCoordinates, new WellGeometry(wellCoordinates, Double.NaN, Double.NaN, Double.NaN, Double.NaN, BuildElectrodeGeometrys(wellCoordinates)));
            return new PlateDimensions((UInt16)LinearSingleWell64.WellRows, (UInt16)LinearSingleWell64.WellCols, (UInt16)LinearSingleWell64.ElecRows, (UInt16)LinearSingleWell64.ElecCols, new ReadOnlyDictionary<WellCoordinates, WellGeometry>(wells));
        }

        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(WellCoordinates aWell)
        {
            var electrodes = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();
            int i = 0;
            // The index i follows the walk order. Row 8 column 1 gets 0, row 7 column 1 gets 8,
            // and row 1 column 8 gets 63, which places it at X = 63E-6 with Y at 0. The loop ends
            // at row 0 through the >= 1 test; a lower bound of 0 would wrap the Byte to 255 and
            // never finish.
            for (Byte row = LinearSingleWell64.ElecRows; row >= 1; row--)
            {
                for (Byte col = 1; col <= LinearSingleWell64.ElecCols; col++)
                {
                    var eleCoordinates = new ElectrodeCoordinates(col, row);
                    electrodes.Add(eleCoordinates, new ElectrodeGeometry(new ElectrodePosition(aWell, eleCoordinates), (Double)i * 1E-6, 0, Double.NaN));
                    i++;
                }
            }
            return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(electrodes);
        }

        private static List<ChannelMapping> BuildLinearSingleWell64()
        {
            // Walks the grid the same way as BuildElectrodeGeometrys. Channel i on bank 0
            // therefore belongs to the electrode placed at X = i × 1E-6 in the geometry.
            var mappings = new List<ChannelMapping>(64);
            int i = 0;
            for (int row = LinearSingleWell64.ElecRows; row >= 1; row--)
            {
                for (int col = 1; col <= LinearSingleWell64.ElecCols; col++)
                {
                    var position = new ElectrodePosition(1, 1, (Byte)col, (Byte)row);
                    mappings.Add(new ChannelMapping(position, new ChannelId(0, (Byte)i)));
                    i++;
                }
            }
            return mappings;
        }
    }
}
