/*
 * Reads the fixed 54-byte header of a legacy raw file and, if its checks pass, describes the file
 * with the same five blocks the MCS reader builds, with data running from offset 54 to the end.
 * Fields are read in sequence from the reader's current position: a channel count that must be 64,
 * an integer sampling frequency, a skipped 16-bit value, four doubles of which all but the second
 * must be zero, and a DateTime. Any failed check returns null.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Headers
{
    /// <summary>
    /// Classes and methods that aid in analyzing legacy raw data files.
    /// </summary>
    static class ValretixFileSupport
    {
        const long DataStart = 54;
        const int NumChannels = 64;

        public static List<FileDataBlock> ReadHeader(FileInfo aSource, BinaryReader aReader)
        {
            var lHeader = LorlatoFileHeader.GenerateForLegacy(
                aSource,
                LorlatoFileHeader.NullNotesStart,
                DataStart,
                0,
                0,
                0
            );
            if (aReader.ReadInt16() != NumChannels)
            {
                return null;
            }

            double lSamplingFrequency = aReader.ReadInt32();
            aReader.ReadInt16();
            if (0.0 != aReader.ReadDouble())
            {
                return null;
            }

            // The second double, divided by 1200, becomes the voltage scale of the block vector
            // header.
            var lVoltageScale = aReader.ReadDouble() / 1200.0;

            if (0.0 != aReader.ReadDouble())
            {
                return null;
            }

            if (0.0 != aReader.ReadDouble())
            {
                return null;
            }

            DateTime lDateTime = DateTimeSerialization.ReadDateTime(aReader);

            var lNote = new Notes(lDateTime, "", "", "Legacy Lorlato RAW File");
            var lNotesArray = new NotesArray(new Notes[] { lNote }, aSource, LorlatoFileHeader.NullNotesStart);

            var lData = new BlockVectorData(aSource, DataStart, aSource.Length - DataStart);

            var lVectorHeader = new BlockVectorHeader(
                aSource,
                LorlatoFileHeader.NullNotesStart,
                lSamplingFrequency, lVoltageScale, lDateTime, lDateTime,
                lData, (uint)PlateType.P200D30S.GetNumChannels(), 1, 0
            );

            lData.BlockVectorHeader = lVectorHeader;

            // The mapping is tagged with the P200D30S plate type but uses the LinearSingleWell64
            // mapping array.
            var lMapping = new ChannelMappingEntry(
                PlateType.P200D30S,
                PlateType.LinearSingleWell64.GetMappingArray(),
                aSource,
                LorlatoFileHeader.NullNotesStart
            );

            return new List<FileDataBlock>() { lHeader, lNotesArray, lVectorHeader, lMapping, lData };
        }
    }
}
