/*
 * A tag entry for a leap induction: when it started, how long it lasted, which channels were
 * leapt, and a format version number. After the base TagEntry fields, the body holds a ushort
 * version, two reserved zero bytes, a 14-byte date, an 8-byte time span and the channel array,
 * padded to a multiple of 4. SizeOfMembers, Serialize and Deserialize all assume this layout. The
 * local size is computed once in the constructor and reused by Size and Serialize. Deserialized
 * entries and location or revision clones keep the stored version, while the public constructor
 * and CloneToNewGuid use the current one.
 */
using System;
using System.IO;

namespace Lorlato.Files.Tagging
{
    /// <summary>
    /// Leap Induction Tag is used to store the details regarding a leap induction.
    /// (A "Leap Induction" is the event of inducing a channel to change its impedance by applying a short duration signal across them)
    /// 
    /// Currently this Tag contain the event start time, event duration, and the channels/electrodes that are leaping (changing imepdance).
    /// </summary>
    public sealed class LeapInductionTagEntry : TagEntry
    {
        #region Static Members
        /// <summary>
        /// Version given to entries built through the public constructor.
        /// </summary>
        private const ushort mcCurrentVersionNumber = 0;
        /// <summary>
        /// Deserialize checks that at least this many bytes are present before reading.
        /// </summary>
        private const int mcStaticMinimumSize = 34;
        #endregion
        
        #region Private Members
        /// <summary>
        /// Cached from SizeOfMembers at construction and used by both Size and Serialize.
        /// </summary>
        private readonly int mrLocalSize;
        /// <summary>
        /// The stored format version, written first and compared in Equals.
        /// </summary>
        private readonly ushort mrVersionNumber;
        #endregion

        #region Public Members

        public readonly DateTime LeapInductionStartTime;
        /// <summary>
        /// This field is not readonly, but SizeOfMembers counts the span as a fixed 8 bytes, so
        /// changing it does not change Size.
        /// </summary>
        public TimeSpan LeapInductionDuration;

        /// <summary>
        /// Channels that were leapt
        /// </summary>
        public readonly BasicChannelArray LeapedChannels;

        #endregion

        #region Constructor
        /// <summary>
        /// Stamps the creation date with DateTime.Now and uses the current version.
        /// </summary>
        public LeapInductionTagEntry(BasicChannelArray aLeapedChannels, DateTime aLeapInductionStartTime, TimeSpan aLeapInductionDuration, Guid aTagGuid, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = -1L)
            : this(aLeapedChannels, aLeapInductionStartTime, aLeapInductionDuration, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart)
        {
        }

        /// <summary>
        /// Constructor for Tag Entries with Creation Date
        /// </summary>
        private LeapInductionTagEntry(BasicChannelArray aLeapedChannels, DateTime aLeapInductionStartTime, TimeSpan aLeapInductionDuration, DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = -1L, ushort aVersionNumber = mcCurrentVersionNumber)
            : base(TagType.LeapInductionEvent, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aLeapedChannels))
        {
            mrLocalSize = SizeOfMembers(aLeapedChannels);
            LeapedChannels = aLeapedChannels;
            // The start time is kept after DateTimeSerialization.RoundDate, and the rounded value
            // is what Equals compares and Serialize writes.
            LeapInductionStartTime = DateTimeSerialization.RoundDate(aLeapInductionStartTime);
            LeapInductionDuration = aLeapInductionDuration;
            mrVersionNumber = aVersionNumber;
        }
        #endregion

        public override bool Equals(object aOther)
        {
            var other = aOther as LeapInductionTagEntry;
            // Size includes the channel array, so arrays of different sizes are rejected before
            // any field is compared.
            if (other.IsNull() || other.Size != this.Size)
                return false;

            // The channels are compared only after the cheaper base and scalar checks pass.
            if (base.Equals(aOther)
                && other.mrVersionNumber == mrVersionNumber
                && other.LeapInductionStartTime.Equals(LeapInductionStartTime)
                && other.LeapInductionDuration.Equals(LeapInductionDuration)
                )
                return other.LeapedChannels.Equals(LeapedChannels);
            
            return false;
        }

        public override string ToString()
            => base.ToString() +
                $", Leap Induction Start Time {LeapInductionStartTime:s}, " +
                $"Leap Duration {LeapInductionDuration:hh\\:mm\\:ss}, " +
                $"\nLeapt Channels:\n{LeapedChannels}";

