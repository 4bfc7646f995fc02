/*
 * Describes the 24-well OptiClear plate, built once from fresh TwentyFourWell mappings and
 * dimensions. It uses physical mapping and only the Optical modifier.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates {
    internal static class TwentyFourWellOptiClear {
        public static PlateData PlateData {
            get;
        }
        static TwentyFourWellOptiClear() {
            PlateData = new PlateData(PlateType.TwentyFourWellOptiClear,
                TwentyFourWell.BuildTwentyFourWell(),
                TwentyFourWell.BuildPlateDimensions(),
                PlateAvailability.MaestroPro | PlateAvailability.MaestroEdge,
                MappingType.Physical,
                "OPT-24",
                PlateMod.Optical);
        }
    }
}
