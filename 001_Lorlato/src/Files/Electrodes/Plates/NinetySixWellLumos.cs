using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Electrodes.Plates;

namespace Lorlato.Files.Electrodes.Plates
{
    internal class NinetySixWellLumos
    {
        static NinetySixWellLumos()
        {
            // Reuses the transparent plate's mappings and dimensions, so a layout change there
            // also changes this plate; the Lumos modification and extension are the only
            // differences.
            PlateData = new PlateData(
                plateType: PlateType.NinetySixWellLumos,
                mappings: NinetySixWellTransparent.PlateData.Mappings,
                plateDimensions: NinetySixWellTransparent.PlateData.Dimensions,
                plateAvailability: PlateAvailability.MaestroPro,
                mappingType: MappingType.Physical, 
                fileExtension: "M768-tMEA-96OPT",
                plateMod: PlateMod.Lumos
            );
        }

        public static PlateData PlateData { get; }
    }
}
