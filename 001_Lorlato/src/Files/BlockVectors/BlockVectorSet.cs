/*
 * Groups a header, an optional header extension and a data block into one continuous block vector,
 * and cross-links the three so each non-null block references the other two. The constructor links
 * them, then builds block metadata from the header's fields, using defaults wherever the extension
 * is null. It also builds continuous metadata from the given channels with a single empty data set
 * name. ReLinkSets restores the same cross-links among clones after a set of blocks has been
 * copied. Enumeration yields header, extension and data in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Lorlato.NaCl;
using Lorlato.NaCl.Channels;
using MathNet.Numerics;

namespace Lorlato.Files.BlockVectors
{
    public class BlockVectorSet : IContinuousBlockVector
    {
        /// <summary>
        ///     Read-only Block Vector Header
        /// </summary>
        [PublicAPI]
        public readonly BlockVectorHeader BlockVectorHeader;
        /// <summary>
        /// The actual data block
        /// </summary>
        private BlockVectorData mBlockVectorData;
        /// <summary>
        /// When a different block is assigned, LinkSet runs before the field is stored, so the
        /// header and extension point at the new block and the new block points back to them; the
        /// previously held block keeps its own references.
        /// </summary>
        [PublicAPI]
        public BlockVectorData BlockVectorData { 
            get => mBlockVectorData; 
            set {
                if (mBlockVectorData != value)
                {
                    // The readonly header and extension fields are read here, so in the
                    // constructor they must be assigned before the first assignment to this
                    // property.
                    LinkSet(BlockVectorHeader, BlockVectorHeaderExtension, value);
                    mBlockVectorData = value;
                }
            } 
        }
        [PublicAPI]
        public uint BlockSize => BlockVectorHeader.BlockSize;

        /// <summary>
        /// Read-only Block Vector Extension Header
        /// </summary>
        [PublicAPI]
        public readonly BlockVectorHeaderExtension BlockVectorHeaderExtension;

        [PublicAPI]
        public IContinuousBlockVectorMetadata ContinuousBlockVectorMetadata { get; }
        public FileDataBlock DataRegion => BlockVectorData;

        public IBlockVectorMetadata Metadata { get; }

        public BlockVectorSet([NotNull] IReadOnlyList<ChannelId> aChannels, BlockVectorHeader aBlockVectorHeader, BlockVectorHeaderExtension aBlockVectorHeaderExtension, BlockVectorData aBlockVectorData)
        {
            BlockVectorHeader = aBlockVectorHeader;
            BlockVectorHeaderExtension = aBlockVectorHeaderExtension;
            // A null argument skips the setter's linking, because the field is already null.
            BlockVectorData = aBlockVectorData;

            // Linking again here covers that null case, so the header and extension still
            // reference each other. When data is present, the links are simply rewritten with the
            // same values.
            LinkSet(BlockVectorHeader, BlockVectorHeaderExtension, BlockVectorData);
            // The header's fields are read without a fallback, so it must be non-null here. Each
            // extension field falls back instead: version 0.0, ContinuousFile, empty name and
            // description, DateTime.MinValue dates and NaN duration. The sample type is fixed to
            // Short, the vector header size to 0 and the data set count to 1.
            Metadata = new BlockVectorMetadata(
                BlockVectorHeaderExtension?.VersionMajor ?? 0,
                BlockVectorHeaderExtension?.VersionMinor ?? 0,
                BlockVectorHeaderExtension?.DataType ?? BlockVectorDataType.ContinuousFile,
                SampleType.Short,
                BlockVectorHeaderExtension?.Name ?? string.Empty,
                BlockVectorHeaderExtension?.Description ?? string.Empty,
                BlockVectorHeader.SamplingFrequency,
                BlockVectorHeader.VoltageScale,
                0,
                BlockVectorHeader.BlockHeaderSize,
                BlockVectorHeader.NumberOfChannelsPerBlock,
                1,
                BlockVectorHeader.NumberOfSamplesPerBlock,
                BlockVectorHeader.BlockVectorStartTime,
                BlockVectorHeader.ExperimentStartTime,
                BlockVectorHeaderExtension?.AddedDate ?? DateTime.MinValue,
                BlockVectorHeaderExtension?.ModifiedDate ?? DateTime.MinValue,
                BlockVectorHeaderExtension?.Duration ?? double.NaN,
                aBlockVectorData
            );
            // One data set whose name is the empty string, matching the data set count of 1 given
            // above.
            ContinuousBlockVectorMetadata = new ContinuousBlockVectorMetadata(aChannels, new [] { "" });
        }

		/// <summary>
		/// Every non-null block receives the other two as references; a null argument is still
		/// written into the others, so it clears any earlier link there.
		/// </summary>
		private static void LinkSet(BlockVectorHeader aBlockVectorHeader, BlockVectorHeaderExtension aBlockVectorHeaderExtension, BlockVectorData aBlockVectorData)
        {
            if (aBlockVectorHeader != null)
            {
                aBlockVectorHeader.BlockVectorData = aBlockVectorData;
                aBlockVectorHeader.BlockVectorHeaderExtension = aBlockVectorHeaderExtension;
            }
            if (aBlockVectorHeaderExtension != null)
            {
                aBlockVectorHeaderExtension.BlockVectorData = aBlockVectorData;
                aBlockVectorHeaderExtension.BlockVectorHeader = aBlockVectorHeader;
            }
            if (aBlockVectorData != null)
            {
                aBlockVectorData.BlockVectorHeader = aBlockVectorHeader;
                aBlockVectorData.BlockVectorHeaderExtension = aBlockVectorHeaderExtension;
            }
        }

        /// <summary>
        /// For each entry in aNewSet that aClone2Orig maps to an original, the clone copies the
        /// original's links, translated through aOrig2Clone. For example, clone D2 of data D, whose
        /// header H was cloned to H2, gets H2 as its header. A link whose target has no clone
        /// leaves the clone's current value in place.
        /// </summary>
        public static void ReLinkSets([NotNull] IEnumerable<FileDataBlock> aNewSet, [NotNull] IDictionary<FileDataBlock, FileDataBlock> aClone2Orig, [NotNull] IDictionary<FileDataBlock, FileDataBlock> aOrig2Clone)
        {
            foreach (var lBlock in aNewSet)
            {
                if (lBlock is Entry lEntry)
                {
                    // The switch branches on the record's parser ID, not on the object's runtime
                    // type, so the cast in each case relies on the ID and the class agreeing; a
                    // mismatch throws InvalidCastException.
                    var lType = lEntry.EntryRecord.ParserID;
                    var lFound = aClone2Orig.TryGetValue(lEntry, out var lOriginal);
                    // Entries with no original are skipped, except the three block-vector kinds,
                    // which must always have one.
                    if (lFound)
                        switch (lType)
                        {
                            case EntryRecordID.BlockVectorData:
                                var lTargetBlock = (BlockVectorData)lEntry;
                                // The original must be of the same kind as the clone, or the set
                                // cannot be rebuilt and a SerializationException is thrown.
                                if (lOriginal is BlockVectorData lOriginalBlock)
                                {
                                    // The "as" cast stores null if the mapped clone is of another
                                    // type.
                                    if (lOriginalBlock.BlockVectorHeader != null && aOrig2Clone.TryGetValue(lOriginalBlock.BlockVectorHeader, out var lReplacement))
                                        lTargetBlock.BlockVectorHeader = lReplacement as BlockVectorHeader;
                                    if (lOriginalBlock.BlockVectorHeaderExtension != null && aOrig2Clone.TryGetValue(lOriginalBlock.BlockVectorHeaderExtension, out lReplacement))
                                        lTargetBlock.BlockVectorHeaderExtension = lReplacement as BlockVectorHeaderExtension;
                                }
                                else
                                    throw new SerializationException("Something has gone wrong, no BlockVectorData found");
                                break;
                            case EntryRecordID.BlockVectorHeader:
                                var lTargetHeader = (BlockVectorHeader)lEntry;
                                if (lOriginal is BlockVectorHeader lOriginalHeader)
                                {
                                    if (lOriginalHeader.BlockVectorData != null && aOrig2Clone.TryGetValue(lOriginalHeader.BlockVectorData, out var lHeaderReplacement))
                                        lTargetHeader.BlockVectorData = lHeaderReplacement as BlockVectorData;
                                    if (lOriginalHeader.BlockVectorHeaderExtension != null && aOrig2Clone.TryGetValue(lOriginalHeader.BlockVectorHeaderExtension, out lHeaderReplacement))
                                        lTargetHeader.BlockVectorHeaderExtension = lHeaderReplacement as BlockVectorHeaderExtension;
                                }
                                else
                                    throw new SerializationException("Something has gone wrong, no BlockVectorHeader found");
                                break;
                            case EntryRecordID.BlockVectorHeaderExtension:
                                var lTargetHeaderExtension = (BlockVectorHeaderExtension)lEntry;
                                if (lOriginal is BlockVectorHeaderExtension lOriginalHeaderExtension)
                                {
                                    if (lOriginalHeaderExtension.BlockVectorHeader != null && aOrig2Clone.TryGetValue(lOriginalHeaderExtension.BlockVectorHeader, out var lExtensionReplacement))
                                        lTargetHeaderExtension.BlockVectorHeader = lExtensionReplacement as BlockVectorHeader;
                                    if (lOriginalHeaderExtension.BlockVectorData != null && aOrig2Clone.TryGetValue(lOriginalHeaderExtension.BlockVectorData, out lExtensionReplacement))
                                        lTargetHeaderExtension.BlockVectorData = lExtensionReplacement as BlockVectorData;
                                }
                                else
                                    throw new SerializationException("Something has gone wrong, no BlockVectorHeaderExtension found");
                                break;
                        }
                    else if (lType is EntryRecordID.BlockVectorHeader or EntryRecordID.BlockVectorHeaderExtension or EntryRecordID.BlockVectorData)
                        throw new SerializationException($"Something has gone wrong : {lEntry} not found");
                }
            }
        }

        /// <summary>
        /// Always yields three items in fixed order; the extension or data item is null when the
        /// set was built without one.
        /// </summary>
        public IEnumerator<Entry> GetEnumerator()
        {
            yield return BlockVectorHeader;
            yield return BlockVectorHeaderExtension;
            yield return BlockVectorData;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
