using Lorlato.Files.Entries;
using Lorlato.NaCl.Channels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorlato.Files.BlockVectors {
    public static class BlockVector {
        /// <summary>
        /// Returns the recorded duration in seconds, found by turning the data region length into a
        /// sample count and dividing by the sampling frequency.
        /// </summary>
        public static double GetLength(this IBlockVector aBlockVector) {
            var vMeta = aBlockVector.Metadata;
            // Payload bytes per block, without the per-block header.
            var vBlockSize = vMeta.GetBlockSize() - vMeta.BlockHeaderSize;
            // Integer division drops any partial trailing block.
            var vNumberOfSamples = (ulong)(((long) aBlockVector.DataRegion.Length) / vBlockSize
                * vMeta.SamplesPerBlock);
            return vNumberOfSamples / vMeta.SamplingFrequency;
        }

        private enum ParserState {
            /** Last block indicated that a header was present */
            ReadyForHeader,
            /** Last block was a header, but not a header extension */
            ReadyForExtension
        }

        /// <summary>
        /// Splits the file's blocks into recording sets, links each header to its data and
        /// extension, and returns the one channel mapping entry through the out parameter.
        /// </summary>
        public static IBlockVector[] ParseAndLinkSets(IEnumerable<FileDataBlock> aDataBlocks, out ChannelMappingEntry aChannelMappings) {
            // Tag entries are removed before counting, so they never take part in set linking.
            var vFilteredDataBlocks = aDataBlocks.Where(aBlock => aBlock.IsNotA<Lorlato.Files.Tagging.TagEntry>());
            var vBlocks = vFilteredDataBlocks.ToList();
            /** A mapping of all Block Vector Data that we've seen, indexed by the data's start position */
            var vDataMap = new Dictionary<long, FileDataBlock>();

            var vBlockCount = 0;
            /** In this method, Channel IDs are only used as placeholders,
             * but are required by the constructors. In the future, we'll have the
             * best value of which channels are present, but we don't
             * really know until just before the results are returned. */
            ChannelId[] vChannelIds = null;
            aChannelMappings = null;
            // The first pass collects the channel mapping and indexes data blocks by start offset,
            // so combined headers can later find their data.
            foreach (var vBlock in vBlocks) {
                vBlockCount++;
                var vEntry = vBlock as Entry;
                if (vEntry == null) continue;

                switch (vEntry.EntryRecord.ParserID) {
                    case EntryRecordID.ChannelArray:
                        // A second mapping entry throws, because only one is allowed per file.
                        if (aChannelMappings.IsNotNull())
                            throw new Exception("Multiple ChannelMappingEntries found");
                        aChannelMappings = (ChannelMappingEntry)vEntry;
                        /** We could have just updated channels ID's with parse order, however if we wish
                         * to update this order later, we'll need some way to update channel ID's sure
                         * yeahs */
                        vChannelIds = aChannelMappings.Select(a => a.ChannelID).ToArray();
                        continue;
                    case EntryRecordID.BlockVectorData:
                        break;
                    default:
                        continue;
                }

                // Data blocks with an unknown start cannot be looked up by offset, so they are
                // left out of the map.
                if (!vEntry.IsStartUnknown)
                    vDataMap.Add(vEntry.Start, vEntry);
            }

            // An empty input returns an empty array before vBlocks[0] is read.
            if (vBlockCount == 0)
                return new IBlockVector[] { };

            var vDetectedSets = new List<IBlockVector>();

            var vCurrentFile = vBlocks[0].SourceFile;
            BlockVectorHeader vHeader = null;
            BlockVectorData vData = null;
            var vParserState = ParserState.ReadyForHeader;

            /** Used to say 'any headers we're currently holding onto with no data breaks have
             *  an incomplete set. This is basically the header handling-machinery coupled with
             *  the 'file' parser portion of this method. */
            var vAttemptIncompleteSet = new Action(() => {
                if (vHeader != null || vData != null) {
                    vDetectedSets.Add(new BlockVectorSet(vChannelIds,
                        vHeader,
                        null,
                        vData));
                    vHeader = null;
                    vData = null;
                    vParserState = ParserState.ReadyForHeader;
                }
            });

            var vObserveHeader = new Action<BlockVectorHeader>(aHeader => {
                // A new header first closes any pending header, so an earlier header without an
                // extension still produces a set.
                vAttemptIncompleteSet();
                vHeader = aHeader;
                // The data entry is found by the header's FirstBlock offset, and a missing or
                // mismatched entry throws.
                var vDataEntry = vBlocks.FirstOrDefault(aBlock => aBlock.Start == aHeader.FirstBlock) as Entry;

                if (vDataEntry != null && vDataEntry.EntryRecord.ParserID == EntryRecordID.BlockVectorData) {
                    vData = (BlockVectorData)vDataEntry;
                }
                else throw new Exception("Vector Data could not be found or does not match expected type.");

                vParserState = ParserState.ReadyForExtension;
            });

            for (var a = 0; a < vBlockCount; a++) {
                var vEntry = vBlocks[a] as Entry;
                if (vEntry == null) continue;
                if (vEntry.SourceFile == null) {
                    // Theoretically, this should never happen:
                    throw new FileLoadException($"Unknown File Source at block {a}");
                }
                // Every entry must come from the same source file as the first block, otherwise
                // linking by offset would mix up files.
                if (!vCurrentFile.ToString().Equals(vEntry.SourceFile.ToString())) {
                    throw new FileLoadException($"Source mis-match at block {a}");
                }

                // Combined headers stand alone as sets whatever the parser state, and get their
                // data attached only when the offset and the region both match.
                if (vEntry.EntryRecord.ParserID == EntryRecordID.CombinedBlockVectorHeader) {
                    var vQuickHeader = vEntry as CombinedBlockVectorHeaderEntry;
                    if (vQuickHeader.IsNull())
                        throw new FileLoadException("Apparent parse failure of CombinedBlockVectorHeaderEntry");

                    var vDataRegion = vQuickHeader.DataRegion;
                    FileDataBlock vDataBlock;
                    if (vDataMap.TryGetValue(vDataRegion.Start, out vDataBlock)
                        && vDataRegion.Equals(vDataBlock)) {
                        vQuickHeader.ActualDataBlock = vDataBlock as BlockVectorData;
                    }

                    vDetectedSets.Add(vQuickHeader);
                    continue;
                }

                switch (vParserState) {
                    case ParserState.ReadyForHeader:
                        switch (vEntry.EntryRecord.ParserID) {
                            case EntryRecordID.BlockVectorHeader:
                                vObserveHeader((BlockVectorHeader)vEntry);
                                break;
                            case EntryRecordID.BlockVectorHeaderExtension:
                                // Since we're ready for a header, but have an extension, there's not much more we can do:
                                break;
                        }
                        break;
                    case ParserState.ReadyForExtension:
                        switch (vEntry.EntryRecord.ParserID) {
                            case EntryRecordID.BlockVectorHeader:
                                vObserveHeader((BlockVectorHeader)vEntry);
                                break;
                            // An extension completes the pending header and data into a full set
                            // and returns the parser to waiting for a header.
                            case EntryRecordID.BlockVectorHeaderExtension:
                                var vHeaderExtension = (BlockVectorHeaderExtension)vEntry;
                                vDetectedSets.Add(new BlockVectorSet(vChannelIds,
                                    vHeader,
                                    vHeaderExtension,
                                    vData));
                                vHeader = null;
                                vData = null;
                                vParserState = ParserState.ReadyForHeader;
                                break;
                        }
                        break;
                    default:
                        throw new Exception("Something has gone wrong");
                }
            }

            // A header still pending at the end of the input is emitted without an extension.
            vAttemptIncompleteSet();
            return vDetectedSets.ToArray();
        }

    }
}
