using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Headers;
using Lorlato.Files.Tagging;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Hardware.Neurofaces;

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;

namespace Lorlato.Files
{
	/// <summary>
	/// Interface to <see cref="LorlatoFile"/>.
	/// </summary>
	public interface ILorlatoFile : IDisposable
	{
		/// <summary>
		/// Merges with reference to another lorlato file.  Note the <paramref name="aToMerge"/> must have been opened for
		/// reading.
		/// </summary>
		/// <param name="aToMerge">File to merge with.</param>
		/// <param name="aForceByteforByte">Force byte-by-byte copy (as fast as hardware will allow).</param>
		/// <param name="aPredicate">Optional predicate, if specified, only the <see cref="Entry"/> objects the predicate evaluates
		/// true for are merged.</param>
		/// <param name="aTagsOnly">Only merge the <see cref="Tag"/> block vector entries.</param>
		void Merge (LorlatoFile aToMerge, bool aForceByteforByte = false, Func<Tag, Entry> aPredicate = null, bool aTagsOnly = false);

		/// <summary>
		/// Merges in the tags from the provided file (which must be open for reading) to the end of this file
		/// with the provided time bounds. This handles the potential wrinkles of tags at the edges properly.
		/// </summary>
		/// <param name="aToMerge">File to merge with.</param>
		/// <param name="aStartBoundarySample">Start time boundary in units of samples. Only tags at indices >= this value will be merged.</param>
		/// <param name="aEndBoundarySample">End time boundary in units of samples. Only tags at indices < this value will be merged.</param>
		void MergeTags (LorlatoFile aToMerge,
						ulong? aStartBoundarySample = null,
						ulong? aEndBoundarySample = null);

		/// <summary>
		/// Writes data to an <paramref name="aTargetEntry"/> entry's data section.  Note the <see cref="LorlatoFile"/> is closed and reopened in Read+Write mode
		/// if it has been opened in Read-Only mode.
		/// </summary>
		/// <param name="aTargetEntry">Target <see cref="Entry"/> to write data to.</param>
		/// <param name="aBuffer">Buffer to write data from into.</param>
		/// <param name="aEntryOffset">Offset to begin writing in the <paramref name="aTargetEntry"/>'s data secition (given by <see cref="Entry.DataStart"/>).</param>
		/// <param name="aBufferOffset">Offset into the <paramref name="aBuffer"/> to begin reading data from.</param>
		/// <param name="aBytesToWrite">Number of bytes to read from the <paramref name="aBuffer"/>.</param>
		void WriteEntry (Entry aTargetEntry, byte[] aBuffer, long aEntryOffset, long aBufferOffset, Int32 aBytesToWrite);

		/// <summary>
		/// Replaces entry <paramref name="aOriginal"/> with <paramref name="aNew"/>.  If <paramref name="aForce"/>
		/// is false, will not replace entry with different <see cref="Entry.RecordLength"/>.
		/// </summary>
		/// <param name="aOriginal"></param>
		/// <param name="aNew"></param>
		/// <param name="aForce"></param>
		void ReplaceEntry (Entry aOriginal, Entry aNew, bool aForce = false);

		/// <summary>
		/// Given a <paramref name="aTargetEntry"/> of type <see cref="BlockVectors.BlockVectorData"/>, reads data from that
		/// <paramref name="aEntryOffset"/> into a <paramref name="aBuffer"/>.  It is assumed the underlying file is randomly accessable.
		/// </summary>
		/// <param name="aTargetEntry">Target <see cref="Entry"/> to read data from.</param>
		/// <param name="aBuffer">Buffer to read data into.  Must be large enough to contain <paramref name="aBytesToRead"/> + <paramref name="aBufferOffset"/> bytes.</param>
		/// <param name="aEntryOffset">Offset to begin read in the <paramref name="aTargetEntry"/>'s data secition (given by <see cref="Entry.DataStart"/>).</param>
		/// <param name="aBufferOffset">Offset into the <paramref name="aBuffer"/> to begin writing data into.</param>
		/// <param name="aBytesToRead">Maximum  number of bytes to read from the <paramref name="aBuffer"/>.</param>
		/// <returns></returns>
		Int32 ReadEntry (FileDataBlock aTargetEntry, byte[] aBuffer, long aEntryOffset, long aBufferOffset, Int32 aBytesToRead);

