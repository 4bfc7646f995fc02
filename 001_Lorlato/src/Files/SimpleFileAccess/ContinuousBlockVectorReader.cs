/*
 * Reads one continuous block vector of a file by turning times in seconds into sample indices and
 * channel ids or electrode positions into column indices. It then passes the sample range to the
 * subclass's LoadAll or LoadSelection. Both lookups and the duration are built once in the
 * constructor from the block vector's metadata and the file's channel mappings. A stop sample of
 * zero means "to the end of the data", so the overloads without an end time read through to the
 * end. Derived classes can release their own resources by overriding Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorlato.NaCl.Channels;
using Lorlato.Files.BlockVectors;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.SimpleFileAccess
{
    internal abstract class ContinuousBlockVectorReader : IContinuousBlockVectorReader
    {
        #region Constructor

        protected ContinuousBlockVectorReader(LorlatoFile aSource, IContinuousBlockVector aSection)
        {
            mrFile = aSource;
            mrBlockVector = aSection;
            SamplingFrequency = aSection.Metadata.SamplingFrequency;
            // Maps each channel id to its position in the block vector's ChannelIds order; a
            // duplicate id makes ToDictionary throw.
            mrChannelIndexLookup = mrBlockVector.ContinuousBlockVectorMetadata.ChannelIds
                .Select((aId, aIndex) => (aIndex, aId))
                .ToDictionary(a => a.aId, a => a.aIndex);
            // Pairs index i with the file's i-th channel mapping, so ChannelMappings must have at
            // least as many entries as ChannelIds, in the same order; duplicate electrode
            // positions make ToDictionary throw.
            mrElectrodeIndexLookup = mrBlockVector.ContinuousBlockVectorMetadata.ChannelIds
                .Select((aId, aIndex) => (aIndex, aSource.ChannelMappings[aIndex].ElectrodePosition))
                .ToDictionary(a => a.ElectrodePosition, a => a.aIndex);
            // Duration in seconds is data-region bytes divided by channels times bytes per sample
            // times samples per second; 4,000,000 bytes with 2 channels, 4-byte samples and 1000
            // Hz gives 500 s.
            FileDuration = aSection.Metadata.DataRegion.Length /
                           ((long) ChannelCount * aSection.Metadata.SampleType.GetSizeOf() * SamplingFrequency);
        }

        #endregion

        protected abstract double[,]? LoadAll(long aStartSample, long aStopSample);

        protected abstract double[,]? LoadSelection(long aStartSample, long aStopSample, IList<int> aSelection);

        /// <inheritdoc />
        public double SamplingFrequency { get; }

        /// <inheritdoc />
        public double FileDuration { get; }

        #region Load Data

        /// <inheritdoc />
        public double[,] LoadData(double aStartTime, double aEndTime, IEnumerable<ChannelId> aSelection)
        {
            // The cast truncates toward zero: 1.2345 s at 1000 Hz becomes sample 1234.
            var fStartSample = (long) (aStartTime * SamplingFrequency);
            // An end time shorter than one sample period also truncates to 0 and therefore reads
            // to the end of the data.
            var fStopSample = (long) (aEndTime * SamplingFrequency);
            var fIndices = GetIndices(aSelection);
            // An empty selection returns null instead of an empty array.
            return fIndices.Any() ? LoadSelectionWrapper(fStartSample, fStopSample, fIndices) : null;
        }

        /// <inheritdoc />
        public double[,]? LoadData(double aStartTime, IEnumerable<ChannelId> aSelection)
        {
            // An end time of 0 becomes stop sample 0, which LoadSelectionWrapper replaces with the
            // end of the data.
            return LoadData(aStartTime, 0, aSelection);
        }

        /// <inheritdoc />
        public double[,]? LoadData(IEnumerable<ChannelId> aSelection)
        {
            return LoadData(0, 0, aSelection);
        }

        /// <inheritdoc />
        public double[,]? LoadData(double aStartTime, double aEndTime, IEnumerable<ElectrodePosition> aSelection)
        {
            var fStartSample = (long) (aStartTime * SamplingFrequency);
            var fStopSample = (long) (aEndTime * SamplingFrequency);
            var fIndices = GetIndices(aSelection);
            return fIndices.Any() ? LoadSelectionWrapper(fStartSample, fStopSample, fIndices) : null;
        }

        /// <inheritdoc />
        public double[,]? LoadData(double aStartTime, IEnumerable<ElectrodePosition> aSelection)
        {
            return LoadData(aStartTime, 0, aSelection);
        }

        /// <inheritdoc />
        public double[,]? LoadData(IEnumerable<ElectrodePosition> aSelection)
        {
            return LoadData(0, 0, aSelection);
        }

        /// <inheritdoc />
        public double[,]? LoadData(double aStartTime = 0, double aEndTime = 0)
        {
            var fStartSample = (long) (aStartTime * SamplingFrequency);
            var fStopSample = (long) (aEndTime * SamplingFrequency);
            return LoadAllWrapper(fStartSample, fStopSample);
        }

        #endregion

        #region Private Methods

        private List<int>? GetIndices(IEnumerable<ChannelId> aSelection)
        {
            // Keeps the caller's order and any duplicates; an id missing from the lookup throws
            // KeyNotFoundException.
            return aSelection.Select(aId => mrChannelIndexLookup[aId]).ToList();
        }

        private List<int>? GetIndices(IEnumerable<ElectrodePosition> aSelection)
        {
            // The HashSet removes indices repeated by overlapping collections, so the returned
            // list is not guaranteed to follow the selection order.
            var fIndices = new HashSet<int>();
            foreach (var fElectrode in aSelection)
            {
                // A collection position expands to every mapped electrode position that Compare
                // matches against it, and each match must exist in the electrode lookup.
                if (fElectrode.IsCollection)
                {
                    foreach (var fElectrodePosition in mrFile.ChannelMappings
                        .Where(a => a.ElectrodePosition.Compare(fElectrode)).Select(a => a.ElectrodePosition))
                    {
                        fIndices.Add(mrElectrodeIndexLookup[fElectrodePosition]);
                    }
                }
                else
                {
                    fIndices.Add(mrElectrodeIndexLookup[fElectrode]);
                }
            }

            return fIndices.ToList();
        }

        private double[,]? LoadAllWrapper(long aStartSample, long aStopSample)
        {
            if (aStopSample == 0)
            {
                // The default stop is the sample count covered by FileDuration; 500 s at 1000 Hz
                // gives 500000.
                aStopSample = (long) (FileDuration * SamplingFrequency);
            }

            return LoadAll(aStartSample, aStopSample);
        }

        private double[,]? LoadSelectionWrapper(long aStartSample, long aStopSample, IList<int> aSelection)
        {
            if (aStopSample == 0)
            {
                aStopSample = (long) (FileDuration * SamplingFrequency);
            }

            return LoadSelection(aStartSample, aStopSample, aSelection);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool aFromUserCode)
        {
        }

        #endregion

        protected readonly LorlatoFile mrFile;
        protected readonly IContinuousBlockVector mrBlockVector;

        private readonly Dictionary<ChannelId, int> mrChannelIndexLookup;

        private readonly Dictionary<ElectrodePosition, int> mrElectrodeIndexLookup;

        /// <summary>
        /// The number of channels per block, used as the channel factor in the FileDuration
        /// calculation.
        /// </summary>
        protected uint ChannelCount => mrBlockVector.Metadata.ChannelsPerBlock;
    }
}
