/*
 * Builds, once in the static constructor, the PlateData for the 24-well circuit plate. It uses
 * fresh well mappings and dimensions from TwentyFourWell, physical mapping, two availability
 * flags, and the EstimPlus and Circuit modifiers.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates {
    internal static class TwentyFourWellCircuit {
        /// <summary>
        /// These constants describe a 6 × 4 grid of wells, each with 4 × 4 electrodes.
        /// </summary>
        public const int WellCols = 6;
        public const int WellRows = 4;
        public const int ElecRows = 4;
        public const int ElecCols = 4;

        public static PlateData PlateData {
            get;
        }
        static TwentyFourWellCircuit() {
            PlateData = new PlateData(PlateType.TwentyFourWellCircuit,
                TwentyFourWell.BuildTwentyFourWell(),
                TwentyFourWell.BuildPlateDimensions(),
                PlateAvailability.MaestroPro | PlateAvailability.MaestroEdge,
                MappingType.Physical,
                "M768-BIO-24",
                PlateMod.EstimPlus | PlateMod.Circuit);
        }
    }
}
