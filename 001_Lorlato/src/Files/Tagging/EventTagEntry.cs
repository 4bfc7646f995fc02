using System;
using System.IO;


namespace Lorlato.Files.Tagging
{
    /// <summary>
    /// Base for tags that mark an event in sample time: the sampling frequency, the start sample
    /// and the duration in samples.
    /// </summary>
    public abstract class EventTagEntry : TagEntry
    {
        /// <summary>
        /// Sampling Frequency
        /// This has cost us way too much rewriting/consistency
        /// issues/conversions. Note that from this point forward, 
        /// all of our systems will be written using the sampling 
        /// frequency as a doubleing point value. If ever at any 
        /// point we want to add something for compatibility with 
        /// older systems that used uint16, do it with a wrapper 
        /// NOT a change to this code. 
        /// </summary>
        public readonly double SamplingFrequency;
        /// <summary>
        /// Event start counted in samples at SamplingFrequency; divide by the frequency to get
        /// seconds.
        /// </summary>
        public readonly long EventTimeSample;
        public readonly long EventDurationSamples;

        /// <summary>
        /// Twenty-four bytes, already a multiple of four, so this level adds no padding of its own.
        /// </summary>
        private const int mcLocalSize =
            sizeof(double) + // SamplingFrequency
            sizeof(long) + // EventTimeSample
            sizeof(long); // EventDurationSamples

        public abstract EventTagEntry OffsetStartingSample(long aSampleOffset);

        /// <summary>
        /// We have to override this method because the true serialized size
        /// of this tag entry is determined by all of its ancestors
        /// </summary>
        // NOT THREAD SAFE. But at this point, since we're not allowing updates from
        // multiple threads, locking seems excessive
        public override int Size => TotalLocalSize;

        /// <summary>
        /// base.Size already includes every child's size passed up through the constructor, so
        /// adding the local size gives the full serialized length.
        /// </summary>
        private int TotalLocalSize => base.Size + mcLocalSize;

        /// <summary>
        /// We don't expose a non-guid constructor because this class should
        /// occur in groups, where a subclass also gets committed to a file - a TagBlock,
        /// which doesn't have its own guid.
        /// 
        /// Also, all child nodes have a start time, are created dates, guids, and
        /// known revision numbers.
        /// </summary>
        protected internal EventTagEntry(double aSamplingFrequency, long aEventTimeSample, long aDuration,TagType aType, DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber, int aChildTagSize, FileInfo aFileInfo, long aStart)
            : base(aType, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, aChildTagSize + mcLocalSize)
        {
            SamplingFrequency = aSamplingFrequency;
            EventTimeSample = aEventTimeSample;
            EventDurationSamples = aDuration;
        }

        public override bool Equals(object aObj)
        {
            var other = aObj as EventTagEntry;
            if (other.IsNull())
                return false;

            // The frequency uses double.Equals, so two NaN values compare equal.
            return base.Equals(aObj) && other.EventTimeSample == EventTimeSample && other.SamplingFrequency.Equals(SamplingFrequency) && other.EventDurationSamples == EventDurationSamples;
        }

        public override string ToString()
            => $"{base.ToString()}" +
                $", SamplingFrequency: {SamplingFrequency}" +
                $", EventTimeSample: {EventTimeSample}" +
                $", EventDurationSamples: {EventDurationSamples}";

        #region Serialization

        /// <summary>
        /// Field order here (frequency, start sample, duration) is the on-disk layout and must
        /// match the reader, which hands these values to the subclass Deserialize.
        /// </summary>
        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            var finalOffset = aOffset + base.Size;
            Serdes.VerifyCanActOn(aTarget, finalOffset, mcLocalSize);

            fixed (byte* bufferPointer = aTarget)
            {
                #region Xsum
                *(double*)(bufferPointer + finalOffset)
                    = SamplingFrequency;
                finalOffset += sizeof(double);
                *(long*)(bufferPointer + finalOffset)
                    = EventTimeSample;
                finalOffset += sizeof(long);
                *(long*)(bufferPointer + finalOffset)
                    = EventDurationSamples;
                finalOffset += sizeof(long);

                #endregion
                // Pads to the end of this level's part only; the subclass fields start at
                // TotalLocalSize.
                TagEntry.AddPadding(finalOffset, aOffset + TotalLocalSize, bufferPointer);
            }
        }

        /// <summary>
        /// Reads the event block (frequency, start sample, duration) and hands the rest on to the
        /// deserializer of the event kind. An unknown kind gives null.
        /// </summary>
        internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber, byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo aSource = null, long aStart = -1)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, mcLocalSize);
            double lFrequency;
            long lEventTimeSample, lDuration;
            fixed (byte* bufferPointer = aTarget)
            {
                lFrequency       = *(double*)(bufferPointer + aOffset);
                lEventTimeSample = *(long*)(bufferPointer + aOffset + sizeof(double));
                lDuration        = *(long*)(bufferPointer + aOffset + sizeof(double) + sizeof(long));
            }
            var lOffset = aOffset + mcLocalSize;
            switch (aType)
            {
                case TagType.UserAnnotation:
                case TagType.SystemAnnotation:
                    return LocationEventTagEntry.Deserialize(aType, aCreationDate, aGuid, aRevisionNumber, lFrequency, lEventTimeSample, lDuration, aTarget, lOffset, aSource, aStart);
                case TagType.DoseEvent:
                    return LocationListEventTagEntry.Deserialize(aType, aCreationDate, aGuid, aRevisionNumber, lFrequency, lEventTimeSample, lDuration, aTarget, lOffset, aSource, aStart);
                case TagType.DataLossEvent:
                    return DataLossEventTagEntry.Deserialize(aCreationDate, aGuid, aRevisionNumber, lFrequency, lEventTimeSample, lDuration, aTarget, lOffset, aSource, aStart);
                case TagType.StimulationEvent:
                    return StimulationEventTagEntry.Deserialize(aCreationDate, aGuid, aRevisionNumber, lFrequency, lEventTimeSample, lDuration, aTarget, lOffset, aSource, aStart);
                default:
                    return null;
            }
        }

        #endregion
    }
}
