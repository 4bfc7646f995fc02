/*
 * Describes one plate layout: its channel mappings, well dimensions, availability flags, mapping
 * type, part number and modifier flags. The constructor copies the mappings and derives a GUI name
 * from the type and flags. It then derives a marketing name that moves an AccuSpot or E-Stim+
 * suffix to the front, and a custom name replaces both. CompareTo sorts plates by family, then by
 * well count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.Files;
using Lorlato.Files.Electrodes;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.NaCl.Electrodes
{
	internal class PlateData : IComparable
	{
        public const string DimensionsToken = "Dimensions";

		private const string mcAccuSpotPostFix = "AccuSpot";
		private const string mcEstimPostFix    = "E-Stim+";
		
		private readonly PlateMod               mrPlateMod;
        /// <summary>
        /// This list is filled once from the constructor argument, and NumChannels is its count at
        /// that time.
        /// </summary>
        private readonly List<ChannelMapping>   mrMappings = new List<ChannelMapping>();

		public PlateData(PlateType           aType,
						 IEnumerable<ChannelMapping> aMappings,
						 PlateDimensions        aDimensions,
						 PlateAvailability      aPlateAvailability,
						 MappingType aMappingType,
						 string                 aPartNumber,
						 PlateMod aMod,
						 string                 aCustomName = null)
		{
			mrPlateMod = aMod;
			mrMappings.AddRange(aMappings);

			NumChannels = mrMappings.Count;
			Dimensions = aDimensions;
			PlateAvailability = aPlateAvailability;
			MappingType = aMappingType;
			PartNumber = aPartNumber;
			// GenerateGuiString reads MappingType, PlateAvailability, Dimensions and mrPlateMod,
			// so these must be assigned before this line.
			GuiString = aCustomName ?? GenerateGuiString(aType);
			MarketingString = aCustomName ?? GuiStringToMarketingString(GuiString);
		}

        public IEnumerable<ChannelMapping> Mappings => mrMappings;

        internal int NumChannels {get;}

        internal PlateDimensions Dimensions { get; }

        internal PlateAvailability PlateAvailability { get; }

        internal MappingType MappingType { get; }

        internal string PartNumber { get; }

        public string GuiString { get; }

        public string MarketingString { get; }

        public bool IsTransparent => mrPlateMod.HasFlag(PlateMod.Transparent);

        public bool IsLumos => mrPlateMod.HasFlag(PlateMod.Lumos);

        public bool IsEStimPlus => mrPlateMod.HasFlag(PlateMod.EstimPlus);

        public bool IsCircuit => mrPlateMod.HasFlag(PlateMod.Circuit);

        public bool IsOpticlear => mrPlateMod.HasFlag(PlateMod.Optical);

        public bool IsImpedance => mrPlateMod.HasFlag(PlateMod.Impedance);

        /// <summary>
        /// A Classic flag on a logical plate does not count.
        /// </summary>
        public bool IsClassic => mrPlateMod.HasFlag(PlateMod.Classic) && MappingType == MappingType.Physical;

        internal string GenerateGuiString(PlateType aType)
        {
            if (MappingType == MappingType.Logical)
            {
                // A logical plate with no type gets an empty name, and so an empty marketing name
                // as well.
                if (aType == PlateType.Empty) { return string.Empty; }
                // Pro is checked first, so a plate flagged for both Pro and Edge gets the Pro
                // name.
                if (PlateAvailability.HasFlag(PlateAvailability.MaestroPro)) { return "Smart Plate - Pro"; }
                if (PlateAvailability.HasFlag(PlateAvailability.MaestroEdge)) { return "Smart Plate - Edge"; }
                return "Smart Plate";
            }
            else
            {
                if (PlateAvailability.HasFlag(PlateAvailability.MaestroPro) || PlateAvailability.HasFlag(PlateAvailability.MaestroEdge))
                {
                    // Each later match overwrites the prefix, so with several flags set the last
                    // match wins and impedance beats all others.
                    var prefix = "Classic";
                    if (IsTransparent) prefix = "CytoView";
                    if (IsLumos) prefix = "Lumos";
                    if (IsCircuit) prefix = "BioCircuit";
                    if (IsOpticlear) prefix = "OptiClear";
                    if(IsImpedance) prefix = "CytoView-Z";

                    var postFix = string.Empty;
                    // A suffix is added only for 48 or more wells and only for the three listed
                    // types. All other types keep it empty.
                    if (Dimensions.NumberOfWells >= 48)
                    {
                        if (aType == PlateType.FortyEightWellAccuSpot) postFix = mcAccuSpotPostFix;
                        else if (aType == PlateType.FortyEightWellEStimPlus) postFix = mcEstimPostFix;
                        else if (aType == PlateType.NinetySixWellEStimPlus) postFix = mcEstimPostFix;
                    }

                    var any = IsOpticlear || IsImpedance ? "" : "MEA ";

					// Trim drops the space left by an empty suffix, so a plain 48-well Lumos plate
					// gives "Lumos MEA 48" and a plain 48-well AccuSpot plate gives "Classic MEA
					// 48 AccuSpot".
					return $"{prefix} {any}{Dimensions.NumberOfWells} {postFix}".Trim();
                }

                // Physical plates available for neither Pro nor Edge get a fixed name followed by
                // the well count.
                return $"Artichoke View {Dimensions.NumberOfWells}";
            }
        }

        public int CompareTo(object aOther)
        {
            // The as cast yields null for any object that is not a PlateData, and when the check
            // below holds, this plate sorts after aOther.
            var that = aOther as PlateData;

            if (that.IsNull()) return 1;

            // This is the tie-breaker, returned once both plates fall in the same group.
            var result = Dimensions.NumberOfWells.CompareTo(that.Dimensions.NumberOfWells);

            // Logical plates sort before all physical ones and compare among themselves only by
            // well count.
            if (MappingType == MappingType.Logical)
            {
                if (that.MappingType == MappingType.Logical)
                    return result;

                return -1;
            }
            if (that.MappingType == MappingType.Logical)
                return 1;

            // Physical plates then sort as circuit, others, transparent, Lumos and OptiClear. The
            // flags are tested in that sequence, so a plate with several flags is placed by the
            // first one tested.
            if (that.IsCircuit)
            {
                if (IsCircuit) return result;
                return 1;
            }
            if (IsCircuit) return -1;
            if (that.IsOpticlear)
            {
                if (IsOpticlear) return result;
                return -1;
            }
            if (IsOpticlear) return 1;
            if (that.IsLumos)
            {
                if (IsLumos) return result;
                return -1;
            }
            if (IsLumos) return 1;
            if (that.IsTransparent)
            {
                if (IsTransparent) return result;
                return -1;
            }
            if (IsTransparent) return 1;
            // E-Stim+ only breaks ties: at equal well counts it sorts after a plate without it,
            // and otherwise well count decides.
            if (that.IsEStimPlus)
            {
                if (IsEStimPlus) return result;
                if (result == 0) return -1;
            }
            
            if (IsEStimPlus && result == 0) return 1;
            return result;
        }

        private string GuiStringToMarketingString(string aGuiString)
        {
            var s = aGuiString;

            // Removing the suffix leaves a space that Trim clears, so "Classic MEA 48 AccuSpot"
            // becomes "AccuSpot Classic MEA 48".
            if (s.Contains(mcAccuSpotPostFix))
            {
                s = s.Replace(mcAccuSpotPostFix, string.Empty);
                s = s.Insert(0, "AccuSpot "); 
            }
            else if (s.Contains(mcEstimPostFix))
            {
                s = s.Replace(mcEstimPostFix, string.Empty);
                s = s.Insert(0, "E-Stim+ "); 
            }

            return s.Trim();
        }
    }
}
