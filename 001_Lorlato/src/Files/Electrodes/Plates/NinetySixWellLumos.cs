/*
 * Describes the Lumos-modified 96-well plate as one read-only PlateData, borrowing the transparent
 * 96-well plate's electrode mappings and dimensions while giving its own type, part number and
 * modification.
 */
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Electrodes.Plates;

namespace Lorlato.Files.Electrodes.Plates
{
    internal class NinetySixWellLumos
    {
        static NinetySixWellLumos()
        {
            // Reading NinetySixWellTransparent.PlateData runs that class's static setup first, so
            // this plate's layout follows whatever that plate holds.
            PlateData = new PlateData(
                aType: PlateType.NinetySixWellLumos,
                aMappings: NinetySixWellTransparent.PlateData.Mappings,
                aDimensions: NinetySixWellTransparent.PlateData.Dimensions,
                aPlateAvailability: PlateAvailability.MaestroPro,
                aMappingType: MappingType.Physical, 
                aPartNumber: "M768-tMEA-96OPT",
                aMod: PlateMod.Lumos
            );
        }

        public static PlateData PlateData { get; }
    }
}
