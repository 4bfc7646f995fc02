/*
 * Describes the optically clear 48-well plate for Maestro Pro. It uses the same FortyEightWell
 * builders as the EStim Plus plate but carries only the Optical modifier.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates
{
  using static Lorlato.NaCl.Electrodes.Plates.FortyEightWell;

  internal static class FortyEightWellOptiClear
  {
    public static PlateData PlateData { get; } = new PlateData
      (
        PlateType.FortyEightWellOptiClear,
        BuildFortyEightWell(),
        BuildPlateDimensions(),
        PlateAvailability.MaestroPro,
        MappingType.Physical,
        "OPT-48",
        PlateMod.Optical
      );
  }
}
