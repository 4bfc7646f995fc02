/*
 * Reads spike records from a memory-mapped block vector whose data region is a sequence of
 * equal-sized blocks. Each block starts with a timestamp in samples, a channel number, a threshold
 * and two doubles; its waveform begins BlockHeaderSize bytes in, as SamplesPerBlock 16-bit
 * samples. LoadSpikes walks the blocks from the start, keeps those inside the time window and
 * channel selection, and scales each waveform by VoltageScale. The electrode-position overloads
 * first turn positions into channel ids and then call the channel-id version.
 */
using System;
using System.Linq;
using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;


namespace Lorlato.Files.SimpleFileAccess
{

    class SpikeReader : MemoryMappedReader, ISpikeReader
    {
        /// <summary>
        /// Built once in the constructor from the file's channel mappings. Add throws if two
        /// mappings share an electrode position.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<ElectrodePosition, ChannelId> mrElectrodePositionToChannelLookup = new System.Collections.Generic.Dictionary<ElectrodePosition, ChannelId>();

        public SpikeReader(MemoryMappedFile aFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aFile, aSource, aSection)
        {
            foreach (ChannelMapping fm in aSource.ChannelMappings)
            {
                mrElectrodePositionToChannelLookup.Add(
                    fm.ElectrodePosition, fm.ChannelID
                );
            }
        }

        /// <param name="aStartTime">start time of the frame in seconds</param>
        /// <param name="aEndTime">end time of frame in seconds, 0 indicates end of the file</param>
        /// <param name="aSelection">A value of null selects all spikes. </param>
        public System.Collections.Generic.IEnumerable<RawSpike> LoadSpikes(double aStartTime = 0.0, double aEndTime = 0.0, System.Collections.Generic.IEnumerable<ChannelId> aSelection = null)
        {
            //convert double to unsigned
            var startTime = (ulong)(aStartTime * SamplingFrequency);
            // Seconds become sample counts, truncated toward zero: 0.5 s at 20000 Hz gives 10000.
            var endTime = (ulong)(aEndTime * SamplingFrequency); //a value of 0 causes us to read until the end

            // An end time of zero, or one under a single sample, is taken as the end of the
            // recording: every spike up to the last one.
            if (endTime == 0) { endTime = ulong.MaxValue; }

            var spikes = new System.Collections.Generic.List<RawSpike>();
            System.Collections.Generic.HashSet<ushort> selection = null;

            // A null selection keeps every channel. An empty one keeps none, since the set exists
            // but holds nothing.
            if (aSelection.IsNotNull())
            {
                selection = new System.Collections.Generic.HashSet<ushort>(
                    aSelection.Select(a => a.Value)
                );
            }

            long lDataLength = mrBlockVector.Metadata.DataRegion.Length;
            long lHeaderSize = (long)mrBlockVector.Metadata.BlockHeaderSize;
            long lSampleCount = (long)mrBlockVector.Metadata.SamplesPerBlock;

            // These checks keep each length non-negative and within the data region and keep the
            // block step positive, so the walk below always advances.
            if (
                lHeaderSize < 0 || lSampleCount < 0 ||
                lHeaderSize > lDataLength ||
                lSampleCount > lDataLength / sizeof(short) ||
                lHeaderSize + lSampleCount * sizeof(short) <= 0
            )
            {
                throw new System.IO.InvalidDataException("Invalid spike block layout");
            }

            // A 30-byte header and 64 samples give 30 + 64 * 2 = 158 bytes per block.
            long lBlockSize = lHeaderSize + lSampleCount * sizeof(short);

            for (
                long xPosition = 0;
                xPosition < lDataLength;
                xPosition += lBlockSize
            )
            {
                // The first 8 bytes of each block are its timestamp. Stopping at the first later
                // timestamp relies on blocks being in ascending time order, and a spike exactly at
                // endTime is still included.
                ulong currentTime = Accessor.ReadUInt64(xPosition);
                if (currentTime > endTime) //too far
                {
                    break;
                }
                else if (currentTime >= startTime)
                {
                    long innerPosition = xPosition + sizeof(ulong);
                    // The channel follows the timestamp; the remaining fields are read only for
                    // selected channels.
                    var channel = Read<ushort>(ref innerPosition);

                    if (selection.IsNull() || selection.Contains(channel))
                    {
                        var threshold = Read<uint>(ref innerPosition);
                        var minRawSample = Read<double>(ref innerPosition);
                        var maxRawSample = Read<double>(ref innerPosition);
                        // The waveform is read from BlockHeaderSize, not from where the field
                        // reads stopped, so any header bytes past the two doubles are skipped.
                        var buffer = new short[mrBlockVector.Metadata.SamplesPerBlock];
                        Accessor.ReadArray(
                            xPosition + mrBlockVector.Metadata.BlockHeaderSize, buffer, 0, buffer.Length
                        );

                        // The scaled waveform is passed as a deferred LINQ query over buffer
                        // rather than a filled array.
                        spikes.Add(new RawSpike(
                            currentTime, channel, threshold, minRawSample, maxRawSample,
                            buffer.Select(
                                a => a * mrBlockVector.Metadata.VoltageScale
                            )
                        ));
                    }
                }
            }

            return spikes;
        }


