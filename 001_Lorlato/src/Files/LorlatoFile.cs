/*
 * Opens a recording file in this library's own format, or in the formats read by MCSRawSupport and
 * ValretixFileSupport, which are told apart by the file's leading bytes. Load turns the file into
 * an in-memory list of entries by walking the entry records of the header and of any sub-headers.
 * Appending and replacing write the entry bytes first, then update the matching record and the
 * terminating record in the file. The entry list, sub-header list, record count, end offset and
 * appending entry must all stay in step with the tables on disk. A static table maps each open
 * file's FileInfo to its LorlatoFile, so static and cross-file calls can find the file that holds
 * an entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Headers;
using Lorlato.Files.Tagging;

namespace Lorlato.Files
{
    /// <summary>
    /// A recording file: the header, its entry table (the primary header's records, then the records of the
    /// sub-headers that follow a full table), and the entries it describes, in file order.
    /// </summary>
    /// <remarks>
    /// Entry <c>i</c> starts where entry <c>i - 1</c> ends, from <see cref="Headers.LorlatoFileHeader.EntriesStart" />.
    /// When a table's slots are used up without a terminating record, the next <see cref="SubHeader" /> stands at
    /// the running offset and the entries go on after it.
    /// </remarks>
    public class LorlatoFile : ILorlatoFile
    {
        /// <summary>
        /// The open file that each <see cref="FileInfo" /> belongs to, so that an entry finds the file that holds it.
        /// </summary>
        private static readonly ConditionalWeakTable<FileInfo, LorlatoFile> msrFiles = new ConditionalWeakTable<FileInfo, LorlatoFile>();

        /// <summary>
        /// The key under which this file is registered in msrFiles; entries of this file carry this
        /// same instance as their SourceFile.
        /// </summary>
        private readonly FileInfo mrFileInfo;
        private readonly FileShare mrShare;
        /// <summary>
        /// Not readonly: EnsureWritable and AppendRange change it, and Reopen opens the stream with
        /// whatever value it holds then.
        /// </summary>
        private FileAccess mAccess;
        /// <summary>
        /// Null while the file is closed; IsOpen and the readers test it.
        /// </summary>
        private FileStream mStream;

        /// <summary>
        /// Entries in file order; for an entry-based file, entry i is described by record i counted
        /// across the header and then the sub-headers.
        /// </summary>
        private readonly List<Entry> mrEntries = new List<Entry>();
        /// <summary>
        /// Sub-headers in file order; SetRecord places record EntryCapacity + k *
        /// SubHeader.EntryCapacity onward in sub-header k.
        /// </summary>
        private readonly List<SubHeader> mrSubHeaders = new List<SubHeader>();
        private readonly List<IFileLoadProblem> mrLoadProblems = new List<IFileLoadProblem>();
        private LorlatoFileHeader mHeader;
        /// <summary>
        /// True only when the header was deserialized from a supported current version; legacy and
        /// foreign files are read-only as far as entries go.
        /// </summary>
        private bool mIsEntryBased;
        /// <summary>
        /// Count of non-terminating records, which is also the slot of the terminating record and
        /// of the next appended record.
        /// </summary>
        private int mRecordCount;
        /// <summary>
        /// Offset just past the last entry, or past a trailing sub-header; the next appended entry
        /// is written here.
        /// </summary>
        private long mEnd;
        /// <summary>
        /// The entry whose record holds StillAppendingLength, or null; it is exempt from the bounds
        /// check in WriteEntry.
        /// </summary>
        private Entry mAppending;

        /// <summary>
        /// Lazily linked cache, set to null whenever the entries change and rebuilt by
        /// LinkBlockVectors.
        /// </summary>
        private IBlockVector[] mBlockVectorSets;
        private ChannelMappingEntry mChannelMappings;
        private TagCollection mTagCollection;

        /// <summary>
        /// Only stores settings; Open creates the stream and loads.
        /// </summary>
        private LorlatoFile(FileInfo aFileInfo, FileAccess aAccess, FileShare aShare)
        {
            mrFileInfo = aFileInfo;
            mAccess = aAccess;
            mrShare = aShare;
        }

        /// <summary>
        /// Opens a file. A new or empty file opened for writing is first written as an empty current-format file
        /// (a header holding only the terminating record).
        /// </summary>
        public static LorlatoFile Open(string aPath, FileMode aMode, FileAccess aAccess, FileShare aShare)
        {
            var lFile = new LorlatoFile(new FileInfo(aPath), aAccess, aShare);
            lFile.mStream = new FileStream(aPath, aMode, aAccess, aShare);
            try
            {
                // A zero-length file being written gets a header with only the terminating record
                // first, so that Load finds the magic bytes and an empty table.
                if (lFile.mStream.Length == 0 && lFile.mStream.CanWrite)
                {
                    var lHeader = LorlatoFileHeader.GenererateHeaderSetForRecords(lFile.mrFileInfo, new EntryRecord[0], out _);
                    lHeader.UpdateInFile(lFile.mStream);
                }
                lFile.Load();
            }
            catch
            {
                // If writing the header or loading fails, the stream is released before the
                // exception goes on, and the file is never registered.
                lFile.Close();
                throw;
            }
            // Registration happens only after a successful load; each Open makes a new FileInfo,
            // so the key is fresh every time.
            msrFiles.Add(lFile.mrFileInfo, lFile);
            return lFile;
        }

        #region Reading

        /// <summary>
        /// Problems met while loading that did not stop the load (unknown records, tags that could not be parsed).
        /// </summary>
        public IReadOnlyList<IFileLoadProblem> LoadProblems => mrLoadProblems;

        public FileInfo FileInfo => mrFileInfo;

        /// <summary>
        /// Called by Open and Reopen; clears all derived state, then picks a reader by the leading
        /// bytes.
        /// </summary>
        private void Load()
        {
            // Refreshes the cached length, which a still-appending entry's length is computed
            // from.
            mrFileInfo.Refresh();
            mrEntries.Clear();
            mrSubHeaders.Clear();
            mrLoadProblems.Clear();
            mAppending = null;
            mBlockVectorSets = null;
            // The event is static: only the records met by this thread's load are this file's.
            var lThread = Environment.CurrentManagedThreadId;
            Action<byte> lOnUnknown = aId =>
            {
                if (Environment.CurrentManagedThreadId == lThread) mrLoadProblems.Add(new FileLoadWarning(mrFileInfo, false, "Unknown entry record 0x{0:X2} skipped", aId));
            };
            // Every unknown record met during this thread's load becomes a warning; the handler is
            // removed in the finally block even if the load throws.
            EntryRecord.UnknownRecordEncountered += lOnUnknown;
            try
            {
                var lReader = new BinaryReader(mStream);
                mStream.Seek(0, SeekOrigin.Begin);
                // Reads enough bytes for the longer of the two prefixes; a shorter file yields
                // fewer bytes, which StartsWith and the length check tolerate.
                var lMagic = lReader.ReadBytes(Math.Max(MagicNumbers.LorlatoFileMagicBytes.Length, MCSRawSupport.MagicBytes.Length));
                // Rewinds so that each reader starts at offset zero.
                mStream.Seek(0, SeekOrigin.Begin);
                if (StartsWith(lMagic, MagicNumbers.LorlatoFileMagicBytes))
                {
                    LoadLorlato(lReader);
                }
                else if (StartsWith(lMagic, MCSRawSupport.MagicBytes))
                {
                    LoadForeign(MCSRawSupport.ReadHeader(mrFileInfo, lReader));
                }
                else if (lMagic.Length >= sizeof(short) && BitConverter.ToInt16(lMagic, 0) == MagicNumbers.ValretixFile)
                {
                    // This format is recognised by its first two bytes read as a 16-bit value in
                    // host byte order.
                    LoadForeign(ValretixFileSupport.ReadHeader(mrFileInfo, lReader));
                }
                else
                {
                    // The error reports at most the first eight bytes, each shown as a character.
                    throw HeaderParseException.InvalidMagicNumbers(lMagic.Take(8).Select(a => (char)a).ToArray(), mrFileInfo);
                }
            }
            finally
            {
                EntryRecord.UnknownRecordEncountered -= lOnUnknown;
            }

            // Cleared here so LinkBlockVectors sets it again together with the block vector sets.
            mChannelMappings = null;
            mTagCollection = new TagCollection(this);
            // The tag collection is rebuilt from the tag entries just loaded.
            mTagCollection.AddRange(mrEntries.OfType<TagEntry>().ToList());
        }

        /// <summary>
        /// False when the data is shorter than the prefix; an empty prefix always matches.
        /// </summary>
        private static bool StartsWith(byte[] aBytes, byte[] aPrefix) =>
            aBytes.Length >= aPrefix.Length && aPrefix.Select((a, i) => aBytes[i] == a).All(a => a);

        /// <summary>
        /// After the magic bytes come three 16-bit values: the data type, the major version and the
        /// minor version, which choose between the entry-based header and the legacy inspection.
        /// </summary>
        private void LoadLorlato(BinaryReader aReader)
        {
            mStream.Seek(MagicNumbers.LorlatoFileMagicBytes.Length, SeekOrigin.Begin);
            var lType = (BlockVectorDataType)aReader.ReadUInt16();
            var lMajor = aReader.ReadUInt16();
            var lMinor = aReader.ReadUInt16();
            if (lMajor >= KnownVersions.EntryRecordCompatiblityMinimumMajorVersion && lMajor <= KnownVersions.CurrentHeaderVersionMajor)
            {
                mHeader = LorlatoFileHeader.Deserialize(mStream, mrFileInfo);
                mIsEntryBased = true;
            }
            else if (lMajor == KnownVersions.LegacyMajor)
            {
                LegacyLorlatoFileSupport.InspectLegacyFile(mrFileInfo, aReader, lMinor, lType, out mHeader);
                mIsEntryBased = false;
            }
            else
            {
                throw new FileLoadError(mrFileInfo, lMajor, lMinor, "Unsupported file version {0}.{1}", lMajor, lMinor);
            }

            // Walks the records while tracking where each entry starts: every entry begins where
            // the previous one ends.
            long lOffset = mHeader.EntriesStart;
            IFileHeader lTable = mHeader;
            int lSlot = 0;
            mRecordCount = 0;
            while (true)
            {
                // All slots of the current table are used without a terminator, so a sub-header
                // stands at the running offset; its records continue the table and the entries
                // resume right after it.
                if (lSlot == lTable.EntryRecords.Length)
                {
                    var lBytes = ReadBytes(lOffset, SubHeader.Size);
                    var lSubHeader = SubHeader.Deserialize(lBytes, 0, mrFileInfo, lOffset);
                    mrSubHeaders.Add(lSubHeader);
                    lTable = lSubHeader;
                    lSlot = 0;
                    lOffset += SubHeader.Size;
                    continue;
                }
                var lRecord = lTable.EntryRecords[lSlot++];
                // The terminating record ends the walk and is not counted.
                if (lRecord.ParserID == EntryRecordID.Terminate) break;
                mRecordCount++;
                var lAppending = lRecord.Length == EntryRecord.StillAppendingLength;
                // A still-appending entry runs to the end of the file: with a file of 10,000 bytes
                // and the entry at 4,000, its length is 6,000.
                var lLength = lAppending ? mrFileInfo.Length - lOffset : lRecord.Length;
                var lEntry = ParseEntry(lRecord.ParserID, lOffset, lLength);
                if (lAppending) mAppending = lEntry;
                mrEntries.Add(lEntry);
                lOffset += lLength;
            }
            // The end of the last entry (or sub-header) is where appends will be written.
            mEnd = lOffset;
        }

        /// <summary>
        /// Foreign readers return the header and entries directly; First throws when no header
        /// block is among them. With no records to update, appending is refused.
        /// </summary>
        private void LoadForeign(List<FileDataBlock> aBlocks)
        {
            if (aBlocks.IsNull())
            {
                throw new FileLoadError(mrFileInfo, "The file's header could not be read");
            }
            mHeader = aBlocks.OfType<LorlatoFileHeader>().First();
            mrEntries.AddRange(aBlocks.OfType<Entry>());
            mIsEntryBased = false;
            mEnd = mrFileInfo.Length;
        }

        /// <summary>
        /// Block vector data and skipped entries are described only by position and length, without
        /// reading their bytes; any other record is read into memory and deserialized by its ID,
        /// with problems added to the load problems.
        /// </summary>
        private Entry ParseEntry(EntryRecordID aID, long aStart, long aLength)
        {
            switch (aID)
            {
                case EntryRecordID.BlockVectorData:
                    return new BlockVectorData(mrFileInfo, aStart, aLength);
                case EntryRecordID.Skip:
                    return new SkippedEntry(mrFileInfo, aStart, aLength);
                default:
                    var lBytes = ReadBytes(aStart, (int)aLength);
                    return aID.Deserialize(mrLoadProblems, lBytes, 0, (int)aLength, mrFileInfo, aStart);
            }
        }

        /// <summary>
        /// Reuses ReadEntry by describing the range as a skipped entry; bytes past the end of the
        /// file stay zero in the returned array.
        /// </summary>
        private byte[] ReadBytes(long aStart, int aLength)
        {
            var lBytes = new byte[aLength];
            ReadEntry(new SkippedEntry(mrFileInfo, aStart, aLength), lBytes, 0, 0, aLength);
            return lBytes;
        }

        public LorlatoFileHeader LorlatoFileHeader => mHeader;

        public long? HeadNotesStart
        {
            get => mHeader.HeadNotesStart;
            // Only entry-based files accept a new value; the header is then written back, with the
            // file reopened for writing if needed.
            set
            {
                if (!mIsEntryBased) throw new InvalidOperationException("Entries cannot be appended to this file");
                mHeader.HeadNotesStart = value;
                EnsureWritable();
                mHeader.UpdateInFile(mStream);
            }
        }

        public ChannelMappingEntry ChannelMappings
        {
            get
            {
                LinkBlockVectors();
                return mChannelMappings;
            }
        }

        public IBlockVector[] BlockVectorSets
        {
            get
            {
                LinkBlockVectors();
                return mBlockVectorSets;
            }
        }

        /// <summary>
        /// Parses and links at most once until some change sets the cache back to null.
        /// </summary>
        private void LinkBlockVectors()
        {
            if (mBlockVectorSets.IsNull())
            {
                mBlockVectorSets = BlockVector.ParseAndLinkSets(mrEntries, out mChannelMappings);
            }
        }

        public TagCollection TagCollection => mTagCollection;

        public bool IsOpen => mStream.IsNotNull();

        public bool IsReadable => IsOpen && mStream.CanRead;

        public bool IsWritable => IsOpen && mStream.CanWrite;

        public bool CanAppendEntries => mIsEntryBased && IsWritable;

        /// <summary>
        /// Locked by ReplaceEntry, both Append overloads, StartAppending and CompleteAppends; the
        /// lock is re-entrant, so the nested Append calls are fine.
        /// </summary>
        public object SynchronizationObject { get; } = new object();

        public FileDataBlock Last => mrEntries.LastOrDefault();

        public Entry[] GetAllEntries() => mrEntries.ToArray();

        public Entry GetEntryAtIndex(int aIndex) => mrEntries[aIndex];

        /// <summary>
        /// Tries reference identity first, then falls back to Equals, so an equal copy of a stored
        /// entry still resolves; -1 when neither matches.
        /// </summary>
        public int IndexOf(Entry aEntry)
        {
            var lIndex = mrEntries.FindIndex(a => ReferenceEquals(a, aEntry));
            return lIndex >= 0 ? lIndex : mrEntries.IndexOf(aEntry);
        }

        public IEnumerable<tEntry> GetAll<tEntry>() where tEntry : Entry => mrEntries.OfType<tEntry>();

        public tEntry First<tEntry>() where tEntry : Entry => mrEntries.OfType<tEntry>().FirstOrDefault();

        /// <summary>
        /// Looks among the entries first; only if none match does it search the linked block vector
        /// sets, which triggers linking.
        /// </summary>
        public tBlockType GetFirstBlock<tBlockType>() where tBlockType : class =>
            mrEntries.OfType<tBlockType>().FirstOrDefault() ?? BlockVectorSets.OfType<tBlockType>().FirstOrDefault();

        /// <summary>
        /// Each block covers the half-open range [Start, Start + Length); entries with an unknown
        /// start are skipped, then sub-headers and the header are tried, and null is returned when
        /// nothing covers the offset.
        /// </summary>
        public FileDataBlock BlockAt(long aStart)
        {
            return (FileDataBlock)mrEntries.FirstOrDefault(a => !a.IsStartUnknown && aStart >= a.Start && aStart < a.Start + a.Length)
                   ?? mrSubHeaders.FirstOrDefault(a => aStart >= a.Start && aStart < a.Start + a.Length)
                   ?? (aStart >= mHeader.Start && aStart < mHeader.Start + mHeader.Length ? mHeader : (FileDataBlock)null);
        }

        public int ReadEntry(FileDataBlock aTargetEntry, byte[] aBuffer, long aEntryOffset, long aBufferOffset, int aBytesToRead)
        {
            // The count is clamped to what the entry holds past the offset: for a 100-byte entry,
            // offset 90 and a request of 50, 10 bytes are read; an offset at or past the end reads
            // nothing.
            var lCount = (int)Math.Max(0, Math.Min(aBytesToRead, aTargetEntry.Length - aEntryOffset));
            // When this file's stream is closed or write-only, a temporary read stream is opened
            // and disposed in the finally block.
            var lStream = IsReadable ? mStream : new FileStream(mrFileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                lStream.Seek(aTargetEntry.Start + aEntryOffset, SeekOrigin.Begin);
                int lRead = 0, lNow;
                // Read may return fewer bytes than asked, so it loops until the count is reached
                // or the file ends; the return value is the number actually read.
                while (lRead < lCount && (lNow = lStream.Read(aBuffer, (int)aBufferOffset + lRead, lCount - lRead)) > 0)
                {
                    lRead += lNow;
                }
                return lRead;
            }
            finally
            {
                if (!ReferenceEquals(lStream, mStream)) lStream.Dispose();
            }
        }

        public Stream GetEntryReadStream(FileDataBlock aTargetEntry)
        {
            // Reads the whole entry into memory; the read-only stream is limited to the bytes
            // actually read.
            var lBytes = new byte[aTargetEntry.Length];
            var lRead = ReadEntry(aTargetEntry, lBytes, 0, 0, lBytes.Length);
            return new MemoryStream(lBytes, 0, lRead, false);
        }

        #endregion Reading

        #region Opening and closing

        /// <summary>
        /// Reopens with the current access and sharing and reloads everything, so entry objects
        /// obtained earlier are no longer those in the list.
        /// </summary>
        public void Reopen()
        {
            Close();
            mStream = new FileStream(mrFileInfo.FullName, FileMode.Open, mAccess, mrShare);
            Load();
        }

        /// <summary>
        /// Safe to call repeatedly; the file stays registered in msrFiles.
        /// </summary>
        public void Close()
        {
            if (mStream.IsNotNull())
            {
                mStream.Dispose();
                mStream = null;
            }
        }

        public void Dispose() => Close();

        /// <summary>
        /// Reopens the file for reading and writing if it is open only for reading (or closed).
        /// </summary>
        private void EnsureWritable()
        {
            if (IsWritable) return;
            Close();
            mAccess = FileAccess.ReadWrite;
            mStream = new FileStream(mrFileInfo.FullName, FileMode.Open, mAccess, mrShare);
        }

        #endregion Opening and closing

        #region Writing

        public void WriteEntry(Entry aTargetEntry, byte[] aBuffer, long aEntryOffset, long aBufferOffset, int aBytesToWrite)
        {
            // The appending entry grows past its recorded length, so only other entries are
            // checked against their bounds; the records are not touched here.
            if (!ReferenceEquals(aTargetEntry, mAppending))
            {
                Serdes.VerifyCanActOn(aTargetEntry, aEntryOffset, aBytesToWrite);
            }
            EnsureWritable();
            mStream.Seek(aTargetEntry.Start + aEntryOffset, SeekOrigin.Begin);
            mStream.Write(aBuffer, (int)aBufferOffset, aBytesToWrite);
            mStream.Flush();
        }

        public void ReplaceEntry(Entry aOriginal, Entry aNew, bool aForce = false)
        {
            lock (SynchronizationObject)
            {
                if (!mIsEntryBased) throw new InvalidOperationException("Entries cannot be appended to this file");
                var lIndex = IndexOf(aOriginal);
                if (lIndex < 0) throw new ArgumentException("The entry is not in this file", nameof(aOriginal));
                var lOriginal = mrEntries[lIndex];
                // A different length is allowed only when forced and only for the last entry,
                // since any other entry would overlap its neighbour.
                if (aNew.Length != lOriginal.Length && (!aForce || lIndex != mrEntries.Count - 1))
                {
                    throw new InvalidOperationException($"Cannot replace an entry of {lOriginal.Length} bytes with one of {aNew.Length} bytes");
                }
                // The new entry is stored as is only if it already sits at the original's place in
                // this file; otherwise a clone moved there is stored.
                var lStored = aNew.SourceFile == mrFileInfo && aNew.Start == lOriginal.Start ? aNew : (Entry)aNew.CloneToNewLocation(mrFileInfo, lOriginal.Start);
                var lBytes = (byte[])lStored;
                WriteEntry(lOriginal, lBytes, 0, 0, (int)Math.Min(lBytes.Length, lOriginal.Length));
                // Bytes beyond the original length go after it: replacing 100 bytes with 120
                // writes 100 through the checked WriteEntry and the last 20 at Start + 100.
                if (lBytes.Length > lOriginal.Length) WriteAt(lOriginal.Start + lOriginal.Length, lBytes, (int)lOriginal.Length);
                mrEntries[lIndex] = lStored;
                // A shorter replacement moves the end back, so the next append writes over the
                // leftover bytes.
                if (lStored.Length != lOriginal.Length) mEnd = lStored.Start + lStored.Length;
                if (!lStored.EntryRecord.Equals(lOriginal.EntryRecord)) SetRecord(lIndex, lStored.EntryRecord);
                mBlockVectorSets = null;
            }
        }

        public Entry Append(Entry aToAppend, bool aForceByteforByte = false)
        {
            lock (SynchronizationObject)
            {
                if (!CanAppendEntries) throw new InvalidOperationException("Entries cannot be appended to this file");
                // An open append is finished first, so that its record holds its real length and
                // mEnd is final before the new entry is placed.
                CompleteAppending();
                var lEntry = (Entry)aToAppend.CloneToNewLocation(mrFileInfo, mEnd);
                // The && operators bind first: the entry is serialized when it can be, a byte copy
                // is not forced and it is not a dummy tag of a type other than Deleted; an entry
                // with an unknown source file is always written this way, as zeros if it cannot
                // serialize.
                if (aToAppend.CanSerialize && !aForceByteforByte && !(aToAppend is TagEntry.DummyTagEntry lDummy && lDummy.Type != TagType.Deleted) || aToAppend.IsSourceFileUnknown)
                {
                    var lBytes = lEntry.CanSerialize ? (byte[])lEntry : new byte[lEntry.Length];
                    WriteAt(mEnd, lBytes, 0);
                }
                else
                {
                    // Otherwise the entry's bytes are copied straight from its source file.
                    CopyFrom(aToAppend, mEnd);
                }
                mrEntries.Add(lEntry);
                mEnd += lEntry.Length;
                // The new record takes the old terminator's slot; SetTerminate then writes a
                // terminator after it, adding a sub-header when the tables are full.
                SetRecord(mRecordCount++, lEntry.EntryRecord);
                SetTerminate();
                mBlockVectorSets = null;
                return lEntry;
            }
        }

        public IBlockVector Append(IBlockVector aToAppend)
        {
            lock (SynchronizationObject)
            {
                // The data is appended first; a data region that is not an entry is wrapped as
                // block vector data over the same range.
                var lData = (BlockVectorData)Append(aToAppend.DataRegion as Entry ?? new BlockVectorData(aToAppend.DataRegion.SourceFile, aToAppend.DataRegion.Start, aToAppend.DataRegion.Length));
                switch (aToAppend)
                {
                    case CombinedBlockVectorHeaderEntry lCombined:
                        // A combined header is cloned with its data region pointing at the
                        // appended data.
                        var lHeader = Append((Entry)lCombined.Clone(aDataRegion: lData));
                        return (IBlockVector)lHeader;
                    case BlockVectorSet lSet:
                        // The header finds its data by FirstBlock, so the copy points at the data's new place.
                        var lHeaderCopy = (BlockVectorHeader)lSet.BlockVectorHeader.CloneToNewLocation(null, FileDataBlock.UnknownStart);
                        lHeaderCopy.BlockVectorData = lData;
                        Append(lHeaderCopy);
                        if (lSet.BlockVectorHeaderExtension.IsNotNull()) Append(lSet.BlockVectorHeaderExtension);
                        // Appending cleared the cache, so this relinks and returns the set whose
                        // data is the data just appended.
                        return BlockVectorSets.OfType<BlockVectorSet>().First(a => a.DataRegion.Equals(lData));
                    default:
                        throw new ArgumentException($"Cannot append a block vector of type {aToAppend.GetType()}");
                }
            }
        }

        /// <summary>
        /// Lazy: nothing is appended until enumerated. A read-only file passed in is reopened for
        /// writing for the duration and reopened read-only in the finally block, which runs when
        /// enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<Entry> AppendRange(IEnumerable<Entry> aToAppend, bool aForceByteforByte = false, LorlatoFile aOpenFile = null)
        {
            var lReopen = aOpenFile.IsNotNull() && !aOpenFile.IsWritable;
            if (lReopen)
            {
                aOpenFile.Close();
                aOpenFile.mAccess = FileAccess.ReadWrite;
                aOpenFile.Reopen();
            }
            try
            {
                foreach (var lEntry in aToAppend)
                {
                    yield return (aOpenFile ?? this).Append(lEntry, aForceByteforByte);
                }
            }
            finally
            {
                if (lReopen)
                {
                    aOpenFile.Close();
                    aOpenFile.mAccess = FileAccess.Read;
                    aOpenFile.Reopen();
                }
            }
        }

        /// <summary>
        /// Also lazy; callers must enumerate it, as Merge does with ToList.
        /// </summary>
        public IEnumerable<IBlockVector> AppendRange(IEnumerable<IBlockVector> aToAppend)
        {
            foreach (var lBlockVector in aToAppend)
            {
                yield return Append(lBlockVector);
            }
        }

        public BlockVectorData AppendToBlockVectorData(BlockVectorData aTarget, byte[] aData, int aOffset = 0, int? aCount = null, bool aLeaveAppending = false)
        {
            // Copies whole blocks from the raw voltage block vector, or else the first set, onto
            // the end of the target data.
            var lSource = (IBlockVector)this.GetRawVoltage() ?? BlockVectorSets.First();
            var lBlockSize = lSource.Metadata.GetBlockSize();
            var lBlocks = lSource.DataRegion.Length / lBlockSize;
            // With a 1,000,000-byte region and 1,000-byte blocks there are 1,000 blocks; an offset
            // of 200 and no count gives 800, and a larger count is capped at 800.
            var lCount = Math.Min(aCount ?? lBlocks - aOffset, lBlocks - aOffset);
            // The buffer holds this many blocks per pass, and at least one.
            var lPerBuffer = Math.Max(1, aData.Length / lBlockSize);
            // The target file is found by the exact FileInfo instance its entry carries, so the
            // target must belong to a file opened through Open.
            if (!msrFiles.TryGetValue(aTarget.SourceFile, out var lTargetFile))
            {
                throw new ArgumentException("The target entry's file is not open", nameof(aTarget));
            }
            var lTarget = lTargetFile.StartAppending(aTarget);
            for (long lDone = 0; lDone < lCount; lDone += lPerBuffer)
            {
                var lBytes = (int)(Math.Min(lPerBuffer, lCount - lDone) * lBlockSize);
                ReadEntry(lSource.DataRegion, aData, (aOffset + lDone) * lBlockSize, 0, lBytes);
                // The target's length stays the same during the loop, so each pass writes just
                // past the blocks written before.
                lTargetFile.WriteEntry(lTarget, aData, lTarget.Length + lDone * lBlockSize, 0, lBytes);
            }
            // The new length is recorded once all bytes are written; unless aLeaveAppending is
            // set, the returned entry comes from its CompleteAppends.
            lTarget = lTargetFile.Resize(lTarget, lTarget.Length + lCount * lBlockSize);
            return aLeaveAppending ? lTarget : lTarget.CompleteAppends();
        }

        /// <summary>
        /// Marks the last entry, a <see cref="BlockVectorData" />, as still being appended: its record length becomes
        /// <see cref="EntryRecord.StillAppendingLength" />, so that it runs to the end of the file.
        /// </summary>
        private BlockVectorData StartAppending(BlockVectorData aData)
        {
            lock (SynchronizationObject)
            {
                var lIndex = IndexOf(aData);
                // Only the last entry can grow without overwriting another.
                if (lIndex != mrEntries.Count - 1) throw new InvalidOperationException("Only the last entry of a file can be appended to");
                // If an append is already in progress, the record is left as it is.
                if (mAppending.IsNull())
                {
                    SetRecord(lIndex, new EntryRecord(EntryRecordID.BlockVectorData, EntryRecord.StillAppendingLength));
                    mAppending = mrEntries[lIndex];
                    // A sub-header written after the entry that filled its table gives way to the data;
                    // CompleteAppending writes it again after the data.
                    if (mrSubHeaders.LastOrDefault()?.Start == aData.Start + aData.Length)
                    {
                        mrSubHeaders.RemoveAt(mrSubHeaders.Count - 1);
                        // The file is cut back by the sub-header's size and mEnd moves back with
                        // it, so the data continues where the sub-header was.
                        mStream.SetLength(mEnd -= SubHeader.Size);
                    }
                }
                return (BlockVectorData)mrEntries[lIndex];
            }
        }

        /// <summary>
        /// Swaps in a new entry of the given length at the same index; older references to the
        /// entry keep the old length. Records are not written here; callers do that.
        /// </summary>
        private BlockVectorData Resize(BlockVectorData aData, long aLength)
        {
            var lResized = new BlockVectorData(mrFileInfo, aData.Start, aLength);
            mrEntries[IndexOf(aData)] = lResized;
            if (ReferenceEquals(mAppending, aData)) mAppending = lResized;
            mEnd = lResized.Start + aLength;
            mBlockVectorSets = null;
            return lResized;
        }

        /// <summary>
        /// Ends the appending of the entry that runs to the end of the file: its record takes its length.
        /// </summary>
        internal static BlockVectorData CompleteAppends(BlockVectorData aData)
        {
            // Returns the entry unchanged when its file is not registered or when it is not the
            // entry being appended to.
            if (!msrFiles.TryGetValue(aData.SourceFile, out var lFile)) return aData;
            lock (lFile.SynchronizationObject)
            {
                var lIndex = lFile.IndexOf(aData);
                if (lIndex < 0 || !ReferenceEquals(lFile.mAppending, lFile.mrEntries[lIndex])) return aData;
                lFile.CompleteAppending();
                return (BlockVectorData)lFile.mrEntries[lIndex];
            }
        }

        private void CompleteAppending()
        {
            if (mAppending.IsNull()) return;
            var lIndex = IndexOf(mAppending);
            mrFileInfo.Refresh();
            // Bytes written past mEnd count too: starting at 4,096 with mEnd 8,192 and a stream of
            // 12,288 bytes, the length becomes 8,192.
            var lData = Resize((BlockVectorData)mAppending, Math.Max(mEnd, mStream.Length) - mAppending.Start);
            mAppending = null;
            SetRecord(lIndex, lData.EntryRecord);
            SetTerminate();
        }

        public void Merge(LorlatoFile aToMerge, bool aForceByteforByte = false, Func<Tag, Entry> aPredicate = null, bool aTagsOnly = false)
        {
            // Block vectors are taken whole only when neither tags-only nor a predicate is given;
            // their data, headers and extensions are then dropped from the plain entries by start
            // and length, so nothing is appended twice.
            IEnumerable<Entry> lEntries = aTagsOnly ? aToMerge.GetAll<TagEntry>() : aToMerge.GetAllEntries();
            // Whole block vectors are appended as such, so that each header points at its data's new place.
            var lVectors = aTagsOnly || aPredicate.IsNotNull() ? new IBlockVector[0] : aToMerge.BlockVectorSets;
            var lVectorParts = new HashSet<(long, long)>(lVectors.SelectMany(a => new[] { a.DataRegion, a as FileDataBlock, (a as BlockVectorSet)?.BlockVectorHeader, (a as BlockVectorSet)?.BlockVectorHeaderExtension })
                .Where(a => a.IsNotNull()).Select(a => (a.Start, a.Length)));
            lEntries = lEntries.Where(a => !lVectorParts.Contains((a.Start, a.Length)));
            if (aPredicate.IsNotNull())
            {
                // The predicate maps each tag to the entry to keep; null results are left out, and
                // only the chosen entries are appended.
                var lPicked = new HashSet<Entry>(aToMerge.TagCollection.AllTags.Select(aPredicate).Where(a => a.IsNotNull()));
                lEntries = lEntries.Where(lPicked.Contains);
            }
            var lMerged = AppendRange(lEntries.ToList(), aForceByteforByte).ToList();
            // Vectors are appended after the plain entries; ToList forces the lazy enumeration.
            AppendRange(lVectors).ToList();
            mTagCollection.AddRange(lMerged.OfType<TagEntry>());
        }

        public void MergeTags(LorlatoFile aToMerge, ulong? aStartBoundarySample = null, ulong? aEndBoundarySample = null)
        {
            // Event tags outside [start, end) are skipped and the rest are shifted back by the
            // start: with 1,000 to 5,000, an event at 3,500 moves to 2,500, and one at 5,000 is
            // dropped. Other tags are appended unchanged.
            var lStart = (long)(aStartBoundarySample ?? 0);
            var lEnd = aEndBoundarySample.HasValue ? (long)aEndBoundarySample.Value : long.MaxValue;
            foreach (var lTag in aToMerge.GetAll<TagEntry>().ToList())
            {
                var lEntry = lTag;
                if (lTag is EventTagEntry lEvent)
                {
                    if (lEvent.EventTimeSample < lStart || lEvent.EventTimeSample >= lEnd) continue;
                    lEntry = lEvent.OffsetStartingSample(-lStart);
                }
                mTagCollection.Add((TagEntry)Append(lEntry));
            }
        }

        /// <summary>
        /// Writes from aOffset to the end of the array and flushes, reopening for writing if
        /// needed.
        /// </summary>
        private void WriteAt(long aPosition, byte[] aBytes, int aOffset)
        {
            EnsureWritable();
            mStream.Seek(aPosition, SeekOrigin.Begin);
            mStream.Write(aBytes, aOffset, aBytes.Length - aOffset);
            mStream.Flush();
        }

        private void CopyFrom(FileDataBlock aSource, long aPosition)
        {
            EnsureWritable();
            // The source is read through its own stream in 64 KiB chunks; a source that ends
            // before its length throws EndOfStreamException.
            using (var lSource = new FileStream(aSource.SourceFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var lBuffer = new byte[1 << 16];
                lSource.Seek(aSource.Start, SeekOrigin.Begin);
                mStream.Seek(aPosition, SeekOrigin.Begin);
                for (long lLeft = aSource.Length; lLeft > 0;)
                {
                    var lRead = lSource.Read(lBuffer, 0, (int)Math.Min(lBuffer.Length, lLeft));
                    if (lRead <= 0) throw new EndOfStreamException();
                    mStream.Write(lBuffer, 0, lRead);
                    lLeft -= lRead;
                }
                mStream.Flush();
            }
        }

        /// <summary>
        /// Writes record <paramref name="aIndex" /> into the table that holds it, and that table into the file.
        /// </summary>
        private void SetRecord(int aIndex, EntryRecord aRecord)
        {
            // Indexes past the header go to the sub-headers: for example, with capacities of 64
            // and 32, index 100 becomes 36, which is slot 4 of sub-header 1. That sub-header must
            // already be in the list, which SetTerminate ensures.
            IFileHeader lTable = mHeader;
            if (aIndex >= LorlatoFileHeader.EntryCapacity)
            {
                aIndex -= LorlatoFileHeader.EntryCapacity;
                lTable = mrSubHeaders[aIndex / SubHeader.EntryCapacity];
                aIndex %= SubHeader.EntryCapacity;
            }
            lTable.EntryRecords[aIndex] = aRecord;
            EnsureWritable();
            // Only the changed table is written back to the file.
            lTable.UpdateInFile(mStream);
        }

        /// <summary>
        /// Writes the terminating record after the last record; where the table is full, a new sub-header is
        /// written at the end of the file to hold it.
        /// </summary>
        private void SetTerminate()
        {
            // When every slot of every table holds a record, there is no room for the terminator,
            // so a new sub-header is placed at the end, where the loader will look for it once the
            // last table is full.
            var lCapacity = LorlatoFileHeader.EntryCapacity + mrSubHeaders.Count * SubHeader.EntryCapacity;
            if (mRecordCount == lCapacity)
            {
                var lSubHeader = new SubHeader(mrFileInfo, mEnd);
                mrSubHeaders.Add(lSubHeader);
                mEnd += SubHeader.Size;
            }
            SetRecord(mRecordCount, new EntryRecord(EntryRecordID.Terminate, 0));
        }

        #endregion Writing
    }
}
