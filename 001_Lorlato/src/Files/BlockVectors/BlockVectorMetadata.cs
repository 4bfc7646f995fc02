/*
 * Converts block-vector metadata to and from a checksummed binary record and gives it value
 * equality. Serialize writes the fixed numeric fields, four dates, an optional duration, two
 * strings and a data region at a running offset, then appends a CRC32 over everything written.
 * Deserialize reads the same sequence, recomputes the CRC32 and rebuilds the object, holding the
 * stored start and length in a private region type. Size must agree with both paths, since
 * Serialize allocates and returns it and Deserialize checks the consumed byte count against it.
 * Instances are immutable, and Clone makes copies with new dates, duration or region.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Lorlato.Files.BlockVectors
{
    /// <summary>
    /// Every property is get-only and set once in the constructor, so any change means building a
    /// new instance, usually through Clone.
    /// </summary>
    public class BlockVectorMetadata : IBlockVectorMetadata, IBlockVectorLayoutDescription, IEquatable<IBlockVectorMetadata>
    {
        #region V1 serialization

        /// <summary>
        /// The minimum number of bytes required to represent a metadata
        /// </summary>
        public static readonly int MinByteSize = 128;

        /// <summary>
        /// Serializes a metadata object to it's byte representation
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            // The buffer is sized by Size, so the record is meant to fill it from index 0 with
            // nothing after it.
            var lBytes = new byte[Size];
            Serialize(lBytes);
            return lBytes;
        }

        /// <summary>
        /// Serializes a metadata object to a byte array
        /// </summary>
        /// <param name="aTarget">Destination array</param>
        /// <param name="aOffset">Byte offset in the destination array</param>
        /// <returns>The number of total bytes written</returns>
        public unsafe int Serialize(byte[] aTarget, int aOffset = 0)
        {
            // Size is taken once and used both as the length checked against the target and as the
            // return value, not the final write position.
            var lLength = Size;
            // Perform some argument checks
            Serdes.VerifyCanActOn(aTarget, aOffset, lLength);

            // Dates become byte arrays before the array is pinned; each must be
            // DateTimeSerialization.SpecifiedKindBinaryLength long, because Deserialize advances
            // by that constant rather than by the array length used here.
            var lStartDate = DateTimeSerialization.SerializeDateTime(BlockVectorStartTime);
            var lExperimentDate = DateTimeSerialization.SerializeDateTime(ExperimentStartTime);
            var lAddedDate = DateTimeSerialization.SerializeDateTime(AddedDate);
            var lModifiedDate = DateTimeSerialization.SerializeDateTime(ModifiedDate);

            // Fix the target so we avoid the bound checks in direct byte manipulation
            var lCurrentWritePosition = aOffset;
            // Pinning gives a raw pointer for multi-byte stores; each store writes the value in
            // the machine's native byte order at an offset that need not be aligned, so the reader
            // must use the same byte order.
            fixed (byte* lTarget = aTarget)
            {
                *(ushort*)(lTarget + lCurrentWritePosition) = VersionMajor;
                lCurrentWritePosition += sizeof(ushort);
                *(ushort*)(lTarget + lCurrentWritePosition) = VersionMinor;
                lCurrentWritePosition += sizeof(ushort);
                *(BlockVectorDataType*)(lTarget + lCurrentWritePosition) = DataType;
                // The two enums advance by their own sizes here, while Deserialize reads and
                // advances each as a ushort, so the layouts line up only while both enums are
                // ushort-sized.
                lCurrentWritePosition += sizeof(BlockVectorDataType);
                *(SampleType*)(lTarget + lCurrentWritePosition) = SampleType;
                lCurrentWritePosition += sizeof(SampleType);

                *(double*)(lTarget + lCurrentWritePosition) = SamplingFrequency;
                lCurrentWritePosition += sizeof(double);
                *(double*)(lTarget + lCurrentWritePosition) = VoltageScale;
                lCurrentWritePosition += sizeof(double);

                *(int*)(lTarget + lCurrentWritePosition) = (int)ChannelsPerBlock;
                // The five counts are stored in the order channels, datasets, samples, vector
                // header, block header; Deserialize reads them as uint in that same order.
                lCurrentWritePosition += sizeof(int);
                *(int*)(lTarget + lCurrentWritePosition) = (int)DataSetsPerBlock;
                lCurrentWritePosition += sizeof(int);
                *(int*)(lTarget + lCurrentWritePosition) = (int)SamplesPerBlock;
                lCurrentWritePosition += sizeof(int);
                *(int*)(lTarget + lCurrentWritePosition) = (int)VectorHeaderSize;
                lCurrentWritePosition += sizeof(int);
                *(int*)(lTarget + lCurrentWritePosition) = (int)BlockHeaderSize;
                lCurrentWritePosition += sizeof(int);

                // Dates are copied through the managed array rather than the pointer; both address
                // the same pinned memory, so the running offset stays valid for either.
                lStartDate.CopyTo(aTarget, lCurrentWritePosition);
                lCurrentWritePosition += lStartDate.Length;
                lExperimentDate.CopyTo(aTarget, lCurrentWritePosition);
                lCurrentWritePosition += lExperimentDate.Length;
                lAddedDate.CopyTo(aTarget, lCurrentWritePosition);
                lCurrentWritePosition += lAddedDate.Length;
                lModifiedDate.CopyTo(aTarget, lCurrentWritePosition);
                lCurrentWritePosition += lModifiedDate.Length;

                // Duration is appended to metadata so it can be 
                // backwards compatible with earlier versions of Lorlato.
                // However, it's pretty integral to the actual experiment
                // so it's included in version checking.
                if (VersionMajor > 1 || VersionMinor >= 1)
                {
                    *(double*)(lTarget + lCurrentWritePosition) = Duration;
                    // Version gate: 1.0 and 0.0 skip the duration, while 0.1, 1.1 or 2.0 write it
                    // as 8 extra bytes; Size and Deserialize use the same test, so all three must
                    // change together.
                    lCurrentWritePosition += sizeof(double);
                }

                // The string serializer returns how many bytes it wrote and that moves the offset;
                // Size counts the same strings with SerializedSize, so the two measures must agree
                // for the record length and the checksum position to match.
                lCurrentWritePosition += StringSerDesExtensions.Serialize(Name, aTarget, lCurrentWritePosition);
                lCurrentWritePosition += StringSerDesExtensions.Serialize(Description, aTarget, lCurrentWritePosition);

                *(long*)(lTarget + lCurrentWritePosition) = DataRegion.Start;
                lCurrentWritePosition += sizeof(long);
                *(long*)(lTarget + lCurrentWritePosition) = DataRegion.Length;
                // The region's start and length are the last data fields; the checksum follows
                // directly after them.
                lCurrentWritePosition += sizeof(long);

                // Write checksum
                var lChecksum = CRC32.Compute(aTarget.Skip(aOffset).Take(lCurrentWritePosition - aOffset).ToArray());
                *(int*)(lTarget + lCurrentWritePosition) = (int)lChecksum;

                // The checksum written just above spans the bytes from aOffset up to, but not
                // including, itself; Skip/Take/ToArray copies that span into a new array before
                // hashing, and the reader reads the same four bytes back as a uint.
                lCurrentWritePosition += sizeof(int);
            }

            // For a record whose strings serialize to their SerializedSize, this equals the
            // distance the write position moved.
            return (int)lLength;
        }
        /// <summary>
        /// Fixed part of the record, which is everything except the two strings and the optional
        /// 8-byte duration, with the checksum counted; Size adds the variable parts to this.
        /// </summary>
        const int msrBaseSize =
            sizeof(ushort) + sizeof(ushort) + // versions
            sizeof(BlockVectorDataType) + sizeof(SampleType) + // header info
            sizeof(double) + sizeof(double) + // sampling frequency and acquisition gain
            sizeof(int) + sizeof(int) + sizeof(int) + sizeof(int) + sizeof(int) + // channel count, dataset count, data count, header1, header 2
            DateTimeSerialization.SpecifiedKindBinaryLength + DateTimeSerialization.SpecifiedKindBinaryLength + DateTimeSerialization.SpecifiedKindBinaryLength + DateTimeSerialization.SpecifiedKindBinaryLength + // 4 dates
            sizeof(long) + sizeof(long) + // data region offset and length
            sizeof(uint); // checksum

        /// <summary>
        /// Deserializes a metadata object from a byte array
        /// </summary>
        /// <param name="aTarget">The containing array</param>
        /// <param name="aOffset">The byte offset in the containing array</param>
        /// <returns>A metadata object</returns>
        /// <exception cref="ArgumentException">Thrown when unable to read the metadata fields from source array</exception>
        /// <exception cref="Exception">Thrown when internal length comparison fails</exception>
        public static unsafe BlockVectorMetadata Deserialize(byte[] aTarget, int aOffset = 0)
        {
            // Perform some argument checks
            Serdes.VerifyCanActOn(aTarget, aOffset, MinByteSize);

            var lCurrentReadPosition = aOffset;
            fixed (byte* lTarget = aTarget)
            {
                ushort lVersionMajor, lVersionMinor;

                BlockVectorDataType lDataType;
                SampleType lSampleType;

                double lSamplingFrequency, lVoltageScale;

                uint lHeaderSize, lBlockSize, lChannelsPerBlock, lDataSetsPerBlock, lDataSize;
                DateTime lStartDate, lExperimentDate, lAddedDate, lModifiedDate;
                // NaN stands for an unrecorded duration when the version gate below skips it;
                // because double.Equals treats NaN as equal to NaN, two such records still compare
                // equal.
                double lTotalTime = double.NaN;

                string lName, lDescription;

                long lDataRegionStart, lDataRegionLength;

                // Any exception thrown inside this block, including those from EnsureReadable, is
                // rethrown below as ArgumentException with the original as its inner exception.
                try
                {
                    // The fixed fields up to the dates are read without per-field checks; they
                    // rely on the MinByteSize check above covering the start of the record.
                    lVersionMajor = *(ushort*)(lTarget + lCurrentReadPosition);
                    lCurrentReadPosition += sizeof(ushort);
                    lVersionMinor = *(ushort*)(lTarget + lCurrentReadPosition);
                    lCurrentReadPosition += sizeof(ushort);
                    // Both enums are read as raw ushorts and cast, so an undefined numeric value
                    // becomes an enum value without any validation.
                    lDataType = (BlockVectorDataType)(*(ushort*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(ushort);
                    lSampleType = (SampleType)(*(ushort*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(ushort);
                    lSamplingFrequency = *(double*)(lTarget + lCurrentReadPosition);
                    lCurrentReadPosition += sizeof(double);
                    lVoltageScale = (*(double*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(double);
                    lChannelsPerBlock = (*(uint*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(uint);
                    lDataSetsPerBlock = (*(uint*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(uint);
                    lDataSize = (*(uint*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(uint);
                    lHeaderSize = (*(uint*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(uint);
                    lBlockSize = (*(uint*)(lTarget + lCurrentReadPosition));
                    lCurrentReadPosition += sizeof(uint);

                    // Each date advances by the constant binary length, matching the fixed slots
                    // that msrBaseSize reserves for the four dates.
                    lStartDate = aTarget.DeserializeDateTime(lCurrentReadPosition);
                    lCurrentReadPosition += DateTimeSerialization.SpecifiedKindBinaryLength;
                    lExperimentDate = aTarget.DeserializeDateTime(lCurrentReadPosition);
                    lCurrentReadPosition += DateTimeSerialization.SpecifiedKindBinaryLength;
                    lAddedDate = aTarget.DeserializeDateTime(lCurrentReadPosition);
                    lCurrentReadPosition += DateTimeSerialization.SpecifiedKindBinaryLength;
                    lModifiedDate = aTarget.DeserializeDateTime(lCurrentReadPosition);
                    lCurrentReadPosition += DateTimeSerialization.SpecifiedKindBinaryLength;

                    // Because Duration is only serialized conditionally, protect this reading too
                    if (lVersionMajor > 1 || lVersionMinor >= 1)
                    {
                        // Throws when fewer than 8 bytes remain, which the catch turns into
                        // ArgumentException.
                        EnsureReadable(aTarget, lCurrentReadPosition, sizeof(double));
                        lTotalTime = *(double*)(lTarget + lCurrentReadPosition);
                        lCurrentReadPosition += sizeof(double);
                    }

                    // Strings are variable length, so the offset moves by the SerializedSize of
                    // the decoded string, which must equal the number of bytes the reader
                    // consumed.
                    lName = StringSerDesExtensions.Deserialize(aTarget, lCurrentReadPosition);
                    lCurrentReadPosition += lName.SerializedSize();
                    lDescription = StringSerDesExtensions.Deserialize(aTarget, lCurrentReadPosition);
                    lCurrentReadPosition += lDescription.SerializedSize();

                    // Data region start, data region length and the checksum follow
                    EnsureReadable(aTarget, lCurrentReadPosition, sizeof(long) + sizeof(long) + sizeof(uint));
                    // The range check just above covers the two longs and the trailing checksum,
                    // so the checksum read, which sits outside the try, stays inside the array.
                    lDataRegionStart = *(long*)(lTarget + lCurrentReadPosition);
                    lCurrentReadPosition += sizeof(long);
                    lDataRegionLength = *(long*)(lTarget + lCurrentReadPosition);
                    lCurrentReadPosition += sizeof(long);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Metadata could not be read - the file may be corrupted", ex);
                }

                // Record checksum
                var lComputedChecksum = CRC32.Compute(aTarget.Skip(aOffset).Take(lCurrentReadPosition - aOffset).ToArray());
                // The checksum computed just above, over the bytes from aOffset up to this slot,
                // is the same span Serialize hashed; if it differs from the stored uint,
                // BadChecksumException reports both values.
                var lRecordedChecksum = *(uint*)(lTarget + lCurrentReadPosition);

                lCurrentReadPosition += sizeof(uint);

                if (lComputedChecksum != lRecordedChecksum)
                {
                    throw new BadChecksumException<uint>(MethodBase.GetCurrentMethod().Name, lComputedChecksum, lRecordedChecksum);
                }

                // Arguments follow the constructor's parameter order, not the read order: the two
                // header sizes come before the three counts, and the stored region is wrapped in a
                // ThinDataRegion.
                var lRet = new BlockVectorMetadata(
                    lVersionMajor, lVersionMinor,
                    lDataType,
                    lSampleType,
                    lName, lDescription,
                    lSamplingFrequency, lVoltageScale,
                    lHeaderSize, lBlockSize,
                    lChannelsPerBlock, lDataSetsPerBlock, lDataSize,
                    lStartDate,
                    lExperimentDate,
                    lAddedDate,
                    lModifiedDate,
                    lTotalTime,
                    new ThinDataRegion(lDataRegionStart, lDataRegionLength));

                // The rebuilt object's Size must equal the bytes consumed, checksum included. For
                // example, a version 1.0 record has no duration, so Size leaves out those 8 bytes
                // and the read skipped them too.
                if (lRet.Size != lCurrentReadPosition - aOffset)
                    throw new Exception($"{MethodBase.GetCurrentMethod().Name}: Incorrect length.");
                return lRet;
            }
        }

        /// <summary>
        /// Rejects a read of aCount bytes at aPosition unless aPosition + aCount fits in the array;
        /// subtracting instead of adding keeps a large position from overflowing. Example: with
        /// length 100 and position 92, a count of 8 passes and a count of 20 throws, because 92
        /// &gt; 80.
        /// </summary>
        private static void EnsureReadable(byte[] aSource, int aPosition, int aCount)
        {
            if (aPosition < 0 || aCount < 0 || aPosition > aSource.Length - aCount)
                throw new ArgumentOutOfRangeException(nameof(aPosition), "Not enough bytes remaining to read the metadata field.");
        }

        #endregion V1 serialization

        #region properties

        public ushort VersionMajor { get; }

        public ushort VersionMinor { get; }

        public BlockVectorDataType DataType { get; }

        public SampleType SampleType { get; }

        public string Name { get; }

        public string Description { get; }

        public double SamplingFrequency { get; }

        public double VoltageScale { get; }

        public uint VectorHeaderSize { get; }

        public uint BlockHeaderSize { get; }

        public uint ChannelsPerBlock { get; }

        public uint DataSetsPerBlock { get; }

        public uint SamplesPerBlock { get; }
        
        public DateTime BlockVectorStartTime { get; }

        public DateTime ExperimentStartTime { get; }

        public DateTime AddedDate { get; }

        public DateTime ModifiedDate { get; }

        /// <summary>
        /// NaN when read from a record whose version fails the duration gate.
        /// </summary>
        public double Duration { get; }

        #endregion properties

        #region logical interfaces

        /// <summary>
        /// Start and Length are written as the last two longs before the checksum; after
        /// Deserialize this is a ThinDataRegion.
        /// </summary>
        public IDataRegion DataRegion { get; }

        /// <summary>
        /// Stores each argument as given, without validation.
        /// </summary>
        public BlockVectorMetadata(ushort aVersionMajor,
            ushort aVersionMinor,
            BlockVectorDataType aDataType,
            SampleType aSampleType,
            string aName,
            string aDescription,
            double aSamplingFrequency,
            double aVoltageScale,
            uint aVectorHeaderSize,
            uint aBlockHeaderSize,
            uint aChannelsPerBlock,
            uint aDataSetsPerBlock,
            uint aSamplesPerBlock,
            DateTime aBlockVectorStartTime,
            DateTime aExperimentStartTime,
            DateTime aAddedDate,
            DateTime aModifiedDate,
            double aDuration,
            IDataRegion aDataRegion)
        {
            VersionMajor = aVersionMajor;
            VersionMinor = aVersionMinor;
            DataType = aDataType;
            SampleType = aSampleType;
            Name = aName;
            Description = aDescription;
            SamplingFrequency = aSamplingFrequency;
            VoltageScale = aVoltageScale;
            VectorHeaderSize = aVectorHeaderSize;
            BlockHeaderSize = aBlockHeaderSize;
            ChannelsPerBlock = aChannelsPerBlock;
            DataSetsPerBlock = aDataSetsPerBlock;
            SamplesPerBlock = aSamplesPerBlock;
            BlockVectorStartTime = aBlockVectorStartTime;
            ExperimentStartTime = aExperimentStartTime;
            AddedDate = aAddedDate;
            ModifiedDate = aModifiedDate;
            DataRegion = aDataRegion;
            Duration = aDuration;
        }

        /// <summary>
        /// Returns an identical metadata format with updateable timestamps
        /// and an input data region.  Values not updateable in IBlockVectorMetadata
        /// always set to value of this metadata.
        /// </summary>
        /// <param name="aNewAddedDate">
        /// During serialize operations where an existing TDMS file,
        /// AddedDate will not be overwritten in the new file.
        /// </param>
        /// <param name="aNewModifiedDate">
        /// At each write operation, the current time should be used to overwrite this field.
        /// </param>
        /// <param name="aDataRegion"></param>
        /// <param name="aDuration"></param>
        /// <returns></returns>
        public BlockVectorMetadata Clone(DateTime? aNewAddedDate = null,
            DateTime? aNewModifiedDate = null,
            IDataRegion aDataRegion = null,
            double? aDuration = null)
        {
            // Identity, layout and naming fields come from this instance; each null argument keeps
            // the current value, so only the dates, duration and region can differ in the copy.
            return new BlockVectorMetadata(
                VersionMajor,
                VersionMinor,
                DataType,
                SampleType,
                Name,
                Description,
                SamplingFrequency,
                VoltageScale,
                VectorHeaderSize,
                BlockHeaderSize,
                ChannelsPerBlock,
                DataSetsPerBlock,
                SamplesPerBlock,
                BlockVectorStartTime,
                ExperimentStartTime,
                aNewAddedDate ?? AddedDate,
                aNewModifiedDate ?? ModifiedDate,
                aDuration ?? Duration,
                aDataRegion ?? DataRegion);
        }

        #endregion logical interfaces

        #region serialization helpers

        /// <summary>
        /// Total number of bytes required to serialize this metadata object to the byte representation
        /// </summary>
        public long Size
        {
            get
            {
                // Example: version 1.1 adds 8 for the duration and version 1.0 adds nothing; the
                // strings add their SerializedSize, so the result grows with Name and Description.
                return msrBaseSize +
                       Name.SerializedSize() +
                       Description.SerializedSize() +
                       (VersionMajor > 1 || VersionMinor >= 1 ? 8 : 0);
            }
        }

        /// <summary>
        /// Field-by-field value comparison against any IBlockVectorMetadata implementation; doubles
        /// use Equals so NaN matches NaN, and the region comparison is handed to this instance's
        /// DataRegion.
        /// </summary>
        public bool Equals(IBlockVectorMetadata aOther)
        {
            if (aOther == null)
                return false;

            if (ReferenceEquals(this, aOther))
                return true;

            return
                (VersionMajor == aOther.VersionMajor) &&
                (VersionMinor == aOther.VersionMinor) &&
                (DataType == aOther.DataType) &&
                (SampleType == aOther.SampleType) &&
                string.Equals(Name, aOther.Name) &&
                string.Equals(Description, aOther.Description) &&
                SamplingFrequency.Equals(aOther.SamplingFrequency) &&
                VoltageScale.Equals(aOther.VoltageScale) &&
                (VectorHeaderSize == aOther.VectorHeaderSize) &&
                (BlockHeaderSize == aOther.BlockHeaderSize) &&
                (ChannelsPerBlock == aOther.ChannelsPerBlock) &&
                (SamplesPerBlock == aOther.SamplesPerBlock) &&
                (BlockVectorStartTime == aOther.BlockVectorStartTime) &&
                (ExperimentStartTime == aOther.ExperimentStartTime) &&
                (AddedDate == aOther.AddedDate) &&
                (ModifiedDate == aOther.ModifiedDate) &&
                Duration.Equals(aOther.Duration) &&
                DataRegion.Equals(aOther.DataRegion);
        }

        /// <summary>
        /// Null and non-metadata objects compare unequal; anything implementing
        /// IBlockVectorMetadata goes through the typed overload.
        /// </summary>
        public override bool Equals(object aObject)
        {
            if (ReferenceEquals(aObject, null))
                return false;

            if (ReferenceEquals(this, aObject))
                return true;

            var lMetadata = aObject as IBlockVectorMetadata;
            if (lMetadata.IsNull())
                return false;

            return Equals(lMetadata);
        }

        /// <summary>
        /// Combines the fields with the usual multiply-by-397-and-xor step; unchecked lets the
        /// products wrap instead of throwing under checked arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var lHashCode = VersionMajor.GetHashCode();
                lHashCode = (lHashCode * 397) ^ VersionMinor.GetHashCode();
                lHashCode = (lHashCode * 397) ^ (ushort)DataType;
                lHashCode = (lHashCode * 397) ^ (ushort)SampleType;
                lHashCode = (lHashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                lHashCode = (lHashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                lHashCode = (lHashCode * 397) ^ SamplingFrequency.GetHashCode();
                lHashCode = (lHashCode * 397) ^ VoltageScale.GetHashCode();
                lHashCode = (lHashCode * 397) ^ (int)VectorHeaderSize;
                lHashCode = (lHashCode * 397) ^ (int)BlockHeaderSize;
                lHashCode = (lHashCode * 397) ^ (int)ChannelsPerBlock;
                lHashCode = (lHashCode * 397) ^ (int)SamplesPerBlock;
                lHashCode = (lHashCode * 397) ^ BlockVectorStartTime.GetHashCode();
                lHashCode = (lHashCode * 397) ^ ExperimentStartTime.GetHashCode();
                lHashCode = (lHashCode * 397) ^ AddedDate.GetHashCode();
                lHashCode = (lHashCode * 397) ^ ModifiedDate.GetHashCode();
                lHashCode = (lHashCode * 397) ^ Duration.GetHashCode();
                // The region is hashed by Start and Length rather than its own GetHashCode, so
                // regions of different types with equal bounds hash alike, in line with
                // ThinDataRegion equality.
                lHashCode = (lHashCode * 397) ^ DataRegion.Start.GetHashCode();
                lHashCode = (lHashCode * 397) ^ DataRegion.Length.GetHashCode();
                return lHashCode;
            }
        }

        /// <summary>
        /// object.Equals returns true for the same reference and false when either side is null,
        /// then calls the left operand's Equals(object).
        /// </summary>
        public static bool operator ==(BlockVectorMetadata aLeft, IBlockVectorMetadata aRight) => Equals(aLeft, aRight);

        public static bool operator !=(BlockVectorMetadata aLeft, IBlockVectorMetadata aRight) => !Equals(aLeft, aRight);

        public static bool operator ==(BlockVectorMetadata aLeft, BlockVectorMetadata aRight) => Equals(aLeft, aRight);

        public static bool operator !=(BlockVectorMetadata aLeft, BlockVectorMetadata aRight) => !Equals(aLeft, aRight);

        #endregion serialization helpers

        /// <summary>
        /// Minimal IDataRegion built by Deserialize to carry the stored start and length; it equals
        /// any IDataRegion with the same two values.
        /// </summary>
        private class ThinDataRegion : IDataRegion, IEquatable<IDataRegion>
        {
            public ThinDataRegion(long aStart, long aLength)
            {
                Length = aLength;
                Start = aStart;
            }

            public long Start { get; }

            public long Length { get; }

            public bool Equals(IDataRegion aOther)
            {
                return !aOther.IsNull() &&
                    (Length == aOther.Length) &&
                    (Start == aOther.Start);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(obj, null))
                    return false;

                if (ReferenceEquals(this, obj))
                    return true;

                var lOther = obj as IDataRegion;
                if (lOther.IsNull())
                    return false;

                return Equals(lOther);
            }

            /// <summary>
            /// Uses the same two values that Equals compares, so equal regions hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    return (Length.GetHashCode() * 397) ^ Start.GetHashCode();
                }
            }
        }
    }
}
