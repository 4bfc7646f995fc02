using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.Files.Tagging;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorlato.Files
{
    /// <summary>
    /// Contains additional metadata for <see cref="EntryRecordID" /> values.
    /// </summary>
    public static class EntryRecordIDExtensions
    {
        /// <summary>
        /// Used internally to avoid the need for draconian switch-cases throughout the C#.
        /// </summary>
        private static readonly Dictionary<EntryRecordID, Info> msrInfo = new Dictionary<EntryRecordID, Info>
        {
            {
                EntryRecordID.Terminate,
                new Info(
                        typeof(FileDataBlock),
                        null,
                        false
                    )
            },
            {
                EntryRecordID.Skip,
                new Info(
                        typeof(Entries.SkippedEntry),
                        null,
                        false
                    )
            },
            {
                EntryRecordID.NotesArray,
                new Info(
                        typeof(NotesArray),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                    // No length check is made here. The record length is handed to
                                    // NotesArray.Deserialize, and the result's length is not
                                    // compared against it.
                                    return NotesArray.Deserialize(aLength, aSource, aOffset, aFileInfo, aStart);
                            },
                        true
                    )
            },
            {
                EntryRecordID.ChannelArray,
                new Info(
                        typeof(ChannelMappingEntry),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                // The parsed entry's own Length must match the record length,
                                // since the offsets of later records are found by summing these
                                // lengths.
                                var aResult = ChannelMappingEntry.Deserialize(aSource, aOffset, aFileInfo, aStart);
                                if (aResult.Length != aLength)
                                {
                                    throw new Exception($"{nameof(ChannelMappingEntry)} length was incorrect. Expected: {aLength}, Parsed {aResult.Length}");
                                }
                                return aResult;
                            },
                        true
                    )
            },
            {
                EntryRecordID.BlockVectorHeaderExtension,
                new Info(
                        typeof(BlockVectorHeaderExtension),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                var aResult = BlockVectorHeaderExtension.Deserialize(aLength, aSource, aOffset, aFileInfo, aStart);
                                if (aResult.Length != aLength)
                                {
                                    throw new Exception($"{nameof(BlockVectorHeaderExtension)} length was incorrect. Expected: {aLength}, Parsed {aResult.Length}");
                                }
                                return aResult;
                            },
                        true
                    )
            },
            {
                EntryRecordID.BlockVectorHeader,
                new Info(
                        typeof(BlockVectorHeader),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                // BlockVectorHeader records have a fixed length of 64 bytes, and
                                // any other length is rejected before parsing.
                                var aExpectedLength = 64;

                                if (aExpectedLength != aLength)
                                {
                                    throw new Exception($"{nameof(BlockVectorHeader)} length was incorrect. Expected: {aLength}, Parsed {aExpectedLength}");
                                }
                                return BlockVectorHeader.Deserialize(aSource, aOffset, aFileInfo, aStart);
                            },
                        true
                    )
            },
            {
                EntryRecordID.BlockVectorData,
                new Info(
                        typeof(BlockVectorData),
                        null,
                        false
                    )

            },
            {
                EntryRecordID.Tag,
                new Info(
                        typeof(TagEntry),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                // Tag is the only parser given the problem collection, so it can
                                // report load problems there instead of throwing.
                                return TagEntry.Deserialize(aFileProblems, aLength, aSource, aOffset, aFileInfo, aStart);
                            },
                        true
                    )
            },
            {
                EntryRecordID.CombinedBlockVectorHeader,
                new Info(
                        typeof(CombinedBlockVectorHeaderEntry),
                        (aFileProblems, aSource, aOffset, aLength, aFileInfo, aStart) =>
                            {
                                // The record length is neither passed to this parser nor checked.
                                return CombinedBlockVectorHeaderEntry.Deserialize(aSource, aOffset, aFileInfo, aStart);
                            },
                        true
                    )
            },
        };

        /// <summary>
        /// Holds per-ID metadata. Terminate, Skip and BlockVectorData have no deserializer here and
        /// are marked as not serializable.
        /// </summary>
        private class Info {
            public readonly Type BackingEntryType;

            /// <summary>
            /// The arguments are the problem collection, source bytes, offset, length, source file
            /// and start within that file.
            /// </summary>
            public readonly Func<ICollection<IFileLoadProblem>, byte[], int, int, FileInfo, long, Entry> Deserialize;
            /// <summary>
            /// A type counts as deserializable exactly when a delegate was supplied for it.
            /// </summary>
            public bool        CanDeserialize => Deserialize != null;

            public readonly bool CanSerialize;

            public Info(Type aBackingEntryType, Func<ICollection<IFileLoadProblem>, byte[], int, int, FileInfo, long, Entry> aDeserialize, bool aCanSerialize)
            {
                BackingEntryType = aBackingEntryType;
                Deserialize      = aDeserialize;
                CanSerialize     = aCanSerialize;
            }
        } // class Info

        /// <summary>
        /// Checks that <see cref="EntryRecord" />s of this type may be serialized.
        /// </summary>
        /// <param name="aID">The <see cref="EntryRecordID" /> to query.</param>
        /// <returns><c>true</c> if supported, <c>false</c> otherwise.</returns>
        public static bool GetCanSerialize(this EntryRecordID aID) => msrInfo[aID].CanSerialize;

        /// <summary>
        /// Checks that <see cref="EntryRecord" />s of this type may be deserialized from <see cref="byte" />s in a file.
        /// </summary>
        /// <param name="aID">The <see cref="EntryRecordID" /> to query.</param>
        /// <returns><c>true</c> if supported, <c>false</c> otherwise.</returns>
        public static bool GetCanDeserialize(this EntryRecordID aID) => msrInfo[aID].CanDeserialize;

        /// <summary>
        /// Given that <see cref="GetCanDeserialize" /> is true, <see cref="EntryRecord" />s of this type will be parsed into this type from serialized data.
        /// </summary>
        /// <param name="aID">The <see cref="EntryRecordID" /> to query.</param>
        /// <returns></returns>
        public static Type GetBackingEntryType(this EntryRecordID aID) => msrInfo[aID].BackingEntryType;

        /// <summary>
        /// Converts a block of data (with some known starting offset within the source file as a "location") into an instance of <see cref="Entry" />.
        /// </summary>
        /// <param name="aID">The <see cref="EntryRecordID" /> specifying exactly what type of <see cref="Entry"/> to produce.  THROW <see cref="InvalidOperationException" /> if <see cref="GetCanDeserialize" /> is <c>false</c>.</param>
        /// <param name="aFileLoadProblems"></param>
        /// <param name="aSource">The data to be deserialized.</param>
        /// <param name="aOffset">The offset into aSource to start deserializing from.</param>
        /// <param name="aLength">The number of bytes to deserialize from <paramref name="aSource" />.</param>
        /// <param name="aSourceFile">The <paramref name="aSource" />'s actual source if it is known.  Can be null.</param>
        /// <param name="aStart">The location within <paramref name="aSourceFile" /> at which <paramref name="aSource" /> resides.  Can be unknown <see cref="FileDataBlock.UnknownStart" />.</param>
        /// <returns>An <see cref="Entry" />.</returns>
        public static Entry Deserialize(this EntryRecordID aID, ICollection<IFileLoadProblem> aFileLoadProblems, byte[] aSource, int aOffset, int aLength, FileInfo aSourceFile, long aStart)
        {
            // An ID absent from the table makes the dictionary indexer throw KeyNotFoundException.
            var aInfo = msrInfo[aID];

            // Terminate, Skip and BlockVectorData always end up here.
            if (!aInfo.CanDeserialize)
            {
                throw new InvalidOperationException($"Entry does not support deserialization");
            }

            return aInfo.Deserialize(aFileLoadProblems, aSource, aOffset, aLength, aSourceFile, aStart);
        }
    }
}
