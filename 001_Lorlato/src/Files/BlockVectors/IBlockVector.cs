/*
 * Describes block vectors. The layout fields fix how many bytes one block takes. The metadata adds
 * version, type, name, timing and data region. The vector interfaces enumerate Entry items and
 * expose either continuous channel metadata, with several data set names, or discontinuous channel
 * metadata, with a single name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorlato.Files.BlockVectors
{
	public enum BlockVectorDataType : ushort
	{
		ContinuousFile = 0,
		SpikeFile      = 1,

		NamedContinuousData = 2
	}

	public interface IBlockVectorLayoutDescription
	{
		SampleType SampleType { get; }

		uint VectorHeaderSize { get; }
		uint BlockHeaderSize { get; }

		uint ChannelsPerBlock { get; }
		uint DataSetsPerBlock { get; }
		uint SamplesPerBlock { get; }
	}

	public static class IBlockVectorLayoutDescriptionExtensions
	{
		/// <summary>
		/// Block size is the block header plus sample size times samples, data sets and channels,
		/// all computed in long. For example, Short samples, 1000 per block, 1 data set, 64
		/// channels and an 8-byte header give 8 + 2*1000*1*64 = 128008 bytes. An undefined
		/// SampleType makes GetSizeOf throw ArgumentException.
		/// </summary>
		public static long GetBlockSize(this IBlockVectorLayoutDescription aThis) =>
			aThis.BlockHeaderSize + (SampleTypeExtensions.GetSizeOf(aThis.SampleType) * aThis.SamplesPerBlock * aThis.DataSetsPerBlock * aThis.ChannelsPerBlock);
	}

	public interface IBlockVectorMetadata : IBlockVectorLayoutDescription, IEquatable<IBlockVectorMetadata>
	{
		ushort VersionMajor { get; }
		ushort VersionMinor { get; }

		BlockVectorDataType DataType { get; }

		string Name { get; }
		string Description { get; }
		double SamplingFrequency { get; }
		double VoltageScale { get; }

		DateTime BlockVectorStartTime   { get; }
		DateTime ExperimentStartTime    { get; }
		DateTime AddedDate              { get; }
		DateTime ModifiedDate           { get; }
		double Duration                 { get; }

		IDataRegion DataRegion { get; }

	}

	public interface IBlockVector : IEnumerable<Entry>
	{
		IBlockVectorMetadata Metadata { get; }
		FileDataBlock DataRegion { get; }
	}

	public interface IContinuousBlockVectorMetadata
	{
		IReadOnlyList<NaCl.Channels.ChannelId> ChannelIds { get; }
		IReadOnlyList<string> DataSetNames { get; }
	}

	public interface IContinuousBlockVector : IBlockVector
	{
		IContinuousBlockVectorMetadata ContinuousBlockVectorMetadata { get; }
	}

	/// <summary>
	/// Discontinuous vectors give all their channels a single data set name, where continuous ones
	/// carry a list of names.
	/// </summary>
	public interface IDiscontinuousBlockVectorMetadata
	{
		IReadOnlyList<NaCl.Channels.ChannelId> ChannelIds { get; }
		string DataSetName { get; }
	}

	public interface IDiscontinuousBlockVector : IBlockVector
	{
		IDiscontinuousBlockVectorMetadata DiscontinuousBlockVectorMetadata { get; }
	}
}