		/// <summary>
		/// Gets a <see cref="Stream"/> to read the  data contained in entry <paramref name="aTargetEntry"/>.
		/// </summary>
		/// <param name="aTargetEntry"></param>
		/// <returns></returns>
		Stream GetEntryReadStream (FileDataBlock aTargetEntry);

		/// <summary>
		/// Reopens the underlying <see cref="FileStream"/> and reads the entry table.
		/// </summary>
		void Reopen ();

		/// <summary>
		/// Closes the underlying <see cref="FileStream"/>.
		/// </summary>
		void Close ();

		/// <summary>
		/// Indicates whether new <see cref="Entry"/> objects can be appended to this file.
		/// </summary>
		bool CanAppendEntries { get; }

		/// <summary>
		/// Object to syncronize this file with, if required.
		/// </summary>
		Object SynchronizationObject { get; }

		/// <summary>
		/// Length of any notes entries that are prepended to the head of the file.  If no head notes
		/// entries exist, 0.
		/// </summary>
		Int64? HeadNotesStart { get; set; }

		/// <summary>
		/// The <see cref="LorlatoFileHeader"/> associated with this file.
		/// </summary>
		LorlatoFileHeader LorlatoFileHeader { get; }

		/// <summary>
		/// <see cref="ChannelMappingEntry"/> contained in this <see cref="LorlatoFile"/>.
		/// </summary>
		ChannelMappingEntry ChannelMappings { get; }

		/// <summary>
		/// <see cref="IBlockVector"/> in this <see cref="LorlatoFile"/>.
		/// </summary>
		IBlockVector[] BlockVectorSets { get; }

		/// <summary>
		/// Indicates whether this file is open.
		/// </summary>
		[Pure]
		Boolean IsOpen { get; }

		/// <summary>
		/// Indicates whether this file is readable.
		/// </summary>
		[Pure]
		Boolean IsReadable { get; }

		/// <summary>
		/// Indicates whether this file is writable.
		/// </summary>
		[Pure]
		Boolean IsWritable { get; }

		/// <summary>
		/// <see cref="TagCollection"/> associated with this file.
		/// </summary>
		TagCollection TagCollection { get; }

		/// <summary>
		/// This <see cref="LorlatoFile"/>'s last <see cref="Entry"/>.
		/// </summary>
		FileDataBlock Last { get; }

		/// <summary>
		/// Appends an <paramref name="aToAppend"/> onto the end of this <see cref="LorlatoFile"/> and returns
		/// the <see cref="Entry"/> as written.
		/// </summary>
		/// <param name="aToAppend">Entry to append into this file.</param>
		/// <param name="aForceByteforByte">Forces neurodataAppend to byte for byte copy.</param>
		/// <returns>Entry appended, in this file.</returns>
		Entry Append (Entry aToAppend, bool aForceByteforByte = false);

		/// <summary>
		/// Appends a <see cref="IBlockVector"/> onto the end of this <see cref="LorlatoFile"/> and returns
		/// the <see cref="IBlockVector"/> as written.
		/// This is probably usful when you have a block vector in another file that you want to append
		/// to this one.
		/// </summary>
		/// <param name="aToAppend">Entry to append into this file.</param>
		/// <returns>Entry appended, in this file.</returns>
		IBlockVector Append (IBlockVector aToAppend);

		/// <summary>
		/// Appends many <see cref="Entry"/> objects contiguously to this File by iterating.  Note since
		/// this is an Iterator <see cref="Entry"/>s passed in via the <paramref name="aToAppend"/> <see cref="IEnumerable{T}"/>
		/// will not be written to disk until you access the iterator returned.
		/// </summary>
		/// <param name="aToAppend">Entries to write to this file.</param>
		/// <param name="aForceByteforByte">Forces neurodataAppend to byte for byte copy.</param>
		/// <param name="aOpenFile">If not null, this file will be closed, reopened in Read-Write mode and appended to.
		/// It is then closed and reopened in Read-Only mode.
		/// (If the input argument is already in Read-Write mode, it is <b>not</b> <see cref="Close"/>d or
		/// reopened)</param>
		/// <returns>Iterator back over the <paramref name="aToAppend"/> entries.</returns>
		IEnumerable<Entry> AppendRange (IEnumerable<Entry> aToAppend, bool aForceByteforByte = false, LorlatoFile aOpenFile = null);

