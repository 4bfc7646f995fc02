/*
 * Decodes rows of 8-byte doubles from a memory-mapped data region. The base reader copies each row
 * into a buffer, and ProcessColumn writes each channel's value unchanged into that row's column of
 * the output.
 */
using System;
using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.SimpleFileAccess
{
    internal class DoubleDataReader : MemoryMappedReader
    {
        public DoubleDataReader(MemoryMappedFile aMappedFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aMappedFile, aSource, aSection)
        {
        }

        protected override int DataUnitSize => sizeof(double);

        /// <summary>
        /// Each channel's sample of the row, as stored.
        /// </summary>
        protected override void ProcessColumn(byte[] aReadBuffer, double[,] aOutput, long aColumn)
        {
            for (var _channel = 0; _channel < aOutput.GetLength(0); _channel++)
            {
                // Channel n starts at byte n*8 of the row, so with 3 channels channel 2 reads
                // bytes 16 to 23.
                aOutput[_channel, aColumn] = BitConverter.ToDouble(aReadBuffer, _channel * DataUnitSize);
            }
        }
    }
}
