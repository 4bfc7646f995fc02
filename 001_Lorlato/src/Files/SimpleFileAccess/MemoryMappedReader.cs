/*
 * Turns the interleaved samples of one vector's data region into a channel-by-sample matrix
 * through a read-only view mapped in the constructor. Each stored row holds one value per channel,
 * DataUnitSize bytes each. LoadAll copies one row at a time into a scratch buffer and has the
 * subclass's ProcessColumn decode it into one column. LoadSelection builds on LoadAll, and Dispose
 * releases the view.
 */
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using Lorlato.Files.BlockVectors;

namespace Lorlato.Files.SimpleFileAccess
{
    abstract class MemoryMappedReader : ContinuousBlockVectorReader
    {
        /// <summary>
        /// Width in bytes of one stored sample, so one row spans ChannelCount times this.
        /// </summary>
        protected abstract int DataUnitSize { get; }

        /// <summary>
        /// Decodes one row buffer, which holds every channel's sample for one sample index, into
        /// column aColumn of aOutput.
        /// </summary>
        protected abstract void ProcessColumn(byte[] aReadBuffer, double[,] aOutput, long aColumn);

        protected MemoryMappedReader(MemoryMappedFile aFile, LorlatoFile aSource, IContinuousBlockVector aSection)
            : base(aSource, aSection)
        {
            Accessor = aFile.CreateViewAccessor(aSection.DataRegion.Start, aSection.DataRegion.Length, MemoryMappedFileAccess.Read);
        }

        protected MemoryMappedViewAccessor Accessor { get; }

        protected override unsafe double[,] LoadAll(long aStartSample, long aStopSample)
        {
            var _channelCount = (int)ChannelCount;
            // aStopSample is exclusive, so the view must hold aStopSample full rows. For example,
            // 2 short channels with stop 100 need 100*2*2 = 400 bytes, or the call throws.
            if (aStartSample < 0 || aStopSample < aStartSample || aStopSample * _channelCount * DataUnitSize > Accessor.Capacity)
                throw new ArgumentOutOfRangeException(nameof(aStopSample));
            var _sampleCount = (int)(aStopSample - aStartSample);
            // Byte offset of the first requested row inside the view. Start 10 with 2 double
            // channels begins at 10*2*8 = 160.
            var _readOffset = aStartSample * ChannelCount * DataUnitSize;

            var _result = new double[_channelCount, _sampleCount];
            var _rowSize = _channelCount * DataUnitSize;
            var _readBuffer = new byte[_rowSize];

            for (long _sample = 0; _sample < _sampleCount; _readOffset += _channelCount * DataUnitSize, _sample++)
            {
                byte* _fileData = null;
                // The pointer is acquired for each row, and the finally block releases it even
                // when ProcessColumn throws.
                Accessor.SafeMemoryMappedViewHandle.AcquirePointer(ref _fileData);

                try
                {
                    // The handle's pointer starts at the mapped view, which can lie before
                    // DataRegion.Start. Adding PointerOffset moves it to the region's first byte.
                    _fileData += Accessor.PointerOffset;

                    fixed (byte* _scratchBuffer = _readBuffer)
                    {
                        Buffer.MemoryCopy(_fileData + _readOffset, _scratchBuffer, _rowSize, _rowSize);

                        ProcessColumn(_readBuffer, _result, _sample);
                    }
                }
                finally
                {
                    Accessor.SafeMemoryMappedViewHandle.ReleasePointer();
                }

            }

            return _result;
        }

        /// <summary>
        /// Loads every channel over the range, then keeps the selected channels' rows in the order asked.
        /// </summary>
        protected override double[,] LoadSelection(long aStartSample, long aStopSample, IList<int> aSelection)
        {
            // An index in aSelection outside the channel range throws IndexOutOfRangeException
            // from the array access. A repeated index yields that channel's row twice.
            var _all = LoadAll(aStartSample, aStopSample);
            var _sampleCount = _all.GetLength(1);
            var _result = new double[aSelection.Count, _sampleCount];
            for (var _row = 0; _row < aSelection.Count; _row++)
            {
                for (var _sample = 0; _sample < _sampleCount; _sample++)
                {
                    _result[_row, _sample] = _all[aSelection[_row], _sample];
                }
            }

            return _result;
        }

        protected override void Dispose(bool aFromUserCode)
        {
            // The accessor is disposed only on the user-code path, not during finalization.
            if (!aFromUserCode)
                return;

            Accessor?.Dispose();
        }
    }
}