		/// <summary>
		/// Appends many <see cref="IBlockVector"/> objects contiguously to this File by iterating.  Note since
		/// this is an Iterator <see cref="IBlockVector"/>s passed in via the <paramref name="aToAppend"/> <see cref="IEnumerable{T}"/> will not
		/// be written to disk until you access the iterator returned.
		/// </summary>
		/// <param name="aToAppend">Block Vector s to write to this file.</param>
		/// <returns>Iterator back over the <paramref name="aToAppend"/> entries.</returns>
		IEnumerable<IBlockVector> AppendRange (IEnumerable<IBlockVector> aToAppend);

		/// <summary>
		/// Appends a range of bytes to the end of a <see cref="BlockVectorData"/> entry, copying over the channels
		/// in situ, i.e. relocating them contiguously.  You don't have to relocate self & then reopen both files.
		/// All you have to do is call this function with this file open to read, and the file/<see cref="Entry">block</see>
		/// you want to write the data to open to write.
		/// </summary>
		/// <param name="aTarget">Target <see cref="BlockVectorData"/> entry to add blocks from this file to.</param>
		/// <param name="aData">Buffer to use as a storage area for this loop.</param>
		/// <param name="aOffset">Sample index in each channel, in this file's source file that starts the data you
		/// want to copy.</param>
		/// <param name="aCount">Number of samples per channel to copy over.  If not specified, will copy over
		/// up to <see cref="FileDataBlock.Length"/> samples.</param>
		/// <param name="aLeaveAppending">If false, will call <see cref="BlockVectorData.CompleteAppends"/>
		/// on <paramref name="aTarget"/> afterwards.</param>
		/// <returns>Block vector with a range in the specified location.</returns>
		BlockVectorData AppendToBlockVectorData (BlockVectorData aTarget,
												 byte[] aData,
												 int aOffset = 0,
												 Int32? aCount = null,
												 bool aLeaveAppending = false);

		/// <summary>
		/// Gets the first block of the specified type from this <see cref="LorlatoFile"/>.  Returns null if no block of that type
		/// exists.
		/// </summary>
		/// <typeparam name="tBlockType"></typeparam>
		/// <returns></returns>
		tBlockType GetFirstBlock<tBlockType> () where tBlockType : class;

		/// <summary>
		/// Returns every entry in this file, in an array.  Note this prevents copying the file for easy disposal and is incredibly non-performant.
		/// </summary>
		/// <returns></returns>
		[Pure]
		Entry[] GetAllEntries ();

		/// <summary>
		/// Returns the Entry object, if present, in which the given file offset is found in.
		/// </summary>
		/// <param name="aStart">Byte-offset within this file.</param>
		/// <returns>Entry in this file that contains that byte-offset.</returns>
		[Pure]
		FileDataBlock BlockAt (Int64 aStart);

		/// <summary>
		/// Returns the integer index in which the given entry is located, if present, -1 otherwise.
		/// </summary>
		/// <param name="aEntry"></param>
		/// <returns></returns>
		[Pure]
		int IndexOf (Entry aEntry);

		/// <summary>
		/// Given an index returns the Entry at that index
		/// </summary>
		/// <param name="aIndex">Index of type integer(index of each entry in this LorlatoFile).</param>
		/// <returns>Entry at the specified index</returns>
		Entry GetEntryAtIndex (int aIndex);

		/// <summary>
		/// Equivalent to <see cref="GetAllEntries"/> filtered to entries of type <typeparamref name="tEntry"/>.
		/// </summary>
		/// <typeparam name="tEntry"></typeparam>
		/// <returns>An enumerable wrapper on this file's entires of the desired type.</returns>
		[Pure]
		IEnumerable<tEntry> GetAll<tEntry> () where tEntry : Entry;

		/// <summary>
		/// Searches in the entire file for the entry of type <typeparamref name="tEntry"/>.
		/// </summary>
		/// <typeparam name="tEntry">Type of entry to return.</typeparam>
		/// <returns>Instance of <typeparamref name="tEntry"/> object contained in this file, or null if none exists.</returns>
		[Pure]
		tEntry First<tEntry> () where tEntry : Entry;
	}
}
