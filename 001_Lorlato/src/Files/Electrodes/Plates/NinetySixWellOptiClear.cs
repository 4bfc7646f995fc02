/*
 * Describes the optical 96-well plate as one read-only PlateData, calling the NinetySixWell
 * builders directly instead of borrowing another plate's layout.
 */
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Electrodes.Plates;

namespace Lorlato.Files.Electrodes.Plates
{
    internal static class NinetySixWellOptiClear
    {
        static NinetySixWellOptiClear()
        {
            // The static constructor runs once, before PlateData is first read, so the builders
            // are called once and the value stays fixed afterwards.
            PlateData = new PlateData(
                aType: PlateType.NinetySixWellOptiClear,
                aMappings: NinetySixWell.BuildNinetySixWell(),
                aDimensions: NinetySixWell.BuildPlateDimensions(),
                aPlateAvailability: PlateAvailability.MaestroPro,
                aMappingType: MappingType.Physical, 
                aPartNumber: "OPT-96",
                aMod: PlateMod.Optical
            );
        }

        public static PlateData PlateData { get; }

    }
}
