/*
 * Holds immutable metadata for one tag block: an id, up to two channel array ids, the stimulation
 * and artifact-elimination durations, and a description. Equality is by value against any
 * ITagBlockMetaData. The block can be read back from a fixed binary layout: a ushort id, a ushort
 * count, two doubles, two ushort channel slots, then a serialized string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlato.Files.Tagging {
    public class TagBlockMetaData : ITagBlockMetaData {
        public const ushort UnattributedTagId = ushort.MaxValue;
        public const long UnattributedTagSample = -1;

        private readonly double mrStimDuration;
        private readonly double mrArtifactElimDuration;

        public TagBlockMetaData(ushort aId, IEnumerable<ushort> aChannelArrayIds, double aStimulationDuration,
                double aArtifactEliminationDuration, String aDescription = null) {
            this.TagId = aId;
            this.ChannelArrayIds = aChannelArrayIds;
            this.mrStimDuration = aStimulationDuration;
            this.mrArtifactElimDuration = aArtifactEliminationDuration;
            // A null description is stored as "", so Equals never compares against null from this
            // class.
            this.TagBlockDescription = aDescription ?? "";
        }

        public ushort TagId {get;}
        public IEnumerable<ushort> ChannelArrayIds {get;}
        public string TagBlockDescription {get;}

        public double StimulationDuration() {
            return mrStimDuration;
        }

        public double ArtifactEliminationDuration() {
            return mrArtifactElimDuration;
        }

        public override bool Equals(object obj) {
            if (!(obj is ITagBlockMetaData other) || ReferenceEquals(null, other)) return false;
            if (other.TagId != TagId ||
                !other.ChannelArrayIds.SequenceEqual(ChannelArrayIds)) return false;
            // double.Equals treats NaN as equal to NaN, unlike ==, so two blocks with NaN
            // durations still compare equal.
            if (!other.StimulationDuration().Equals(StimulationDuration())) return false;
            if (!other.ArtifactEliminationDuration().Equals(ArtifactEliminationDuration())) return false;
            return other.TagBlockDescription == TagBlockDescription;
        }

        /// <summary>
        /// Adds up to 2 + 2 + 8 + 8 + 4 = 24 bytes before the description string.
        /// </summary>
        const int MinSize = sizeof(UInt16) + sizeof(UInt16) + sizeof(Double) + sizeof(Double) + MinChannelArrayIdsSize;
        // Always serialize 2 channel IDs for now.
        const int MinChannelArrayIdsSize = sizeof(UInt16) * 2;

        internal unsafe static TagBlockMetaData Deserialize(byte[] aTarget, int aOffset = 0) {
            Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);
            fixed (byte* bytesBaseAddr = aTarget) {
                int cursor = aOffset;
                ushort id = *(ushort*) (bytesBaseAddr + cursor);
                cursor += sizeof(ushort);

                // The value read here does not limit how many channel slots are read; both fixed
                // slots are always read.
                var numStorableChanIds = *(ushort*) (bytesBaseAddr + cursor);
                cursor += sizeof(ushort);

                double stimDur = *(double*) (bytesBaseAddr + cursor);
                cursor += sizeof(double);

                double artifact = *(double*) (bytesBaseAddr + cursor);
                cursor += sizeof(double);

                var chanIds = new List<ushort>();

                // A channel ID of 0 marks an unused slot.
                var read = *(ushort*) (bytesBaseAddr + cursor);
                if(read != 0) {
                    chanIds.Add(read);
                }
                cursor += sizeof(ushort);
                read = *(ushort*) (bytesBaseAddr + cursor);
                if(read != 0) {
                    chanIds.Add(read);
                }
                cursor += sizeof(ushort);

                // The string reader performs its own bounds check, since MinSize covers only the
                // fixed part.
                var tagDescription = StringSerDesExtensions.Deserialize(aTarget, cursor);

                return new TagBlockMetaData(id, chanIds, stimDur, artifact, tagDescription);
            }
        }
    }
}
