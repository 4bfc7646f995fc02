/*
 * A dose event tag records which wells were dosed and from which source well, as pairs of
 * destination and source wells, along with a description. The constructors pass the destination
 * wells (each with all electrodes) and this level's padded size up to LocationListEventTagEntry,
 * which holds them as the event's locations. The source wells and the description stay at this
 * level. Serialize writes the ancestor levels first and then appends a well count, one ushort per
 * source well and the description; Deserialize reads them back and pairs the stored source wells
 * with destination wells the caller has already read. Revise and the clone methods build new
 * entries instead of changing this one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Tagging
{
    public class DoseTagEntry : LocationListEventTagEntry
    {
        public readonly string Description;
        public readonly IEnumerable<WellCoordinates> SourceWells;
        /// <summary>
        /// Each tuple is (destination well, source well): Item1 feeds the base locations and Item2
        /// feeds SourceWells.
        /// </summary>
        public readonly ReadOnlyCollection<Tuple<WellCoordinates, WellCoordinates>> WellSourceMappings;

        /// <summary>
        /// Deserialize checks that at least this many bytes remain before it reads the well count.
        /// </summary>
        public const int MinSize = 8;

        /// <summary>
        /// Serialized size for the entire Tag entity
        /// </summary>
        public override int Size => base.Size + LocalSize;

        /// <summary>
        /// Serialized size for just this level of the heirarchy
        /// </summary>
        private int LocalSize
            => SizeOfMembers(SourceWells.Count(), Description);

        /// <summary>
        /// Stamps the creation date with DateTime.Now; the private constructor is used when a
        /// stored creation date must be kept.
        /// </summary>
        public DoseTagEntry(string aDescription, IEnumerable<Tuple<WellCoordinates, WellCoordinates>> aLocationMapping, double aSamplingFrequency, long aEventTimeSample, long aDuration, Guid aTagGuid, int aRevisionNumber, FileInfo aFileInfo = null, long aStart = 0L)
            : this(aDescription, aLocationMapping, aSamplingFrequency, aEventTimeSample, aDuration, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart)
        {
        }

        private DoseTagEntry(string aDescription, IEnumerable<Tuple<WellCoordinates, WellCoordinates>> aLocationMapping, double aSamplingFrequency, long aEventTimeSample, long aDuration, DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber, FileInfo aFileInfo = null, long aStart = 0L)
            : base(aLocationMapping.Select(aWellCoords => new ElectrodePosition(aWellCoords.Item1, ElectrodeCoordinates.All)), aSamplingFrequency, aEventTimeSample, aDuration, TagType.DoseEvent, aCreatedDate, aTagGuid, aRevisionNumber, SizeOfMembers(aLocationMapping.Count(), aDescription), aFileInfo, aStart)
        {
            // The mapping is copied into a list, so later changes to the caller's sequence do not
            // alter WellSourceMappings.
            WellSourceMappings = new ReadOnlyCollection<Tuple<WellCoordinates, WellCoordinates>>(aLocationMapping.ToList());
            SourceWells = aLocationMapping.Select(aMapping => aMapping.Item2);
            Description = aDescription;
        }

        /// <summary>
        /// The local size is a 4-byte int for the well count (held in cRevisionNumberSize), one
        /// WellCoordinates per source well and the serialized description. The sum is rounded up to
        /// a multiple of 4 by adding 3 and clearing the low two bits: a sum of 13 gives (13 + 3)
        /// &amp; ~3 = 16, and 16 stays 16. The unsafe block is needed for sizeof(WellCoordinates).
        /// </summary>
        private static int SizeOfMembers(int aNumberOfSourceWells, string aDescriptionString)
        {
            unsafe
            {
                const int cRevisionNumberSize = sizeof(int);
                var lDescriptionStringSize = aDescriptionString.SerializedSize();
                return (cRevisionNumberSize
                    + sizeof(WellCoordinates) * aNumberOfSourceWells
                    + lDescriptionStringSize
                    + 3) & ~0x03;
            }
        }

        /// <summary>
        /// WellCoordinates.All matches any entry; any other well must be among the base class's
        /// LocationsWells, which are the destination wells.
        /// </summary>
        public bool ContainsWell(WellCoordinates aWell)
            => aWell == WellCoordinates.All || LocationsWells.Contains(aWell);

        #region Managing Tag State
        /// <summary>
        /// Keeps the creation date, guid and revision, and changes only the file and start
        /// position.
        /// </summary>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            return new DoseTagEntry(Description, NonReadonlyMappingDict, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart);
        }

        /// <summary>
        /// Keeps the file, but the start position falls back to the constructor default of 0.
        /// </summary>
        public override TagEntry CloneToRevision(int aRevision)
            => new DoseTagEntry(Description, NonReadonlyMappingDict, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, aRevision, SourceFile);

        /// <summary>
        /// The shifted value is checked before revising. With EventTimeSample 100, an offset of
        /// -150 throws, while -40 gives a new entry at 60 with the revision raised by one.
        /// </summary>
        public override EventTagEntry OffsetStartingSample(long aSampleOffset)
        {
            if (((EventTimeSample + aSampleOffset) < 0L))
                throw new ArgumentOutOfRangeException("Event Time Sample cannot be negative!");
            return Revise(aEventTimeSample: (EventTimeSample + aSampleOffset));
        }

        /// <summary>
        /// Each null argument keeps the current value. The result has RevisionNumber + 1, the same
        /// guid and file, start 0 and a fresh creation date from the public constructor; the
        /// sampling frequency cannot be changed here.
        /// </summary>
        public DoseTagEntry Revise(string aDescription = null, List<Tuple<WellCoordinates, WellCoordinates>> aLocationMappings = null, long? aEventTimeSample = null, long? aDuration = null)
        {
            var description = aDescription ?? Description;
            var aLocationDict = aLocationMappings ?? NonReadonlyMappingDict;
            var samplefreq = SamplingFrequency;
            var ets = aEventTimeSample ?? EventTimeSample;
            var duration = aDuration ?? EventDurationSamples;

            return new DoseTagEntry(description, aLocationDict, samplefreq,
                ets, duration,
                TagGuid, RevisionNumber + 1, SourceFile, 0);
        }

        #endregion

        /// <summary>
        /// Built anew on each access, so the constructors receive a mutable copy of the mappings.
        /// </summary>
        private List<Tuple<WellCoordinates, WellCoordinates>> NonReadonlyMappingDict => new List<Tuple<WellCoordinates, WellCoordinates>>(WellSourceMappings);

        /// <summary>
        /// The well values are placed into a composite format string, and base.ToString and
        /// Description fill {0} and {1} afterwards.
        /// </summary>
        public override string ToString()
        {
            var s = "{0}, SourceLocations: ";
            foreach (var well in SourceWells)
            {
                s += $"{well}, ";
            }
            s += ", Description: {1}";
            return string.Format(s, base.ToString(), Description);
        }

        public override bool Equals(object aObj)
        {
            var other = aObj as DoseTagEntry;

            if(other.IsNull())
                return false;
            // The cheap size comparison runs before the element-by-element checks.
            if (other.Size != Size)
                return false;

            // Source wells must match in the same order, and descriptions are compared with string
            // equality.
            return base.Equals(aObj) && other.SourceWells.SequenceEqual(SourceWells) && other.Description == Description;
        }

        #region Serialization

        /// <summary>
        /// Writes after the ancestor levels, at aOffset + base.Size, then pads up to aOffset + Size
        /// so the block keeps the 4-byte rounding from SizeOfMembers.
        /// </summary>
        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            var finalOffset = base.Size + aOffset;
            Serdes.VerifyCanActOn(aTarget, finalOffset, LocalSize);

            fixed (byte* bufferPointer = aTarget)
            {
                #region Xsum
                *(int*)(bufferPointer + finalOffset)
                    = SourceWells.Count();
                finalOffset += sizeof(int);
                // Each source well is written as its hash truncated to a ushort, and the offset
                // advances by sizeof(WellCoordinates), the same per-well size used in
                // SizeOfMembers and in Deserialize.
                foreach (var well in SourceWells)
                {
                    *(ushort*)(bufferPointer + finalOffset)
                        = (ushort)well.GetHashCode();
                    finalOffset += sizeof(WellCoordinates);
                }

                // The string serializer returns the number of bytes it wrote, which moves the
                // offset to where the padding starts.
                finalOffset += StringSerDesExtensions.Serialize(Description, aTarget, finalOffset);
                #endregion
                TagEntry.AddPadding(finalOffset, aOffset + Size, bufferPointer);
            }
        }

        /// <summary>
        /// aOffset points just past the ancestor levels, and aWells holds the destination wells in
        /// their stored order.
        /// </summary>
        internal static unsafe DoseTagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber, double aFrequency, long aEventTimeSample, long aDuration, WellCoordinates[] aWells, byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1L)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);

            fixed (byte* bufferPointer = aTarget)
            {
                int lOffest = aOffset;
                var lNumberOfSourceWells = *((int*)(bufferPointer + lOffest));
                lOffest += sizeof(int);

                // Rejects a negative count before it reaches the buffer check and the list
                // capacity.
                if (lNumberOfSourceWells < 0)
                    throw new Exception("We can't have less than 0 Source WellCoordinates in a dose tag. Something has gone terribly wrong.");

                // Confirms that the whole well array fits in the buffer before any element is
                // read.
                Serdes.VerifyCanActOn(aTarget, lOffest, lNumberOfSourceWells * sizeof(WellCoordinates));
                var mapping = new List<Tuple<WellCoordinates, WellCoordinates>>(lNumberOfSourceWells);
                // The i-th stored source well is paired with aWells[i], so both lists must have
                // the same length.
                if (lNumberOfSourceWells != aWells.Count())
                    throw new Exception("Wells/Source Wells number mismatch during desierialization.");
                for (int i = 0; i < lNumberOfSourceWells; i++)
                {
                    // The ushort is turned back into a WellCoordinates, mirroring the truncated
                    // hash that Serialize writes.
                    var sourceWet = *((ushort*) (bufferPointer + lOffest));
                    lOffest += sizeof(WellCoordinates);
                    mapping.Add(new Tuple<WellCoordinates, WellCoordinates>(aWells[i], new WellCoordinates(sourceWet)));
                }


                var lDescriptionString = StringSerDesExtensions.Deserialize(aTarget, lOffest);

                // The private constructor keeps the stored creation date instead of stamping a new
                // one.
                return new DoseTagEntry(lDescriptionString, mapping, aFrequency, aEventTimeSample, aDuration, aCreationDate, aGuid, aRevisionNumber, aSource, aStart);
            }
        }

        #endregion
    }
}
