/*
 * Describes one plate layout with a single well holding an 8 by 8 electrode grid, and publishes it
 * as PlateData. The static constructor runs once and builds two parts: the channel mapping from
 * the mElectrodes table, and the well and electrode geometry. It passes both, with fixed settings,
 * to the PlateData constructor. The mapping and the geometry both place electrodes in well (1,1)
 * with 1-based electrode indices, so the two line up only while both keep that numbering.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Channels;

namespace Lorlato.NaCl.Electrodes.Plates {
    internal static class P200D30S {

        /// <summary>
        /// a single well per MultiWell Plate
        /// </summary>
        public const int WellCols = 1;
        public const int WellRows = 1;
        public const int ElecRows = 8;
        public const int ElecCols = 8;

        
        /// <summary>
        /// Channel index for each grid position, read as [table row, table column] by
        /// BuildP200D30S; the first table row becomes electrode row 8 and the last becomes row 1.
        /// </summary>
        static readonly byte[,] mElectrodes = new byte[,] {    {6,5,4,3,10,14,18,22},
                                                                {2,1,0,63,9,13,17,21},
                                                                {62,61,60,59,8,12,16,20},
                                                                {58,57,56,55,7,11,15,19},
                                                                {51,47,43,39,23,24,25,26},
                                                                {52,48,44,40,27,28,29,30},
                                                                {53,49,45,41,31,32,33,34},
                                                                {54,50,46,42,35,36,37,38}};

        /// <summary>
        /// Runs before PlateData is first read, so the property is filled here exactly once and has
        /// no setter elsewhere.
        /// </summary>
        static P200D30S() {
            PlateData = new PlateData(PlateType.P200D30S,
                                      BuildP200D30S(),
                                      BuildPlateDimensions(),
                                      PlateAvailability.None,
                                      MappingType.Physical,
                                      "P200D30S",
                                      Lorlato.Files.Electrodes.PlateMod.Classic);
        }

        public static PlateData PlateData { get; }

        
        public static PlateDimensions BuildPlateDimensions() {
            
            var wellDictionary = new Dictionary<WellCoordinates, WellGeometry>();
            
            // Only one well is added, at (1,1), which agrees with WellCols and WellRows both being
            // 1.
            var WELL1 = new WellCoordinates(1, 1); // we build a dictionary ofe the electrode geometry for each well 
            wellDictionary.Add(WELL1, new WellGeometry(WELL1, 0.0, 0.0, 4.500E-03, 10.500E-03, BuildElectrodeGeometrys(WELL1)));

            
            return new PlateDimensions(WellCols, WellRows, ElecRows, ElecCols, 
                new ReadOnlyDictionary<WellCoordinates, WellGeometry>(wellDictionary));
        }

        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(WellCoordinates aWell) {
            
            var electrodeDictionary = new Dictionary<ElectrodeCoordinates, ElectrodeGeometry>();
            
            // Eight positions on a 200E-6 pitch, symmetric about zero; index row-1 or col-1 picks
            // one, so row 1, col 8 gives -700E-6 and 700E-6.
            double[] electrodePositions = new double[] { -700E-6, -500E-6, -300E-6, -100E-6, 100E-6, 300E-6, 500E-6, 700E-6 };

            // The bounds are the literal 8 and the eight-entry array, not ElecRows and ElecCols,
            // so a different grid size needs both changed here.
            for (byte row = 1; row <= 8; ++row) {
                for (byte col = 1; col <= 8; ++col) {
                    // this allows us to specify the electrodes in 1-8 sequence, where electrode 1  is probably not
                    // the closest to the plate number indication when looking down on the plate.
                    var electrodeCoord = new ElectrodeCoordinates(row, col); 
                    electrodeDictionary.Add(electrodeCoord, new ElectrodeGeometry(new ElectrodePosition(aWell, electrodeCoord),
                                                              electrodePositions[row-1], electrodePositions[col-1], 15E-6));
                }
            }
            return new ReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry>(electrodeDictionary);
        }

        public static List<ChannelMapping> BuildP200D30S() {
            var mapping = new List<ChannelMapping>(64);
            // r starts at 8 and drops after each table row, so table row i1 maps to electrode row
            // 8 - i1, while c restarts at 1 for each row and counts columns left to right.
            byte c = 1; byte r = 8;
            for (var i1 = 0; i1 < ElecRows; i1++) {
                c = 1;
                for (var i2 = 0; i2 < ElecCols; i2++) {
                    // For example, i1 = 0 and i2 = 0 give c = 1, r = 8 and channel
                    // mElectrodes[0,0], all in well (1,1).
                    mapping.Add(new ChannelMapping(new ElectrodePosition(1, 1, c, r), new ChannelId(0, mElectrodes[i1, i2])));
                    c++;
                }
                r--;
            }
            return mapping;
        }
    }
}
