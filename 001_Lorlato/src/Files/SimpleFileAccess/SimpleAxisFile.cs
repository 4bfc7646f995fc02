/*
 * Opens a recording file read-only and exposes readers over its data sections, which all share one
 * memory mapping of the whole file. The constructor builds readers for the raw voltage vector, the
 * raw impedance vector and the first spike-file vector, and leaves each property null when its
 * vector is missing. Dispose releases the readers before the file object and the mapping they
 * view.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;

namespace Lorlato.Files.SimpleFileAccess
{
    public class SimpleAxisFile : IDisposable
    {
        private readonly LorlatoFile mrLorlatoFile;
        private readonly MemoryMappedFile mrMappedFile;

        public IContinuousBlockVectorReader RawVoltageData { get; }
        public IContinuousBlockVectorReader RawContractilityData { get; }
        public ISpikeReader SpikeData { get; }
        public ChannelMappingEntry ChannelMap => mrLorlatoFile.ChannelMappings;

        public SimpleAxisFile(String aPath)
        {
            // The LorlatoFile object stays in use after Close, because its FileInfo, block vectors
            // and channel mappings are read later.
            mrLorlatoFile = LorlatoFile.Open(aPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Close the handle as we don't need it for reading.
            mrLorlatoFile.Close();

            // Capacity 0 maps the file at its current size, and a null name leaves the mapping
            // unnamed. Every reader takes its views from this one mapping.
            mrMappedFile = MemoryMappedFile.CreateFromFile(mrLorlatoFile.FileInfo.FullName, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);

            RawVoltageData = GetReader(BlockVectorLookup.GetRawVoltage(mrLorlatoFile));
            RawContractilityData = GetReader(BlockVectorLookup.GetRawImpedance(mrLorlatoFile));

            // Only the first vector typed SpikeFile is used, and only if it implements
            // IContinuousBlockVector. Otherwise SpikeData stays null.
            var _spikeVector = mrLorlatoFile.BlockVectorSets.FirstOrDefault(a => a.Metadata.DataType == BlockVectorDataType.SpikeFile) as IContinuousBlockVector;
            if (_spikeVector.IsNotNull())
                SpikeData = new SpikeReader(mrMappedFile, mrLorlatoFile, _spikeVector);
        }

        public SimpleAxisFile(FileSystemInfo aInputFile)
            : this(aInputFile.FullName)
        {
        }

        private IContinuousBlockVectorReader GetReader(IContinuousBlockVector aVector)
        {
            if (aVector.IsNull())
                return null;

            switch (aVector.Metadata.SampleType)
            {
                case SampleType.Short:
                    return new ShortDataReader(mrMappedFile, mrLorlatoFile, aVector);
                case SampleType.Double:
                    return new DoubleDataReader(mrMappedFile, mrLorlatoFile, aVector);
                // Sample types other than Short and Double give no reader, so the property is
                // null, just as for a missing vector.
                default:
                    return null;
            }
        }

        public void Dispose()
        {
            // Readers are disposed first because each holds a view accessor on mrMappedFile, which
            // is disposed last.
            RawContractilityData?.Dispose();
            RawVoltageData?.Dispose();
            SpikeData?.Dispose();

            mrLorlatoFile.Dispose();
            mrMappedFile.Dispose();
        }
    }
}
