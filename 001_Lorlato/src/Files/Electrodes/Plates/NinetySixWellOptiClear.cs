using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Electrodes.Plates;

namespace Lorlato.Files.Electrodes.Plates
{
    internal static class NinetySixWellOptiClear
    {
        static NinetySixWellOptiClear()
        {
            // Builds fresh mappings and dimensions from the shared 96-well builders once, when the
            // type is first used, rather than sharing another plate's instances.
            PlateData = new PlateData(
                plateType: PlateType.NinetySixWellOptiClear,
                mappings: NinetySixWell.BuildNinetySixWell(),
                plateDimensions: NinetySixWell.BuildPlateDimensions(),
                plateAvailability: PlateAvailability.MaestroPro,
                mappingType: MappingType.Physical, 
                fileExtension: "OPT-96",
                plateMod: PlateMod.Optical
            );
        }

        public static PlateData PlateData { get; }

    }
}
