/*
 * Builds, once in the static constructor, the PlateData for the Empty type: no channel mappings,
 * all-zero dimension values, no well geometry, logical mapping and a null final argument.
 */
using System.Collections.Generic;
using Lorlato.Files.Electrodes;

// ReSharper disable once CheckNamespace
namespace Lorlato.NaCl.Electrodes.Plates
{
    internal static class Empty
    {
        static Empty()
        {
            PlateData = new PlateData(
                PlateType.Empty,
                new List<ChannelMapping>(),
                new PlateDimensions(0, 0, 0, 0, new Dictionary<WellCoordinates, WellGeometry>()),
                PlateAvailability.AllSystems,
                MappingType.Logical,
                "Empty",
                PlateMod.Classic,
                null);
        }

        public static PlateData PlateData { get; }
    }
}
