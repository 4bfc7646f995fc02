/*
 * A file entry wrapping a channel array that pairs channel IDs with electrode positions for one
 * plate type. The entry's record is tagged as a channel array and sized from the wrapped array.
 * Serialization, equality and indexing all delegate to that array. RemapTo produces a new entry
 * for another plate while keeping the same file location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;


namespace Lorlato.Files.Entries
{
    public class ChannelMappingEntry : Entry, IEnumerable<ChannelMapping>
    {
        public const int HeadSize = 8;

        readonly BasicChannelArray mrBasicChannelArray;

        /// <summary>
        /// Copies the given mappings into a new array before wrapping them, so later changes to
        /// aChannelMappings do not reach the entry.
        /// </summary>
        public ChannelMappingEntry(PlateType aPlateType, ChannelMapping[] aChannelMappings, FileInfo aSourceFile = null, long aStart = -1)
            : this(new BasicChannelArray(aPlateType, aChannelMappings.ToArray()), aSourceFile, aStart)
        {

        }

        private ChannelMappingEntry(BasicChannelArray aBasicChannelArray, FileInfo aSourceFile = null, long aStart = -1)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.ChannelArray, aBasicChannelArray.Size))
        {
            mrBasicChannelArray = aBasicChannelArray;
        }
        public long Size => mrBasicChannelArray.Size;

        public long Count => (UInt32)mrBasicChannelArray.ChannelMappings.Length;

        public PlateType PlateType => mrBasicChannelArray.PlateType;

        public ChannelId[] ChannelIds => mrBasicChannelArray.ChannelsIds;

        public ChannelMapping this[UInt32 aIndex]
        {
            get
            {
                return mrBasicChannelArray.ChannelMappings[aIndex];
            }
        }

        public ChannelMapping this[Int64 aIndex]
        {
            get
            {
                // Rejects indexes above UInt32.MaxValue; negative values fall through to the array
                // access and throw there.
                if(aIndex > UInt32.MaxValue)
                {
                    throw new IndexOutOfRangeException();
                }
                return mrBasicChannelArray.ChannelMappings[aIndex];
            }
        }

        public ChannelMappingEntry RemapTo(PlateType aNewPlate)
        {
            // Maps each channel ID of the target plate to its electrode position; ToDictionary
            // throws if the plate lists a channel ID twice.
            var lMap = aNewPlate.GetMappings().ToDictionary(aMapping => aMapping.ChannelID, aMapping => aMapping.ElectrodePosition);

            // Channels the target plate knows get its electrode position; channels it lacks keep
            // their current mapping unchanged.
            var lCMs = mrBasicChannelArray.ChannelMappings.Select(a => lMap.ContainsKey(a.ChannelID) ? new ChannelMapping(lMap[a.ChannelID], a.ChannelID) : a).ToArray();

            return new ChannelMappingEntry(aNewPlate, lCMs, SourceFile, Start);
        }

        public override void Serialize(byte[] aTarget, int aOffset = 0)
        {
            mrBasicChannelArray.Serialize(aTarget, aOffset);
        }

        public static ChannelMappingEntry Deserialize(byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1)
        {
            var lChannelMappings = BasicChannelArray.Deserialize(aTarget, aOffset);
            return new ChannelMappingEntry(lChannelMappings, aSource, aStart);
        }

        public override bool Equals(object aObj)
        {
            // The base comparison runs first, and only if it holds are the wrapped arrays
            // compared.
            if (!base.Equals(aObj)) { return false; }
            var lOthereChannelMappingEntry = aObj as ChannelMappingEntry;

            return lOthereChannelMappingEntry.IsNotNull() && mrBasicChannelArray.Equals(lOthereChannelMappingEntry.mrBasicChannelArray);
        }

        /// <summary>
        /// The clone shares the same channel array instance; only the file and start position
        /// change.
        /// </summary>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            return new ChannelMappingEntry(mrBasicChannelArray, aSourceFile, aStart);
        }

        /// <summary>
        /// Returns the wrapped array itself, not a copy, so changes through it affect this entry.
        /// </summary>
        public static explicit operator BasicChannelArray(ChannelMappingEntry aChannelMappingEntry)
        {
            return aChannelMappingEntry.mrBasicChannelArray;
        }

        public IEnumerator<ChannelMapping> GetEnumerator()
        {
            return mrBasicChannelArray.ChannelMappings.Cast<ChannelMapping>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }       
    }
}
