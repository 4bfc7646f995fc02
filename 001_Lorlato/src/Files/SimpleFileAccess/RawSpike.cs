/*
 * An immutable record of one detected spike's position, detection statistics and waveform samples.
 * Equality compares every property, with the waveform compared element by element. Hashing mixes
 * the same values, so equal spikes can act as keys in hash-based collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.NaCl.Channels;

namespace Lorlato.Files.SimpleFileAccess
{
    public class RawSpike
    {
        public UInt64 StartingSample { get; }
        public ChannelId Channel { get; }
        public UInt32 TriggerSampleOffset { get; }
        public Double StandardDeviation { get; }
        public Double Threshold { get; }
        public Double[] Data { get; }

        internal RawSpike(UInt64 aStartingSample, UInt16 aChannel, UInt32 aTriggerOffset, Double aStdDev, Double aThreshold, IEnumerable<Double> aData)
        {
            StartingSample = aStartingSample;
            Channel = new ChannelId(aChannel);
            TriggerSampleOffset = aTriggerOffset;
            StandardDeviation = aStdDev;
            Threshold = aThreshold;
            // ToArray copies the samples, so later changes to the source sequence don't reach
            // Data. A null aData throws here.
            Data = aData.ToArray();
        }

        /// <summary>
        /// Compares the data by element, and GetHashCode hashes the elements too, so two
        /// equal spikes hash alike.
        /// </summary>
        public override Boolean Equals(Object aOther)
        {
            var _casted = aOther as RawSpike;
            if (_casted.IsNull())
                return false;

            // StandardDeviation and Threshold use ==, so a NaN in either makes a spike unequal
            // even to a copy of itself.
            return StartingSample == _casted.StartingSample
                   && Channel == _casted.Channel
                   && TriggerSampleOffset == _casted.TriggerSampleOffset
                   && StandardDeviation == _casted.StandardDeviation
                   && Threshold == _casted.Threshold
                   && CompareData(_casted.Data);
        }

        public override Int32 GetHashCode()
        {
            unchecked
            {
                var _result = StartingSample.GetHashCode();
                _result = (_result * 397) ^ Channel.GetHashCode();
                // Inside unchecked, an offset above Int32.MaxValue wraps to a negative value
                // instead of throwing.
                _result = (_result * 397) ^ (Int32)TriggerSampleOffset;
                _result = (_result * 397) ^ StandardDeviation.GetHashCode();
                _result = (_result * 397) ^ Threshold.GetHashCode();
                // Folds the samples in order with the same multiply-by-397-and-XOR step, so the
                // same values in another order usually hash differently.
                _result = (_result * 397) ^ (Data.IsNotNull() ? Data.Aggregate(0, (aHash, aValue) => (aHash * 397) ^ aValue.GetHashCode()) : 0);
                return _result;
            }
        }

        /// <summary>
        /// Two null arrays count as equal and one null as unequal. Otherwise SequenceEqual requires
        /// equal length and equal elements position by position.
        /// </summary>
        private Boolean CompareData(Double[] aOther)
        {
            var _bothNull = Data.IsNull() && aOther.IsNull();
            if (!_bothNull && (Data.IsNull() || aOther.IsNull()))
                return false;

            return _bothNull || Data.SequenceEqual(aOther);
        }
    }
}
