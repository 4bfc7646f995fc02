using System.Linq;

namespace Lorlato.Files.Tagging
{
    /// <summary>
    /// Used to prototype serialization
    /// </summary>
    internal static class TagBlockMetaDataExtensions
    {
        /// <summary>
        /// A fixed 24-byte header: id, two reserved bytes, two durations and exactly two channel
        /// array ids. The description follows it.
        /// </summary>
        public const int MinSerializedSize =
        sizeof(ushort) + // TagBlockId
        sizeof(short) + // Extra/Reserved Short
        sizeof(double) + // Stim Duration
        sizeof(double) + // AEBlanking Duration
        (2*sizeof(ushort)); // ChannelArray IDs


        /// <summary>
        /// Filler id written in place of missing channel arrays, so two ids are always stored.
        /// </summary>
        public const int NullChannelArrayId = 0;

        /// <summary>
        /// Returns the minimum size plus the serialized size of the tag block description
        /// </summary>
        public static int SerializedSize(this ITagBlockMetaData aTagBlock)
            => MinSerializedSize + aTagBlock.TagBlockDescription.SerializedSize();

        /// <summary>
        /// Serialize a tag block and inside it, it's data from the channel arrays
        /// </summary>
        public static unsafe int SerializeMetaData(this ITagBlockMetaData aTagBlock,byte[] aTarget, long aOffset = 0)
        {
            // Only the fixed header is checked here; StringSerDesExtensions.Serialize is left to
            // handle the description's bytes.
            Serdes.VerifyCanActOn(aTarget, aOffset, MinSerializedSize);
            var xOffset = aOffset;

            fixed (byte* bufferPointer = aTarget)
            {
                // tag id
                *(ushort*)(bufferPointer + xOffset) = aTagBlock.TagId;
                xOffset += sizeof(ushort);
                *(short*) (bufferPointer + xOffset) = 0;
                xOffset += sizeof(short);

                // Periods
                *(double*) (bufferPointer + xOffset) = aTagBlock.StimulationDuration();
                xOffset += sizeof(double);
                *(double*)(bufferPointer + xOffset) = aTagBlock.ArtifactEliminationDuration();
                xOffset += sizeof(double);


                // serialize all the channel to array id mappings
                var orderedIds = aTagBlock.ChannelArrayIds.OrderBy(a => a).ToList();
                // Zero ids become two null ids, and one id gets one null id after it. More than
                // two can't fit the fixed layout.
                if (orderedIds.Count < 2)
                {
                    if (orderedIds.Count < 1)
                    {
                        orderedIds.Add(NullChannelArrayId);
                    }
                    orderedIds.Add(NullChannelArrayId);
                }
                else if (orderedIds.Count > 2)
                    throw new System.IndexOutOfRangeException("Too many channel array ID's in TagBlock.");

                foreach (var id in orderedIds)
                {
                    *(ushort*)(bufferPointer + xOffset) = id;
                    xOffset += sizeof(ushort);
                }


                //serialize tag block description
                xOffset += StringSerDesExtensions.Serialize(aTagBlock.TagBlockDescription, aTarget, xOffset);

                // Returns the bytes written, which is the header plus the description and equals
                // SerializedSize.
                return (int)(xOffset - aOffset);
            }
        }
    }
}
