/*
 * Builds the description of a six-well plate, three columns by two rows, with 8 by 8 electrodes
 * per well and logical mapping. Both builders walk the wells column first, then row, so each
 * well's channel block and X position come in the same order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Electrodes.Plates
{
  internal static class LinearSixWell
  {
    public const int WellCols = 3;
    public const int WellRows = 2;
    public const int ElecRows = 8;
    public const int ElecCols = 8;

    public static PlateData PlateData { get; } = new PlateData
      (
        PlateType.LinearSixWell,
        BuildLinearSixWell(),
        BuildPlateDimensions(),
        PlateAvailability.MaestroEdge,
        MappingType.Logical,
        "Artichoke",
        PlateMod.Classic
      );

    public static List<ChannelMapping> BuildLinearSixWell()
    {
      // Channel numbers run from 0 to 383 in order. ChannelId splits each number into a well block
      // of 64 and an offset within that block.
      var linearMappings = new List<ChannelMapping>(WellCols * WellRows * ElecRows * ElecCols);

      int channel = 0;
      for (int wellCol = 1; wellCol <= WellCols; wellCol++)
      {
        for (int wellRow = 1; wellRow <= WellRows; wellRow++)
        {
          // Rows are walked from 8 down to 1, so offset 0 lands on row 8. For example, well column
          // 2, row 1 is the third well, so its row 8, column 1 electrode gets channel 128, which
          // is ChannelId(2, 0).
          for (int eRow = ElecRows; eRow >= 1; eRow--) // bottom to top
          {
            for (int eCol = 1; eCol <= ElecCols; eCol++) // left to right
            {
              linearMappings.Add(new ChannelMapping
              (
                new ElectrodePosition((byte) wellRow, (byte) wellCol, (byte) eCol, (byte) eRow),
                new ChannelId((byte) (channel / 64), (byte) (channel % 64))
              ));

              channel++;
            }
          }
        }
      }

      return linearMappings;
    }

    public static PlateDimensions BuildPlateDimensions()
    {
      var mapping = new Dictionary<WellCoordinates, WellGeometry>();
      byte wellIndex = 0;
      for (byte wellCol = 1; wellCol <= WellCols; wellCol++)
      {
        for (byte wellRow = 1; wellRow <= WellRows; wellRow++)
        {
          var wellCoordinates = new WellCoordinates(aWellRow: wellRow, aWellColumn: wellCol);

          // X position is the well's index times 0.001: 0, 0.001, and so on up to 0.005 for row 2,
          // column 3. Y is always 0 and both radii are NaN. Each coordinate occurs once, so Add
          // never meets a duplicate key.
          mapping.Add(wellCoordinates, new WellGeometry(
            aWellCoordinates: wellCoordinates,
            aXPosition: wellIndex * 0.001, // 1mm each. Set here to match old Maestro data
            aYPosition: 0d,
            aSubstrateRadius: double.NaN,
            aWellRadius: double.NaN,
            Lorlato.NaCl.Electrodes.Plates.LinearSingleWell64.BuildElectrodeGeometrys(wellCoordinates)));
          wellIndex++;
        }
      }

      return new PlateDimensions
      (
        aWellColumns: WellCols,
        aWellRows: WellRows,
        aElectrodeColumns: ElecCols,
        aElectrodeRows: ElecRows,
        aWellGeometry: new ReadOnlyDictionary<WellCoordinates, WellGeometry>(mapping)
      );
    }
  }
}
