/*
 * Describes the 48-well EStim Plus plate for Maestro Pro. Its channel mapping and dimensions come
 * from the shared FortyEightWell builders, with physical mapping and the Classic and EstimPlus
 * modifiers.
 */
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates
{
  using static Lorlato.NaCl.Electrodes.Plates.FortyEightWell;

  internal static class FortyEightWellEStimPlus
  {
    public const int WellCols = 8;
    public const int WellRows = 6;
    public const int ElecRows = 4;
    public const int ElecCols = 4;

    /// <summary>
    /// Built once when the class is first used, then shared by every caller.
    /// </summary>
    public static PlateData PlateData { get; } = new PlateData
    (
      PlateType.FortyEightWellEStimPlus,
      BuildFortyEightWell(),
      BuildPlateDimensions(),
      PlateAvailability.MaestroPro,
      MappingType.Physical,
      "M768-KAP-48S",
      PlateMod.Classic | PlateMod.EstimPlus
    );
  }
}