        #region Factory

        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            // Keeps every value, including the version, and changes only the file and start
            // position.
            return new LeapInductionTagEntry(LeapedChannels, LeapInductionStartTime, LeapInductionDuration, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart, mrVersionNumber);
        }

        /// <summary>
        /// Only the channels, the times and the creation date carry over; the revision resets to 0,
        /// the file to null, the start to -1 and the version to the current one.
        /// </summary>
        public LeapInductionTagEntry CloneToNewGuid(Guid aNewGuid) =>
            new LeapInductionTagEntry(LeapedChannels, LeapInductionStartTime, LeapInductionDuration, CreationDate, aNewGuid);
        #endregion

        #region Serialization
        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            // This level starts right after the base fields.
            var serOffset = base.Size + aOffset;
            Serdes.VerifyCanActOn(aTarget, serOffset, mrLocalSize);

            fixed (byte* bufferPointer = aTarget)
            {
                #region Xsum

                // Version Number
                *((ushort*)(bufferPointer + serOffset)) = mrVersionNumber;
                // The two reserved bytes are written as zero, and Deserialize skips them.
                serOffset += sizeof(ushort);

                // extra spot for 2 bytes of reserved space:
                *((short*)(bufferPointer + serOffset)) = 0;
                serOffset += sizeof(short);

                // DateTime Serialization
                var dateTimeSer = DateTimeSerialization.SerializeDateTime(LeapInductionStartTime);
                // The serialized date is copied in; SizeOfMembers and Deserialize both expect it
                // to take 14 bytes.
                Array.Copy(dateTimeSer,0,aTarget, serOffset, dateTimeSer.Length);
                serOffset += dateTimeSer.Length;

                // TimeSpan Serialization
                var lTimeSpanSer = TimeSpanSerialization.SerializeTimeSpan(LeapInductionDuration);
                // The time span comes next, and Deserialize reads it as 8 bytes.
                Array.Copy(lTimeSpanSer, 0, aTarget, serOffset, lTimeSpanSer.Length);
                serOffset += lTimeSpanSer.Length;

                // Leaped Channels Serialization
                serOffset += LeapedChannels.Serialize(aTarget, serOffset);
                #endregion

                // Pads from the end of the channel data to aOffset + Size, so the block stays a
                // multiple of 4 bytes.
                TagEntry.AddPadding(serOffset, aOffset + Size, bufferPointer);
            }
        }
        #endregion

        public override int Size => base.Size + mrLocalSize;

        /// <summary>
        /// Clones this object in the same location, but overrides the TagGUID
        /// </summary>
        /// <param name="aRevision"></param>
        /// <returns></returns>
        public override TagEntry CloneToRevision(int aRevision) 
            => new LeapInductionTagEntry(LeapedChannels, LeapInductionStartTime, LeapInductionDuration, CreationDate, TagGuid, aRevision, SourceFile, aVersionNumber: mrVersionNumber);

        #region Deserialization

        /// <summary>
        /// aOffset points at the version number, right after the base fields.
        /// </summary>
        internal static unsafe LeapInductionTagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid,
            int aRevisionNumber, byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo aSource = null, long aStart = -1L)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, mcStaticMinimumSize);

            fixed (byte* bufferPointer = aTarget)
            {
                int startOffset = aOffset;
                // The stored version is passed on to the new entry, so Equals can tell versions
                // apart.
                var versionNo = *((ushort*)(bufferPointer + startOffset));
                startOffset += sizeof(ushort);

                // Skip Extra/Padding
                startOffset += sizeof(ushort);
                DateTime lLeapInductionStartTime;
                // A date that DeserializeDateTime rejects with ArgumentOutOfRangeException becomes
                // DateTime.MinValue, and the rest of the entry still loads.
                try
                {
                    lLeapInductionStartTime = DateTimeSerialization.DeserializeDateTime(aTarget, startOffset);
                }
                catch (ArgumentOutOfRangeException)
                {
                    lLeapInductionStartTime = DateTime.MinValue;
                }
                // The offset advances by the fixed 14 bytes whether or not the date could be read.
                startOffset += 14; // Serialized DateTime

                // The span bytes are copied into their own 8-byte buffer and decoded from position
                // 0.
                var lLeapInductionDurationBuffer = new byte[8];
                Array.Copy(aTarget, startOffset, lLeapInductionDurationBuffer, 0, lLeapInductionDurationBuffer.Length);
                var lLeapInductionDuration = TimeSpanSerialization.DeserializeTimeSpan(lLeapInductionDurationBuffer, 0);
                startOffset += lLeapInductionDurationBuffer.Length;

                // The channel array is read from the bytes that follow.
                var lLeapedChannels = BasicChannelArray.Deserialize(aTarget, startOffset);

                // The private constructor keeps the stored creation date.
                return new LeapInductionTagEntry(lLeapedChannels, lLeapInductionStartTime, lLeapInductionDuration, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, versionNo);
            }
        }
        #endregion
        
        private static int SizeOfMembers(BasicChannelArray aLeapedMappings)
        {
            unsafe
            {
                // For example, a channel array Size of 10 gives 2 + 2 + 14 + 8 + 10 = 36, already
                // a multiple of 4; a Size of 11 gives 37, which rounds up to 40.
                var lSumEntriesSize =
                    sizeof(ushort) + // Version No
                    sizeof(ushort) + // Extra/Reserved Ushort
                    14 + // Serialized DateTime
                    8 + // Serialized TimeSpan
                    aLeapedMappings.Size;
                return (lSumEntriesSize + 3) & ~0x03;
            }
        }
    }

}
