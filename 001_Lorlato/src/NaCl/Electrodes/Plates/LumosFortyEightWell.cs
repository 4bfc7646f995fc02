/*
 * Defines the Lumos 48-well plate by reusing the channel mappings of FortyEightWellTransparent and
 * the well geometry of FortyEightWell, marked with the Lumos mod and a physical mapping.
 */
using Lorlato.NaCl.Electrodes.Plates;

namespace Lorlato.NaCl.Electrodes.Plates
{
    class LumosFortyEightWell
    {
        static LumosFortyEightWell()
        {
            // Reading those classes' PlateData runs their static constructors first.
            PlateData = new PlateData(
                PlateType.FortyEightWellLumos,
                FortyEightWellTransparent.PlateData.Mappings,
                FortyEightWell.PlateData.Dimensions,
                PlateAvailability.MaestroPro,
                MappingType.Physical,
                "M768-tMEA-48OPT",
                Lorlato.Files.Electrodes.PlateMod.Lumos, null);
        }

        public static PlateData PlateData { get; }
    }
}
