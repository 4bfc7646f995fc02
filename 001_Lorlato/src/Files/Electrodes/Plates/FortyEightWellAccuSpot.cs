/*
 * Holds the plate description for this plate type. The static constructor builds it once, on first
 * access, from the shared forty-eight-well layout and dimension builders.
 */
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Electrodes.Plates;


namespace Lorlato.Files.Electrodes.Plates
{
    static class FortyEightWellAccuSpot
    {
        static FortyEightWellAccuSpot()
        {
            PlateData = new PlateData(PlateType.FortyEightWellAccuSpot, FortyEightWell.BuildFortyEightWell(), FortyEightWell.BuildPlateDimensions(), PlateAvailability.MaestroPro, MappingType.Physical, "M768-KAP-48A", PlateMod.Classic);
        }
        public static PlateData PlateData { get; }
    }
}
