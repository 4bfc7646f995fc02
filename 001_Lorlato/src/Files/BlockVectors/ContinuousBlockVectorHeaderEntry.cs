/*
 * Continuous block-vector header entry that stores channel IDs and data set names after the common
 * header. The public constructor fixes version 1.1 and NamedContinuousData, and takes the vector
 * header size from the caller. ConstructNew instead uses ContinuousFile, derives that size from
 * the continuous metadata, and sets block header size 0. Serialize writes the common part, then
 * the continuous part directly after it. Both clone methods pass along the same continuous
 * metadata object and clone only the common header.
 */
using System;
using System.IO;
using Lorlato.NaCl;
using Lorlato.NaCl.Channels;
using JetBrains.Annotations;
using MathNet.Numerics;

namespace Lorlato.Files.BlockVectors
{
    public class ContinuousBlockVectorHeaderEntry : CombinedBlockVectorHeaderEntry, IContinuousBlockVector
    {
        [PublicAPI, NotNull]
        public IContinuousBlockVectorMetadata ContinuousBlockVectorMetadata { get { return mrContinuousBlockVectorMetadata; } }

        private ContinuousBlockVectorMetadata mrContinuousBlockVectorMetadata;

        /// <summary>
        /// Channel and data set counts come from the array lengths; for example, 4 channels and 2
        /// names give 4 channels per block and 2 data sets.
        /// </summary>
        public ContinuousBlockVectorHeaderEntry(SampleType aSampleType, String aName, String aDescription, Double aSamplingFrequncy, Double aVoltageScale, UInt32 aVectorHeaderSize, UInt32 aBlockHeaderSize, [NotNull] ChannelId[] aChannels, [NotNull] String[] aDataSetNames, UInt32 aNumberOfSamplesPerBlock, DateTime aBlockVectorStartTime, DateTime aExperimentStartTime, DateTime aAddedDate, DateTime aModifiedDate, Double aDuration, [NotNull] IDataRegion aDataRegion, [CanBeNull] FileInfo aSourceFile = null, Int64 aStart = -1)
            : this(new BlockVectorMetadata(1, 1, BlockVectorDataType.NamedContinuousData, aSampleType, aName, aDescription, aSamplingFrequncy, aVoltageScale, aVectorHeaderSize, aBlockHeaderSize, (UInt32)(aChannels.Length), (UInt32)(aDataSetNames.Length), aNumberOfSamplesPerBlock, aBlockVectorStartTime, aExperimentStartTime, aAddedDate, aModifiedDate, aDuration, aDataRegion),
                new ContinuousBlockVectorMetadata(aChannels, aDataSetNames), aSourceFile, aStart)
        {
        }

        /// <summary>
        /// Used by Deserialize, which has already parsed both parts.
        /// </summary>
        internal ContinuousBlockVectorHeaderEntry(BlockVectorMetadata aHeader, ContinuousBlockVectorMetadata aDataSetMetadata, FileInfo aSourceFile = null, Int64 aStart = -1)
            : base(aHeader, aSourceFile, aStart)
        {
            mrContinuousBlockVectorMetadata = aDataSetMetadata;
        }

        [PublicAPI, NotNull]
        public static ContinuousBlockVectorHeaderEntry ConstructNew(SampleType aSampleType, String aName, String aDescription, Double aSamplingFrequncy, Double aVoltageScale, [NotNull] ChannelId[] aChannels, [NotNull] String[] aDataSetNames, UInt32 aNumberOfSamplesPerBlock, DateTime aBlockVectorStartTime, DateTime aExperimentStartTime, DateTime aAddedDate, DateTime aModifiedDate, Double aDuration, [CanBeNull] IDataRegion aDataRegion = null, [CanBeNull] FileInfo aSourceFile = null, Int64 aStart = -1)
        {
            var lMetadata = new ContinuousBlockVectorMetadata(aChannels, aDataSetNames);
            // Vector header size is the continuous metadata's own size, so the record length set
            // by the base matches what Serialize writes. Without a region, a placeholder data
            // block at start -1 with length 0 is used.
            return new ContinuousBlockVectorHeaderEntry(new BlockVectorMetadata(1, 1, BlockVectorDataType.ContinuousFile, aSampleType, aName, aDescription, aSamplingFrequncy, aVoltageScale, (UInt32)(lMetadata.Size), 0, (UInt32)(aChannels.Length), (UInt32)(aDataSetNames.Length), aNumberOfSamplesPerBlock, aBlockVectorStartTime, aExperimentStartTime, aAddedDate, aModifiedDate, aDuration, aDataRegion ?? new BlockVectorData(aSourceFile, -1, 0)),
                lMetadata,
                aSourceFile, aStart);
        }

        /// <inheritdoc />
        public override void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            // The continuous metadata is placed right after the common header; the offset sum is
            // cast to int for the byte array index.
            mrContinuousBlockVectorMetadata.Serialize(aTarget, (int)(aOffset + mrHeader.Size));
        }

        [PublicAPI, NotNull]
        public override CombinedBlockVectorHeaderEntry Clone(DateTime? aNewAddedDate = null, DateTime? aNewModifiedDate = null, IDataRegion aDataRegion = null, Double? aDuration = null)
        {
            // Keeps this entry's source file and start; only dates, region and duration are handed
            // to the header clone.
            return new ContinuousBlockVectorHeaderEntry(mrHeader.Clone(aNewAddedDate, aNewModifiedDate, aDataRegion, aDuration), mrContinuousBlockVectorMetadata, SourceFile, Start);
        }

        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            // The header is cloned unchanged, while the file and start position are replaced.
            return new ContinuousBlockVectorHeaderEntry(mrHeader.Clone(), mrContinuousBlockVectorMetadata, aSourceFile, aStart);
        }
    }
}
