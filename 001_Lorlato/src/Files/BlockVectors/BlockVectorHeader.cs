/*
 * Holds a block vector header entry's sampling, scaling, timestamp and block-layout values, and
 * converts them to and from a fixed record of Size bytes. It also derives the size of a block and
 * the duration of the data from those values. The record stores only the start position of the
 * linked data. Deserialize therefore links an empty BlockVectorData at that position, and
 * ParseAndLinkSets matches that position against parsed block starts to find the real data entry.
 * Serialize and Deserialize must keep the same field order and widths, or records stop reading
 * back as written.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorlato.Files.BlockVectors {
    public class BlockVectorHeader : Entry {
        // For clarity, this is taken from Lorlato File Specification v1.4
        // SamplingFrequency       @   0        -   8 bytes
        // VoltageScale            @   8        -   8 bytes
        // StartTimestamp          @   16       -   14 bytes
        // EndTimestamp            @   30       -   14 bytes
        // FirstBlock              @   44       -   8 bytes
        // ChannelsPerBlock        @   52       -   4 bytes
        // NumberOfSamplesPerBlock @   56       -   4 bytes
        // EntryHeaderSize         @   60       -   4 bytes
        //                         Total Size       64 bytes
        public const int Size = 0
            + sizeof(double)
            + sizeof(double)
            + DateTimeSerialization.ByteLength
            + DateTimeSerialization.ByteLength
            + sizeof(long)
            + sizeof(uint)
            + sizeof(uint)
            + sizeof(uint);

        /// <summary>
        /// The entry record length is always Size whatever the arguments are. aFileStartTime
        /// becomes BlockVectorStartTime, and the data and extension links are stored as given, with
        /// null allowed for both.
        /// </summary>
        public BlockVectorHeader(FileInfo aSourceFile, long aStart, double aSamplingFrequency, double aVoltageScale, DateTime aFileStartTime, DateTime aExperimentStartTime, BlockVectorData aBlockVectorHeaderData,
            uint aNumberOfChannelsPerBlock,
            uint aNumberOfSamplesPerBlock,
            uint aBlockHeaderSize,
            BlockVectorHeaderExtension aBlockVectorHeaderExtension = null) : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.BlockVectorHeader, Size)) {
            SamplingFrequency = aSamplingFrequency;
            VoltageScale = aVoltageScale;
            BlockVectorStartTime = aFileStartTime;
            ExperimentStartTime = aExperimentStartTime;

            NumberOfChannelsPerBlock = aNumberOfChannelsPerBlock;
            NumberOfSamplesPerBlock = aNumberOfSamplesPerBlock;
            BlockHeaderSize = aBlockHeaderSize;

            BlockVectorHeaderExtension = aBlockVectorHeaderExtension;
            BlockVectorData = aBlockVectorHeaderData;
        }

        public double SamplingFrequency {
            get;
        }

        public double VoltageScale {
            get;
        }

        public DateTime BlockVectorStartTime {
            get;
        }

        public DateTime ExperimentStartTime {
            get;
        }
        /// <summary>
        /// This value is derived from the linked data entry and not stored, so replacing
        /// BlockVectorData changes what Serialize writes. -1 stands for no linked data, and
        /// ParseAndLinkSets looks up this value among the block starts.
        /// </summary>
        public long FirstBlock {
            get {
                if (BlockVectorData != null) return BlockVectorData.Start;
                else return -1; // No block
            }
        }

        public uint NumberOfChannelsPerBlock {
            get;
        }

        public uint NumberOfSamplesPerBlock {
            get;
        }
        public uint BlockHeaderSize {
            get;
        }

        /// <summary>
        /// The block count times samples per block, divided by sampling frequency, gives a duration,
        /// and it throws when no data block is linked.
        /// </summary>
        public double DataLength {
            get {
                // Data bytes divided by BlockSize give blocks, times samples per block give
                // samples, and divided by frequency give seconds. The division is floating point,
                // so a partial trailing block counts as a fraction of a block. Example: 100
                // samples, 64 channels and a header of 8 give a BlockSize of 12808, and 128080
                // bytes at 1000 Hz give 10 blocks, 1000 samples and 1.0 s.
                return (this.BlockVectorData.Length * (double)this.NumberOfSamplesPerBlock / (this.BlockSize * this.SamplingFrequency));
            }
        }

        public uint BlockSize {
            get {
                // Each sample of each channel takes 2 bytes, and the per-block header is added
                // once per block. Example: 10 samples × 4 channels × 2 + 16 = 96 bytes.
                return 2U * this.NumberOfSamplesPerBlock * this.NumberOfChannelsPerBlock + this.BlockHeaderSize;
            }
        }

        public BlockVectorData BlockVectorData {
            get;
            set;
        }

        public BlockVectorHeaderExtension BlockVectorHeaderExtension {
            get;
            set;
        }

        public override void Serialize(byte[] aTarget, int aOffset = 0) {
            // Throws before anything is written if aTarget cannot hold Size bytes starting at
            // aOffset.
            Serdes.VerifyCanActOn(aTarget, aOffset, Size);

            // SamplingFrequency goes through BitConverter and the later numbers go through the
            // pinned pointer. Both use the machine's byte order, so the two paths agree.
            var vSamplingFrequencyBytes = BitConverter.GetBytes(SamplingFrequency);
            var vStartTimeBytes = DateTimeSerialization.SerializeDateTime(BlockVectorStartTime);
            // ExperimentStartTime fills the second timestamp slot, and Deserialize reads that slot
            // back into the same property.
            var vEndTimeBytes = DateTimeSerialization.SerializeDateTime(ExperimentStartTime);

            // Each field advances the offset by its own width, so fields sit back to back with no
            // padding. The three uint counts are written as int bit patterns, which Deserialize
            // reads back as unchanged uints.
            var vCurrentOffset = aOffset;
            unsafe {
                fixed (byte* vTargetPtr = aTarget) {
                    // Order of initialization:
                    // SamplingFrequency
                    // VoltageScale
                    // StartTimestamp
                    // EndTimestamp
                    // FirstBlock
                    // ChannelsPerBlock
                    // NumberOfSamplesPerBlock
                    // EntryHeaderSize

                    vSamplingFrequencyBytes.CopyTo(aTarget, vCurrentOffset);
                    vCurrentOffset += vSamplingFrequencyBytes.Length;

                    *(double*)(vTargetPtr + vCurrentOffset) = VoltageScale; vCurrentOffset += sizeof(double);

                    vStartTimeBytes.CopyTo(aTarget, vCurrentOffset);
                    vCurrentOffset += vStartTimeBytes.Length;
                    vEndTimeBytes.CopyTo(aTarget, vCurrentOffset);
                    vCurrentOffset += vEndTimeBytes.Length;

                    // Version 0.9 addition
                    // Considering the path of least resistance with regards to forwards compatibility now
                    *(long*)(vTargetPtr + vCurrentOffset) = FirstBlock; vCurrentOffset += sizeof(long);

                    *(int*)(vTargetPtr + vCurrentOffset) = (int)NumberOfChannelsPerBlock; vCurrentOffset += sizeof(int);
                    *(int*)(vTargetPtr + vCurrentOffset) = (int)NumberOfSamplesPerBlock; vCurrentOffset += sizeof(int);
                    *(int*)(vTargetPtr + vCurrentOffset) = (int)BlockHeaderSize; vCurrentOffset += sizeof(int);
                }
            }
        }

        /// <summary>
        /// Allocates exactly Size bytes, so the array holds this header and nothing more.
        /// </summary>
        public byte[] Serialize() {
            var result = new byte[Size];
            Serialize(result, 0);
            return result;
        }

        public static BlockVectorHeader Deserialize(byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1) {
            Serdes.VerifyCanActOn(aTarget, aOffset, Size);

            var vCurrentOffset = aOffset;
            unsafe {
                fixed (byte* aSourcePtr = aTarget) {
                    // Order of initialization:
                    // SamplingFrequency
                    // VoltageScale
                    // StartTimestamp
                    // EndTimestamp
                    // FirstBlock
                    // ChannelsPerBlock
                    // NumberOfSamplesPerBlock
                    // EntryHeaderSize

                    var vSamplingFrequency = *(double*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(double);
                    var vVoltageScale = *(double*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(double);

                    // The timestamps are read through the helper from the array and not through
                    // the pointer, so both forms must use the same offset.
                    var vStartTime = DateTimeSerialization.DeserializeDateTime(aTarget, vCurrentOffset); vCurrentOffset += DateTimeSerialization.ByteLength;
                    var vEndTime = DateTimeSerialization.DeserializeDateTime(aTarget, vCurrentOffset); vCurrentOffset += DateTimeSerialization.ByteLength;
                    var vFirstBlock = *(long*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(long);
                    var vChannelsPerBlock = *(uint*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(uint);
                    var vNumberOfSamplesPerBlock = *(uint*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(uint);
                    var vEntryHeaderSize = *(uint*)(aSourcePtr + vCurrentOffset); vCurrentOffset += sizeof(uint);

                    // The record carries no extension, so the new header has none. The placeholder
                    // BlockVectorData has length 0, so DataLength is 0 until the real data entry
                    // is linked.
                    return new BlockVectorHeader(aSource,
                        aStart,
                        vSamplingFrequency,
                        vVoltageScale,
                        vStartTime,
                        vEndTime,
                        new BlockVectorData(aSource, vFirstBlock),
                        vChannelsPerBlock,
                        vNumberOfSamplesPerBlock,
                        vEntryHeaderSize
                    );
                }
            }
        }

        public override bool Equals(object aObj) {
            if (!base.Equals(aObj)) return false;

            var vOther = (BlockVectorHeader)aObj;
            // Two NaN values count as equal here, unlike with ==, so headers that both hold NaN
            // still compare equal.
            if (SamplingFrequency != vOther.SamplingFrequency && !(Double.IsNaN(SamplingFrequency) && Double.IsNaN(vOther.SamplingFrequency)))
                return false;
            if (VoltageScale != vOther.VoltageScale && !(Double.IsNaN(VoltageScale) && Double.IsNaN(vOther.VoltageScale)))
                return false;
            if (!BlockVectorStartTime.Equals(vOther.BlockVectorStartTime))
                return false;
            if (!ExperimentStartTime.Equals(vOther.ExperimentStartTime))
                return false;
            if (NumberOfChannelsPerBlock != vOther.NumberOfChannelsPerBlock)
                return false;
            if (NumberOfSamplesPerBlock != vOther.NumberOfSamplesPerBlock)
                return false;
            if (BlockHeaderSize != vOther.BlockHeaderSize)
                return false;

            // FirstBlock, the linked data and the extension are not compared, so headers that
            // point at different data can still be equal.
            return true;
        }

    /// <summary>
    /// The clone gets the same BlockVectorData object, not a copy of it. It gets no header
    /// extension, because none is passed to the constructor.
    /// </summary>
    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
        return new BlockVectorHeader(aSourceFile, aStart,
            this.SamplingFrequency,
            this.VoltageScale,
            this.BlockVectorStartTime,
            this.ExperimentStartTime,
            this.BlockVectorData,
            this.NumberOfChannelsPerBlock,
            this.NumberOfSamplesPerBlock,
            this.BlockHeaderSize);
    }
}
}
