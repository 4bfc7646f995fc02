using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files
{
    /// <summary>
    /// In-memory representation of ChannelId[] data saved to scratch files.
    /// </summary>
    public class BasicChannelArray
    {
        /// <summary>Defines the minimum size of an embedded <see cref="BasicChannelArray" /> (plate type and channel count).</summary>
        public const int MinSize = 8;

        /// <summary>
        /// Specifies the type of plate that the mapping corresponds to.
        /// </summary>
        public readonly PlateType PlateType;

        /// <summary>
        /// Specifies the mapping of all of the other channels in the array.
        /// </summary>
        public readonly ChannelMapping[] ChannelMappings;

        /// <summary>
        /// Standard constructor: binds values into read-only fields.
        /// </summary>
        /// <param name="aPlateType">The <see cref="PlateType" /> for the array.</param>
        /// <param name="aChannelMappings">The <see cref="ChannelMapping" />[] for the array.</param>
        public BasicChannelArray(PlateType aPlateType, ChannelMapping[] aChannelMappings)
        {
            if (aChannelMappings.Length > uint.MaxValue)
            {
                throw new ArgumentException("Channel mapping is too long to serialize");
            }
            PlateType       = aPlateType;
            ChannelMappings = aChannelMappings;
        }

        /// <summary>
        /// Convenience method to easily retrieve the <see cref="ChannelId" />[] for this array.
        /// </summary>
        public ChannelId[] ChannelsIds => ChannelMappings.Select(a => a.ChannelID).ToArray();

        /// <summary>
        /// Calculates the total size (in bytes) that this array will be when serialized.
        /// </summary>
        public virtual int Size => LocalSize;
        /// <summary>
        /// Serialized size is the 8-byte header (plate type and count) plus one raw ChannelMapping
        /// per entry. With no mappings it is exactly MinSize.
        /// </summary>
        unsafe private int LocalSize => MinSize + ChannelMappings.Sum(aMapping => sizeof(ChannelMapping));

        /// <summary>
        /// Simple data equality check.
        /// </summary>
        /// <param name="aOther">The object to compare against.</param>
        /// <returns></returns>
        public override bool Equals(object aOther)
        {
            // Size is virtual, so a derived array that carries extra serialized data is told apart
            // here before any element is compared.
            if (aOther is BasicChannelArray Other)
            {
                if (Other.Size != Size)
                {
                    return false;
                }
                var Result = Other.PlateType == PlateType
                          && Other.ChannelMappings.SequenceEqual(ChannelMappings);
                return Result;
            }
            return false;
        }

        /// <summary>
        /// Hash reflects contained values.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // This mix is order-sensitive, matching the SequenceEqual in Equals. Unchecked
                // lets the multiply by 397 wrap instead of throwing. An empty array hashes to the
                // plate type value alone.
                int aResult = (int)PlateType;
                foreach (var aMapping in ChannelMappings)
                {
                    aResult *= 397;
                    aResult ^= aMapping.GetHashCode();
                }
                return aResult;
            }
        }

        /// <summary>
        /// Bulky string representation of instance.  NOT suitable for console/screen output!
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"PlateType: {PlateType}, ChannelMappings: {Environment.NewLine}{string.Join(Environment.NewLine, ChannelMappings)}";
        }

        /// <summary>
        /// Serializes this table to a specific offset in the provided buffer.
        /// </summary>
        /// <param name="aTarget">The array to serialize to.</param>
        /// <param name="aOffset">The location in <paramref name="aTarget"/> to serialize to.</param>
        /// <returns>The number of bytes written to the target buffer.</returns>
        unsafe public virtual int Serialize(byte[] aTarget, int aOffset = 0)
        {
            int aIndex = aOffset;

            // The pointer writes below bypass array bounds checks, so the whole LocalSize must be
            // confirmed to fit from the offset first.
            Serdes.VerifyCanActOn(aTarget, aIndex, LocalSize);

            // Layout is the plate type as a 4-byte int, then the mapping count as a 4-byte int,
            // then each ChannelMapping copied raw in array order, all in host byte order.
            fixed (byte* aTargetWindow = aTarget)
            {
                (*(int*)(aTargetWindow + aIndex)) = (int)PlateType;
                                                  aIndex += sizeof(int);

                (*(int*)(aTargetWindow + aIndex)) = ChannelMappings.Count();
                                                  aIndex += sizeof(int);

                foreach (var aMapping in ChannelMappings)
                {
                    (*(ChannelMapping*)(aTargetWindow + aIndex)) = aMapping;
                                                            aIndex += sizeof(ChannelMapping);
                }
            }

            // When no exception is thrown this equals LocalSize.
            return aIndex - aOffset;
        }

        /// <summary>
        /// Deserializes an array into this type.
        /// </summary>
        /// <param name="aTarget">The array to load serialized data from.</param>
        /// <param name="aOffset">The location in the array to start deserializing from.</param>
        /// <returns>An instance of this type.</returns>
        unsafe public static BasicChannelArray Deserialize(byte[] aTarget, int aOffset = 0)
        {
            // Only the 8-byte header is checked here. The mapping bytes are checked once the count
            // is known.
            Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);

            fixed (byte* aTargetWindow = aTarget)
            {
                int aIndex     = aOffset;
                // Plate values without a defined PlateType are rejected before any mapping is
                // read.
                var aPlateType = (PlateType)(*(uint*)(aTargetWindow + aIndex));

                if (!aPlateType.Exists())
                {
                    throw new InvalidOperationException("Unsupported Plate Type");
                }
                aIndex += sizeof(PlateType);

                var aArraySize    = *(int*)(aTargetWindow + aIndex);
                                  aIndex += sizeof(int);
                // The long multiply keeps a large count from overflowing int. A zero count yields
                // an empty array. A negative count passes this check, and the array allocation
                // below then throws OverflowException.
                if (aArraySize > 0 && aIndex + (long)aArraySize * sizeof(ChannelMapping) > aTarget.Length)
                {
                    throw new InvalidDataException("Channel mapping extends past the end of the data");
                }
                var aChannelArray = new ChannelMapping[aArraySize];

                for (int i = 0; i < aArraySize; i++)
                {
                    // Each mapping is a raw struct copy, so the bytes must match the in-memory
                    // layout of ChannelMapping on this platform.
                    aChannelArray[i] = *(ChannelMapping*)(aTargetWindow + aIndex);
                                     aIndex += sizeof(ChannelMapping);
                }

                // The array built here is owned by the new instance.
                return new BasicChannelArray(aPlateType, aChannelArray);
            }
        }

        /// <summary>
        /// Used internally to safely provide a (mutable) copy of a read-only instance.
        /// </summary>
        /// <returns></returns>
        internal BasicChannelArray Clone() => new BasicChannelArray(PlateType, ChannelMappings.ToArray());
    } // class BasicChannelArray
} // namespace Lorlato.Files