        public System.Collections.Generic.IEnumerable<RawSpike> LoadSpikes(double aStartTime, double aEndTime, System.Collections.Generic.IEnumerable<ElectrodePosition> aSelection)
        {
            // A null position list selects all channels through the channel-id overload.
            if (aSelection.IsNull()) { return LoadSpikes(aStartTime, aEndTime, (System.Collections.Generic.IEnumerable<ChannelId>)null); }

            var lSelectionChannels = new System.Collections.Generic.List<ChannelId>();

            foreach (ElectrodePosition fp in aSelection)
            {
                // A collection position expands to every mapped channel whose position Compare
                // accepts. A single position must be in the lookup, or a KeyNotFoundException is
                // thrown. Duplicate channels collapse later in the selection set.
                if (fp.IsCollection)
                {
                    lSelectionChannels.AddRange(
                        mrFile.ChannelMappings.Where(
                            a => a.ElectrodePosition.Compare(fp)
                        ).Select(
                            a => a.ChannelID
                        )
                    );
                }
                else
                {
                    lSelectionChannels.Add(mrElectrodePositionToChannelLookup[fp]);
                }
            }

            return LoadSpikes(aStartTime, aEndTime, lSelectionChannels);
        }

        /// <summary>
        /// An end time of 0 reads to the end of the recording; the next overload also starts at
        /// time 0.
        /// </summary>
        public System.Collections.Generic.IEnumerable<RawSpike> LoadSpikes(double aStartTime, System.Collections.Generic.IEnumerable<ElectrodePosition> aSelection)
        {
            return LoadSpikes(aStartTime, 0.0, aSelection);
        }
        public System.Collections.Generic.IEnumerable<RawSpike> LoadSpikes(System.Collections.Generic.IEnumerable<ElectrodePosition> aSelection)
        {
            return LoadSpikes(0.0, 0.0, aSelection);
        }

        /// <summary>
        /// Reads one unmanaged value at aPosition and advances it by that type's size, so
        /// consecutive calls walk a block's header fields in order.
        /// </summary>
        unsafe tType Read<tType>(ref long aPosition)
            where tType : unmanaged
        {
            Accessor.Read(aPosition, out tType lValue);
            aPosition += sizeof(tType);
            return lValue;
        }

        /// <summary>
        /// This reader yields spikes only; the sample-matrix members of the base reader throw
        /// NotSupportedException on every call.
        /// </summary>
        protected override double[,] LoadSelection(long aStartSample, long aStopSample, System.Collections.Generic.IList<int> aSelection)
        {
            throw new System.NotSupportedException();
        }

        protected override int DataUnitSize
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        protected override void ProcessColumn(byte[] aReadBuffer, double[,] aOutput, long aColumn)
        {
            throw new System.NotSupportedException();
        }
    }
}
