/*
 * Answers questions about a plate type by looking it up in one static table that maps each
 * supported PlateType to its PlateData. The static constructor builds that table once, before any
 * extension method runs. Most methods index the table and return one property, so a PlateType
 * without an entry makes them throw KeyNotFoundException; Exists is the check to use first. A few
 * methods combine others: well counts come from the dimensions, stim paddle electrodes are
 * filtered out of the channel mappings, and HasChannels joins two flags with the channel count.
 * IsLogical alone never touches the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes.Plates;

// ReSharper disable IdentifierTypo

namespace Lorlato.NaCl.Electrodes
{
    public static class PlateTypeExtensions
    {
        /// <summary>
        /// Filled once by the static constructor and never changed afterwards by this class; each
        /// value carries the plate's mappings, dimensions, strings and flags.
        /// </summary>
        private static readonly Dictionary<PlateType, PlateData> msrPlateTypes;

        static PlateTypeExtensions()
        {
            // The collection initializer calls Add for each entry, so a repeated key throws
            // ArgumentException during type initialization, and every later use of the class then
            // fails with TypeInitializationException. Entries come from plate classes in two
            // namespaces, and the last group is built through one shared GetData call keyed by
            // plate type.
            msrPlateTypes = new Dictionary<PlateType, PlateData>
            {
                { PlateType.Empty, Lorlato.NaCl.Electrodes.Plates.Empty.PlateData },
                { PlateType.LinearTwelveWell, Lorlato.NaCl.Electrodes.Plates.LinearTwelveWell.PlateData },
                { PlateType.LinearSingleWell64, Lorlato.NaCl.Electrodes.Plates.LinearSingleWell64.PlateData },
                { PlateType.LinearSixWell, Lorlato.Files.Electrodes.Plates.LinearSixWell.PlateData },
                { PlateType.P200D30S, Lorlato.NaCl.Electrodes.Plates.P200D30S.PlateData },
                // ReSharper disable once StringLiteralTypo
                { PlateType.TwentyFourWellCircuit, Lorlato.Files.Electrodes.Plates.TwentyFourWellCircuit.PlateData },
                // ReSharper disable once StringLiteralTypo
                { PlateType.FortyEightWellCircuit, Lorlato.Files.Electrodes.Plates.FortyEightWellCircuit.PlateData },
                // ReSharper disable once StringLiteralTypo
                { PlateType.NinetySixWellCircuit, Lorlato.Files.Electrodes.Plates.NinetySixWellCircuit.PlateData },
                
                { PlateType.FortyEightWell, Lorlato.NaCl.Electrodes.Plates.FortyEightWell.PlateData },
                { PlateType.NinetySixWell, Lorlato.NaCl.Electrodes.Plates.NinetySixWell.PlateData },
                { PlateType.ThreeEightyFourWell, Lorlato.Files.Electrodes.Plates.ThreeEightyFourWell.PlateData },
                { PlateType.SixWell, Lorlato.Files.Electrodes.Plates.SixWell.PlateData },
                { PlateType.TwelveWell, Lorlato.NaCl.Electrodes.Plates.TwelveWell.PlateData },
                { PlateType.TwentyFourWell, Lorlato.Files.Electrodes.Plates.TwentyFourWell.PlateData },  

                { PlateType.FortyEightWellTransparent, Lorlato.NaCl.Electrodes.Plates.FortyEightWellTransparent.PlateData },
                { PlateType.NinetySixWellTransparent, Lorlato.Files.Electrodes.Plates.NinetySixWellTransparent.PlateData },

                { PlateType.NinetySixWellEStimPlus, Lorlato.Files.Electrodes.Plates.NinetySixWellEStimPlus.PlateData },
                { PlateType.FortyEightWellEStimPlus, Lorlato.Files.Electrodes.Plates.FortyEightWellEStimPlus.PlateData },

                { PlateType.FortyEightWellAccuSpot, Lorlato.Files.Electrodes.Plates.FortyEightWellAccuSpot.PlateData },

                { PlateType.TwentyFourWellLumos, Lorlato.Files.Electrodes.Plates.TwentyFourWellLumos.PlateData },
                { PlateType.FortyEightWellLumos, Lorlato.NaCl.Electrodes.Plates.LumosFortyEightWell.PlateData },
                { PlateType.NinetySixWellLumos, Lorlato.Files.Electrodes.Plates.NinetySixWellLumos.PlateData },

                { PlateType.TwentyFourWellOptiClear, Lorlato.Files.Electrodes.Plates.TwentyFourWellOptiClear.PlateData },
                { PlateType.FortyEightWellOptiClear, Lorlato.Files.Electrodes.Plates.FortyEightWellOptiClear.PlateData },
                { PlateType.NinetySixWellOptiClear, Lorlato.Files.Electrodes.Plates.NinetySixWellOptiClear.PlateData },

                { PlateType.NinetySixWellImpedance, Lorlato.Files.Electrodes.Plates.NinetySixWellImpedance.PlateData },
                { PlateType.NinetySixWellImpedanceConductiveTech, Lorlato.Files.Electrodes.Plates.NinetySixWellImpedanceConductiveTech.PlateData },
                { PlateType.ThreeEightyFourWellImpedance, Lorlato.Files.Electrodes.Plates.ThreeEightyFourWellImpedance.PlateData },

                { PlateType.NetriDuaLinkEdge, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriDuaLinkEdge) },
                { PlateType.NetriDuaLinkPro, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriDuaLinkPro) },
                { PlateType.NetriDuaLinkShiftEdge, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriDuaLinkShiftEdge) },
                { PlateType.NetriDuaLinkShiftPro, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriDuaLinkShiftPro) },
                { PlateType.NetriTriaLinkEdge, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriTriaLinkEdge) },
                { PlateType.NetriTriaLinkPro, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriTriaLinkPro) },
                { PlateType.NetriNeoBentoEdge, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriNeoBentoEdge) },
                { PlateType.NetriNeoBentoPro, Files.Electrodes.Plates.NetriPlates.GetData(PlateType.NetriNeoBentoPro) },
            };
        }

        public static IEnumerable<ChannelMapping> GetMappings(this PlateType aPlateType)
        {
            // Returns whatever sequence the PlateData exposes, without materializing it; use
            // GetMappingArray when an array is needed.
            return msrPlateTypes[aPlateType].Mappings;
        }

        public static ChannelMapping[] GetMappingArray(this PlateType aPlateType)
        {
            // ToArray allocates a new array on every call, so callers may reorder or replace its
            // elements without changing the table.
            return msrPlateTypes[aPlateType].Mappings.ToArray();
        }

        public static PlateDimensions GetPlateDimensions(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].Dimensions;
        }

        public static int GetNumChannels(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].NumChannels;
        }

        public static int GetNumWells(this PlateType aPlateType)
        {
            return GetPlateDimensions(aPlateType).NumberOfWells;
        }

        public static bool Is96Well(this PlateType aPlateType)
        {
            // Exact match only: a plate with 384 wells returns false here even though it is
            // larger.
            return GetNumWells(aPlateType) == 96;
        }

        public static string GetUserPartNumber(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].PartNumber;
        }

        public static string GetGuiString(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].GuiString;
        }

        public static string GetMarketingString(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].MarketingString;
        }

        public static PlateAvailability GetPlateAvailability(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].PlateAvailability;
        }

        public static MappingType GetMappingType(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].MappingType;
        }

        /// <summary>
        /// Determines if the PlateType is ClassicPlus (ie. EStimPlus)
        /// </summary>
        /// <returns>True if is EStimPlus</returns>
        public static bool HasStimPaddles(this PlateType aPlateType)
        {
            // GetStimPaddleElectrodes and IsStimPaddleElectrode both gate on this stored flag.
            return msrPlateTypes[aPlateType].IsEStimPlus;
        }

        /// <summary>
        /// Compare Plate Type to pick largest
        /// </summary>
        /// <returns>Result of comparison with larger being greater</returns>
        public static IComparable GetComparablePlateData(this PlateType aPlateType)
        {
            // Hands back the PlateData itself typed as IComparable, so the ordering that decides
            // which plate is larger lives in PlateData's CompareTo, not here.
            return msrPlateTypes[aPlateType];
        }

        public static IEnumerable<ChannelId> GetStimPaddleElectrodes(this PlateType aPlateType)
        {
            // Plates without paddles get an empty array at once, so the mapping filter below only
            // runs for flagged plates.
            if (!aPlateType.HasStimPaddles())
            {
                return new ChannelId[0];
            }

            var myPlate = msrPlateTypes[aPlateType];

            int fColumn = myPlate.Dimensions.ElectrodeColumns;    // Last column
            int fRow = 1;   // first row
            // Keeps every mapping whose electrode sits in the last column and first row, with no
            // filter on the well, so matching positions in any well are kept; with 4 electrode
            // columns it selects column 4, row 1. Where and Select are lazy, so the filter reruns
            // each time the result is enumerated.
            var myChosenElectrodes = myPlate.Mappings.Where(aMap => aMap.ElectrodePosition.ElectrodeColumn == fColumn && aMap.ElectrodePosition.ElectrodeRow == fRow);
            return myChosenElectrodes.Select(aMap => aMap.ChannelID);
        }

        /// <summary>
        /// Determines if plate is classic plate
        /// </summary>
        /// <returns>True if is classic</returns>
        public static bool IsClassic(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].IsClassic;
        }

        /// <summary>
        /// Determines if the given plate is using transparent cover
        /// </summary>
        /// <returns>True if the given plate has transparent cover</returns>
        public static bool IsCytoView(this PlateType aPlateType)
        {
            return (msrPlateTypes[aPlateType].IsTransparent);
        }

        /// <summary>
        /// Determines if the given plate is a Lumos plate
        /// </summary>
        /// <returns>True if is lumos</returns>
        public static bool IsLumos(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].IsLumos;
        }

        /// <summary>
        /// Determines if plate is E-Sense Plate
        /// </summary>
        /// <returns>True if is E-Sense</returns>
        public static bool IsImpedance(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].IsImpedance;
        }

        /// <summary>
        /// Determines if plate is linear (logical not physical geometry)
        /// </summary>
        /// <returns>True if is linear</returns>
        public static bool IsLogical(this PlateType aPlateType)
        {
            // Decided by a fixed list of three types rather than the table, so it returns false
            // instead of throwing for a type missing from the table.
            return aPlateType == PlateType.LinearTwelveWell
                || aPlateType == PlateType.LinearSixWell
                || aPlateType == PlateType.LinearSingleWell64;
        }

        /// <summary>
        /// Determines if stim paddle electrode
        /// </summary>
        /// <returns>True if plate has stim paddle electrodes</returns>
        public static bool IsStimPaddleElectrode(this PlateType aPlateType, ChannelId aChannel)
        {
            // HasStimPaddles short-circuits to false before the paddle list is built; Contains
            // then scans the lazy sequence, rerunning the mapping filter on each call.
            return aPlateType.HasStimPaddles() && aPlateType.GetStimPaddleElectrodes().Contains(aChannel);
        }

        /// <summary>
        /// Determines if same number of wells
        /// </summary>
        /// <returns>True if same number of wells</returns>
        public static bool EqualsWellCount(this PlateType aPlateType, PlateType aPlateTypeCompare)
        {
            // Compares only well counts, so two different plate types with the same count return
            // true; both types must be in the table.
            return GetPlateDimensions(aPlateType).NumberOfWells == GetPlateDimensions(aPlateTypeCompare).NumberOfWells;
        }

        /// <summary>
        /// Determines if plate exists for this enumeration
        /// </summary>
        /// <returns>True if platetype exists</returns>
        public static bool Exists(this PlateType aPlateType)
        {
            // Uses ContainsKey instead of the indexer, so a type missing from the table yields
            // false rather than an exception, which lets callers guard the other methods with it.
            return msrPlateTypes != null && msrPlateTypes.ContainsKey(aPlateType);
        }

        /// <summary>
        /// Returns artichoke count
        /// </summary>
        /// <returns>Artichoke count</returns>
        public static int ArtichokeCount(this PlateType aPlateType)
        {
            // Integer division truncates: 768 channels give 12, 100 give 1, and any plate with
            // fewer than 64 channels gives 0.
            return aPlateType.GetNumChannels()/64;
        }

        /// <summary>
        /// Determines if the Plate is OptiClear (no electrodes under
        /// the well recording
        /// </summary>
        public static bool IsOptiClear(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].IsOpticlear;
        }

        /// <summary>
        /// Determines if the Plate is a BioCircuit plate
        /// </summary>
        public static bool IsBioCircuit(this PlateType aPlateType)
        {
            return msrPlateTypes[aPlateType].IsCircuit;
        }

        public static bool HasChannels(this PlateType aPlateType)
        {
            // Each operand looks the type up again. Because of the && order, the channel count is
            // read only when both flags are false, and a plate with a positive count still reports
            // no channels when either flag is set.
            return !aPlateType.IsOptiClear() && !aPlateType.IsImpedance() && (aPlateType.GetNumChannels() > 0);
        }
    }
}
