/*
 * Describes a 96-well circuit plate by combining the NinetySixWell layout and dimensions with
 * fixed availability, physical mapping, a model string and the circuit modifier. The geometry and
 * dimension methods forward straight to NinetySixWell, so this plate shares its layout.
 */
namespace Lorlato.Files.Electrodes.Plates {

    using System.Collections.Generic;

    using Lorlato.NaCl.Electrodes;
    using Lorlato.NaCl.Electrodes.Plates;

    internal static class NinetySixWellCircuit {

        #region Constants
        public const int WellCols = 12;
        public const int WellRows = 8;
        public const int ElecRows = 3;
        public const int ElecCols = 3;

        public const int ElecsPerWell = 8;
        #endregion

        #region PlateData
        public static PlateData PlateData { get; }

        /// <summary>
        /// Runs once, before the first member access, so every caller sees the same PlateData
        /// instance.
        /// </summary>
        static NinetySixWellCircuit() {
            PlateData = new PlateData(PlateType.NinetySixWellCircuit,
                NinetySixWell.BuildNinetySixWell(),
                NinetySixWell.BuildPlateDimensions(),
                PlateAvailability.MaestroPro,
                MappingType.Physical,
                "M768-BIO-96",
                PlateMod.Circuit,
                null);
        }
        #endregion

        /// <summary>
        /// Each call builds the geometry afresh through NinetySixWell; no result is cached here.
        /// </summary>
        public static IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> BuildElectrodeGeometrys(
            WellCoordinates aWell) {

            return NinetySixWell.BuildElectrodeGeometrys(aWell);
        }


        public static PlateDimensions BuildPlateDimensions() {
            return NinetySixWell.BuildPlateDimensions();
        }

    }
}
