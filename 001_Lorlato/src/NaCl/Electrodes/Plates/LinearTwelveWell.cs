/*
 * Describes a twelve-well plate, four well columns by three well rows, where each well holds the
 * same linear 8×8 electrode set as the single-well plate. The static constructor builds PlateData
 * once, from the channel mappings and the plate geometry. Both builders visit the wells column by
 * column, with rows 1 to 3 inside each column. A well's running number is therefore the same in
 * the geometry and in the channel IDs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Channels;

namespace Lorlato.NaCl.Electrodes.Plates
{
    internal static class LinearTwelveWell
    {
        public const Int32 WellCols = 4;
        public const Int32 WellRows = 3;
        public const Int32 ElecRows = 8;
        public const Int32 ElecCols = 8;

        static LinearTwelveWell()
        {
            PlateData = new PlateData(
                    PlateType.LinearTwelveWell,
                    LinearTwelveWell.BuildLinearTwelveWell(),
                    BuildPlateDimensions(),
                    PlateAvailability.MaestroPro,
                    MappingType.Logical,
                    "Artichoke",
                    PlateMod.Classic, null);
        }

        public static PlateDimensions BuildPlateDimensions()
        {
            Dictionary<WellCoordinates, WellGeometry> wells = new Dictionary<WellCoordinates, WellGeometry>();
            // w counts wells in visit order and sets each well's X offset to 0.001 × w, with Y at
            // 0. For example, column 2 row 1 is w = 3, with offset 0.003. Each well gets its own
            // electrode dictionary from LinearSingleWell64.BuildElectrodeGeometrys.
            Byte w = 0;
            for(Byte col = 1; col <= WellCols; col++)
            {
                for (Byte row = 1; row <= WellRows; row++)
                {
                    var wellCoordinates = new WellCoordinates(row, col);
                    wells.Add(wellCoordinates, new WellGeometry(wellCoordinates, 0.001 * w, 0, Double.NaN, Double.NaN, LinearSingleWell64.BuildElectrodeGeometrys(wellCoordinates)));
                    w++;
                }
            }
            return new PlateDimensions((UInt16)WellCols, (UInt16)WellRows, (UInt16)ElecRows, (UInt16)ElecCols, new ReadOnlyDictionary<WellCoordinates, WellGeometry>(wells));
        }

        

        public static PlateData PlateData { get; }

        public static List<ChannelMapping> BuildLinearTwelveWell()
        {
            // The capacity 768 is 12 wells × 64 electrodes.
            var mappings = new List<ChannelMapping>(768);
            Byte well = 0;
            Byte i = 0;
            for (int x = 1; x <= WellCols; x++)
            {
                for (int y = 1; y <= WellRows; y++)
                {
                    // The electrode index restarts for each well, so every ChannelId pairs a well
                    // number from 0 to 11 with an electrode index from 0 to 63. For example, well
                    // column 1 row 3 is well 2, and its row 8 column 1 electrode is channel (2,
                    // 0).
                    i = 0;
                    for (int row = LinearSingleWell64.ElecRows; row >= 1; row--)
                    {
                        for (int col = 1; col <= LinearSingleWell64.ElecCols; col++)
                        {
                            var position = new ElectrodePosition((Byte)y, (Byte)x, (Byte)col, (Byte)row);
                            mappings.Add(new ChannelMapping(position, new ChannelId(well, i)));
                            i++;
                        }
                    }
                    well++;
                }
            }
            return mappings;
        }
    }
}
