/*
 * Header entry for a discontinuous block vector. It pairs the base class's BlockVectorMetadata
 * with a DiscontinuousBlockVectorMetadata that holds channel ids and one data set name. The public
 * constructor, ConstructNew and both clone methods all go through the internal constructor.
 * Serialize writes the base header first and puts the channel metadata directly after it.
 */
using Lorlato.NaCl.Channels;

using System;
using System.IO;

namespace Lorlato.Files.BlockVectors
{
	public class DiscontinuousBlockVectorHeaderEntry : CombinedBlockVectorHeaderEntry, IDiscontinuousBlockVector
	{
		private DiscontinuousBlockVectorMetadata mrDiscontinuousBlockVectorMetadata;
		private const BlockVectorDataType mcDefaultDataType = BlockVectorDataType.SpikeFile;

		/// <summary>
		/// Fixes version 1.1 and the SpikeFile type, and passes the channel count where
		/// ConstructNew passes 1. aChannels must not be null, because its Length is read while the
		/// header is built.
		/// </summary>
		public DiscontinuousBlockVectorHeaderEntry(SampleType aSampleType,
												   string aName,
												   string aDescription,
												   double aSamplingFrequncy,
												   double aVoltageScale,
												   uint aVectorHeaderSize,
												   uint aBlockHeaderSize,
												   ChannelId[] aChannels,
												   string aDataSetName,
												   uint aNumberOfSamplesPerBlock,
												   DateTime aBlockVectorStartTime,
												   DateTime aExperimentStartTime,
												   DateTime aAddedDate,
												   DateTime aModifiedDate,
												   double aDuration,
												   IDataRegion aDataRegion,
												   FileInfo aSourceFile = null,
												   long aStart = -1
		) : this(
			new BlockVectorMetadata(1,
									1,
									BlockVectorDataType.SpikeFile,
									aSampleType,
									aName,
									aDescription,
									aSamplingFrequncy,
									aVoltageScale,
									aVectorHeaderSize,
									aBlockHeaderSize,
									((uint)aChannels.Length),
									1,
									aNumberOfSamplesPerBlock,
									aBlockVectorStartTime,
									aExperimentStartTime,
									aAddedDate,
									aModifiedDate,
									aDuration,
									aDataRegion
				),
			new DiscontinuousBlockVectorMetadata(aChannels, aDataSetName),
			aSourceFile,
			aStart)
		{
		}

		/// <summary>
		/// Stores the data set metadata reference as given, without copying it, so every clone made
		/// from this entry shares that same instance.
		/// </summary>
		internal DiscontinuousBlockVectorHeaderEntry(BlockVectorMetadata aHeader,
													 DiscontinuousBlockVectorMetadata aDataSetMetadata,
													 FileInfo aSourceFile = null,
													 long aStart = -1
		) : base(
			aHeader,
			aSourceFile,
			aStart)
		{
			mrDiscontinuousBlockVectorMetadata = aDataSetMetadata;
		}

		/// <summary>
		/// Unlike the public constructor, this takes the vector header size from the new channel
		/// metadata's Size and allows a data type other than SpikeFile. It also defaults the data
		/// region to a BlockVectorData on aSourceFile.
		/// </summary>
		public static DiscontinuousBlockVectorHeaderEntry ConstructNew(SampleType aSampleType,
																	   string aName,
																	   string aDescription,
																	   double aSamplingFrequncy,
																	   double aVoltageScale,
																	   ChannelId[] aChannels,
																	   string aDataSetName,
																	   uint aBlockHeaderSize,
																	   uint aNumberOfSamplesPerBlock,
																	   DateTime aBlockVectorStartTime,
																	   DateTime aExperimentStartTime,
																	   DateTime aAddedDate,
																	   DateTime aModifiedDate,
																	   double aDuration,
																	   BlockVectorDataType aBlockVectorDataType = BlockVectorDataType.SpikeFile,
																	   IDataRegion aDataRegion = null,
																	   FileInfo aSourceFile = null,
																	   long aStart = -1
		)
		{
			// Created first because its Size becomes the vector header size in the header built
			// below.
			DiscontinuousBlockVectorMetadata lDataSetMetadata = new DiscontinuousBlockVectorMetadata(aChannels, aDataSetName);

			return new DiscontinuousBlockVectorHeaderEntry(
				new BlockVectorMetadata(
					1,
					1,
					aBlockVectorDataType,
					aSampleType,
					aName,
					aDescription,
					aSamplingFrequncy,
					aVoltageScale,
					((uint)lDataSetMetadata.Size),
					aBlockHeaderSize,
					1,
					1,
					aNumberOfSamplesPerBlock,
					aBlockVectorStartTime,
					aExperimentStartTime,
					aAddedDate,
					aModifiedDate,
					aDuration,
					aDataRegion ?? new BlockVectorData(aSourceFile)
				),
				lDataSetMetadata,
				aSourceFile,
				aStart);
		}

		public override void Serialize(byte[] aTarget, int aOffset = 0)
		{
			base.Serialize(aTarget, aOffset);
			// With aOffset 16 and a 200-byte header, the channel metadata is written from byte
			// 216, so aTarget must have room for both parts.
			mrDiscontinuousBlockVectorMetadata.Serialize(aTarget, ((int)(aOffset + mrHeader.Size)));
		}

		public override CombinedBlockVectorHeaderEntry Clone(DateTime? aNewAddedDate = null,
															 DateTime? aNewModifiedDate = null,
															 IDataRegion aDataRegion = null,
															 double? aDuration = null)
		{
			// Only the header is cloned, with any given date, region or duration overrides. The
			// channel metadata, SourceFile and Start carry over unchanged.
			return new DiscontinuousBlockVectorHeaderEntry(mrHeader.Clone(aNewAddedDate, aNewModifiedDate, aDataRegion, aDuration),
														   mrDiscontinuousBlockVectorMetadata,
														   SourceFile,
														   Start);
		}

		public IDiscontinuousBlockVectorMetadata DiscontinuousBlockVectorMetadata => mrDiscontinuousBlockVectorMetadata;

		/// <summary>
		/// Same as Clone with no overrides, but the copy is placed at aSourceFile and aStart.
		/// </summary>
		public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) =>
			new DiscontinuousBlockVectorHeaderEntry(mrHeader.Clone(),
													mrDiscontinuousBlockVectorMetadata,
													aSourceFile,
													aStart);
	}
}
