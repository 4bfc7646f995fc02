/*
 * Decodes rows of 16-bit integers from a memory-mapped data region. It multiplies each value by
 * the VoltageScale in the vector's metadata and fills one output column per row.
 */
using System;
using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.SimpleFileAccess
{
    internal class ShortDataReader : MemoryMappedReader
    {
        public ShortDataReader(MemoryMappedFile aMappedFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aMappedFile, aSource, aSection)
        {
        }

        protected override int DataUnitSize => sizeof(short);

        /// <summary>
        /// Each channel's sample of the row, scaled by the vector's voltage scale.
        /// </summary>
        protected override void ProcessColumn(byte[] aReadBuffer, double[,] aOutput, long aColumn)
        {
            for (var _channel = 0; _channel < aOutput.GetLength(0); _channel++)
            {
                // Channel n sits at byte n*2 of the row. A raw 1000 with a VoltageScale of 0.5
                // becomes 500.0.
                aOutput[_channel, aColumn] = BitConverter.ToInt16(aReadBuffer, _channel * DataUnitSize) * mrBlockVector.Metadata.VoltageScale;
            }
        }
    }
}
