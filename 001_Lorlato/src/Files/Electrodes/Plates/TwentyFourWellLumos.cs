/*
 * Describes the 24-well Lumos plate, set once in the static constructor. It takes its mappings and
 * dimensions from TwentyFourWell.PlateData and adds the EstimPlus and Lumos modifiers.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates {
    internal class TwentyFourWellLumos {
        public static PlateData PlateData {
            get;
        }
        static TwentyFourWellLumos() {
            PlateData = new PlateData(PlateType.TwentyFourWellLumos,
                TwentyFourWell.PlateData.Mappings,
                TwentyFourWell.PlateData.Dimensions,
                PlateAvailability.MaestroPro | PlateAvailability.MaestroEdge,
                MappingType.Physical,
                "M384-tMEA-24OPT",
                PlateMod.EstimPlus | PlateMod.Lumos);
        }
    }
}
