/*
 * Abstract base for entries whose single record holds a common block-vector header followed by a
 * type-specific vector header; the record length is the sum of both sizes. Deserialize reads the
 * common part, picks the continuous or discontinuous subclass from its data type, and has that
 * subclass parse the bytes right after it. DataRegion returns the attached data block, or else
 * builds a new block from the header's region on each call. ActualDataBlock accepts only a block
 * equal to that region and from the same source file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Lorlato.NaCl;
using JetBrains.Annotations;

namespace Lorlato.Files.BlockVectors
{
    public abstract class CombinedBlockVectorHeaderEntry : Entry, IBlockVector
    {
        public const ushort CurrentVersionMajor = 1;
        public const ushort CurrentVersionMinor = 1;

        /// <inheritdoc />
        [NotNull]
        [PublicAPI]
        public IBlockVectorMetadata Metadata => mrHeader;

        /// <inheritdoc />
        [PublicAPI]
        [NotNull]
        public FileDataBlock DataRegion => !mActualDataBlock.IsNotNull() ? new BlockVectorData(SourceFile, mrHeader.DataRegion.Start, mrHeader.DataRegion.Length) : mActualDataBlock;

        /// <summary>
        /// Points to the actual DataReocrd
        /// </summary>
        [CanBeNull, PublicAPI]
        public BlockVectorData ActualDataBlock
        {
            get => mActualDataBlock;
            set
            {
                // The comparison is with DataRegion, which is the already attached block if there
                // is one, so a later replacement must equal the current block rather than the
                // header's region.
                if (!DataRegion.Equals(value))
                    throw new ArgumentException("Size of target data does not match");
                // FileInfo does not override Equals, so this needs the very same FileInfo
                // instance, not just an equal path.
                if (!SourceFile.Equals(value.SourceFile))
                    throw new ArgumentException("Source of target data does not match");
                mActualDataBlock = value;
            }
        }

        [PublicAPI]
        [NotNull]
        public abstract CombinedBlockVectorHeaderEntry Clone([CanBeNull] DateTime? aNewAddedDate = null, [CanBeNull] DateTime? aNewModifiedDate = null, [CanBeNull] IDataRegion aDataRegion = null, [CanBeNull] double? aDuration = null);

        [PublicAPI]
        public static readonly Int32 MinSize = BlockVectorMetadata.MinByteSize;

        [NotNull] protected readonly BlockVectorMetadata mrHeader;
        [CanBeNull] private BlockVectorData mActualDataBlock;

        /// <summary>
        /// The record is tagged CombinedBlockVectorHeader. Its length covers both header parts, for
        /// example 200 + 64 = 264 bytes.
        /// </summary>
        internal CombinedBlockVectorHeaderEntry(BlockVectorMetadata aHeader, [CanBeNull] FileInfo aSourceFile = null, Int64 aStart = -1)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.CombinedBlockVectorHeader, aHeader.Size + aHeader.VectorHeaderSize))
        {
            mrHeader = aHeader;
        }

        /// <inheritdoc />
        public override void Serialize(byte[] aTarget, Int32 aOffset = 0)
        {
            // Writes only the common part; subclasses append their own part after mrHeader.Size
            // bytes.
            mrHeader.Serialize(aTarget, aOffset);
        }

        [NotNull, Pure]
        public static CombinedBlockVectorHeaderEntry Deserialize([NotNull] Byte[] aTarget, Int32 aOffset = 0, FileInfo aSource = null, Int64 aStart = -1)
        {
            var lHeader = BlockVectorMetadata.Deserialize(aTarget, aOffset);
            switch (lHeader.DataType)
            {
                case BlockVectorDataType.SpikeFile:
                    // The type-specific part begins right after the common part, for example at 10
                    // + 200 = 210 when the offset is 10 and Size is 200.
                    return new DiscontinuousBlockVectorHeaderEntry(lHeader, DiscontinuousBlockVectorMetadata.Deserialize(lHeader, aTarget, aOffset + (int)lHeader.Size), aSource, aStart);
                case BlockVectorDataType.NamedContinuousData:
                case BlockVectorDataType.ContinuousFile:
                    return new ContinuousBlockVectorHeaderEntry(lHeader, ContinuousBlockVectorMetadata.Deserialize(lHeader, aTarget, aOffset + (int)lHeader.Size), aSource, aStart);
                default:
                    // Any data type other than the three listed cannot be read and throws.
                    throw new NotSupportedException($"unknown data type: {lHeader.DataType}");
            }
        }

        /// <inheritdoc />
        [PublicAPI]
        public IEnumerator<Entry> GetEnumerator()
        {
            // Yields this entry, then the attached data block, which is null if none has been set.
            yield return this;
            yield return ActualDataBlock;
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
