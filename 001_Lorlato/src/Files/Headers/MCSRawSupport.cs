/*
 * Describes an MCS raw data file with the blocks a Lorlato file is built from: a primary header, a
 * notes array, a block vector header, a channel mapping and a data block. ReadHeader scans forward
 * for the ASCII marker EOH, capped at 5000 bytes. It then decodes the bytes read as text and
 * parses tagged lines for the sample rate, conversion factor, stream list and source recording
 * name. A null result means the marker was missing or that rate, gain and mapping were not all
 * found. The data is taken to run from just after the marker to the end of the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Globalization;

using Lorlato.Files.BlockVectors;
using Lorlato.Files.Entries;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.Files.Headers
{
    /// <summary>
    /// Classes and methods that aid in analyzing MCS Raw data files.
    /// </summary>
    static class MCSRawSupport
    {
        static readonly byte[] msrEOHBytes = Encoding.ASCII.GetBytes("EOH");
        static readonly int msrNumEOHBytes = msrEOHBytes.Length;

        const string mcMagicText = "MC_DataTool binary conversion";
        const string mcEOH = "EOH";
        const string mcSampleRateTag = "Sample rate = ";
        const string mcConversionTag = "El = ";
        const string mcStreamsTag = "Streams = ";
        const string mcSourceTag = "MC_REC file = ";
        const string mcMicroVoltPostfix = "µV/AD";
        const string mcMilliVoltPostfix = "mV/AD";
        const char mcStremsDelimit = ';';
        const int mcNumElecChar = 2;
        const string LorlatoWellPrefix = "A,1,";
        const int mcMaxHeader = 5000;
        const PlateType mcTargetPlateType = PlateType.P200D30S;

        /// <summary>
        /// ReadHeader itself does not compare these bytes.
        /// </summary>
        public static readonly byte[] MagicBytes = Encoding.ASCII.GetBytes(mcMagicText);

        /// <summary>
        /// Converts a MCS raw file into Headers as defined for an Lorlato file.
        /// </summary>
        public static List<FileDataBlock> ReadHeader(FileInfo aSource, BinaryReader aReader)
        {
            var lHeaderBytes = new List<byte>();
            // The window starts with the first three bytes. At end of stream it may hold fewer,
            // which TestEOH treats as no match; the next ReadByte then throws, and the method
            // returns null.
            byte[] lEOHCatcher = aReader.ReadBytes(msrNumEOHBytes);
            lHeaderBytes.AddRange(lEOHCatcher);

            try
            {
                // Each step appends one byte and slides the window left by one. The loop ends as
                // soon as the last three bytes read are E, O, H, or once 5000 bytes have been
                // collected.
                while (!TestEOH(lEOHCatcher) && lHeaderBytes.Count < mcMaxHeader)
                {
                    var lNext = (byte)aReader.ReadByte();
                    lHeaderBytes.Add(lNext);

                    //shift
                    for (int i = 1; i < msrNumEOHBytes; i++)
                    {
                        lEOHCatcher[i - 1] = lEOHCatcher[i];
                    }

                    lEOHCatcher[msrNumEOHBytes - 1] = lNext;
                }
            }
            catch (EndOfStreamException)
            {
                return null;
            }

            // Reached when the 5000-byte cap stopped the scan before the marker appeared.
            if (!TestEOH(lEOHCatcher))
            {
                return null; //give up
            }

            // The header length is used as a file offset, which holds only when the reader began
            // at the start of the file.
            long lDataStart = lHeaderBytes.Count;

            //locate the sample rate and gain
            string[] lTextLines = Encoding.Default.GetString(lHeaderBytes.ToArray()).Replace("\r\n", "\n").Split('\n');

            double? lRate = null, lGain = null;
            // Source name used in the note when no source line is present.
            string mcRecFileAsSource = "Unknown";

            ChannelMappingEntry lMapping = null;

            foreach (var fLine in lTextLines)
            {
                if (fLine.StartsWith(mcSampleRateTag))
                {
                    try
                    {
                        // A later line with the same tag overwrites an earlier value. A parse
                        // failure clears the rate, which makes the whole read return null unless a
                        // later line sets it again.
                        lRate = double.Parse(fLine.Replace(mcSampleRateTag, String.Empty).Trim(), CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        lRate = null;
                    }
                } else if (fLine.StartsWith(mcConversionTag))
                {
                    // The factor is scaled to volts per unit: '0.1µV/AD' gives 0.1 * 1E-6 = 1E-7,
                    // and '0.1mV/AD' gives 1E-4. Any other suffix leaves the gain as it was.
                    var lConvText = fLine.Replace(mcConversionTag, String.Empty).Trim();
                    
                    try
                    {
                        if (lConvText.EndsWith(mcMicroVoltPostfix))
                        {
                            lGain = double.Parse(lConvText.Replace(mcMicroVoltPostfix, String.Empty).Trim(), CultureInfo.InvariantCulture) * 1E-6;
                        }
                        else if (lConvText.EndsWith(mcMilliVoltPostfix))
                        {
                            lGain = double.Parse(lConvText.Replace(mcMilliVoltPostfix, String.Empty).Trim(), CultureInfo.InvariantCulture) * 1E-3;
                        }
                    }
                    catch
                    {
                        lGain = null;
                    }
                } else if (fLine.StartsWith(mcStreamsTag))
                {
                    var lStreams = fLine.Replace(mcStreamsTag, String.Empty).Trim().Split(mcStremsDelimit);

                    // This break leaves the whole line loop, so any tags on later lines are
                    // ignored.
                    if (lStreams.Length > mcTargetPlateType.GetPlateDimensions().ElectrodesPerPlate)
                    {
                        break; //too many electrodes
                    }

                    var lMappings = new List<ChannelMapping>();

                    try
                    {
                        foreach(var f in lStreams)
                        {
                            // The last two characters of each stream name are joined with a comma
                            // after the prefix, so a name ending in '21' yields 'A,1,2,1'. A name
                            // shorter than two characters, or a position the plate does not map,
                            // throws and is caught below.
                            string lChanNum = f.Substring(f.Length - mcNumElecChar);
                            lChanNum = lChanNum[0].ToString() + "," + lChanNum[1].ToString();
                            var lElectrode = new ElectrodePosition(LorlatoWellPrefix + lChanNum);
                            lMappings.Add(mcTargetPlateType.GetMappings().First(a => a.ElectrodePosition.Equals(lElectrode)));
                        }
                    }
                    catch
                    {
                        // As above, this ends the line scan, and the mapping from this line is not
                        // kept.
                        break;
                    }

                    lMapping = new ChannelMappingEntry(PlateType.P200D30S, lMappings.ToArray(), aSource, LorlatoFileHeader.NullNotesStart);
                } else if (fLine.StartsWith(mcSourceTag))
                {
                    mcRecFileAsSource = fLine.Replace(mcSourceTag, String.Empty).Trim();
                }
            }

            if (lRate != null && lGain != null && lMapping != null)
            {
                //both rate and gain found
                var lNote = new Notes(
                    new Tuple<NotesField, string>[] { new Tuple<NotesField, string>(NotesField.Description, "MCS Raw File Converted from :" + mcRecFileAsSource) }
                );

                var lNotesArray = new NotesArray(new Notes[] { lNote }, aSource, LorlatoFileHeader.NullNotesStart);

                // The header gets start -1, entries start at the data offset, version 0.0 and data
                // type 0.
                var lHeader = LorlatoFileHeader.GenerateForLegacy(aSource, LorlatoFileHeader.NullNotesStart, lDataStart, 0, 0, 0);
                var lData = new BlockVectorData(aSource, lDataStart, aSource.Length - lDataStart);

                // Both timestamps are default DateTime values because no time is parsed from the
                // text. The channel count comes from the parsed stream list.
                var lVectorHeader = new BlockVectorHeader(
                    aSource, LorlatoFileHeader.NullNotesStart, lRate.Value, lGain.Value, new DateTime(), new DateTime(),
                    lData, (uint)lMapping.Count, 1, 0
                );
                // Links the data block back to the vector header that describes it.
                lData.BlockVectorHeader = lVectorHeader;

                return new System.Collections.Generic.List<FileDataBlock>() { lHeader, lNotesArray, lVectorHeader, lMapping, lData };
            }

            return null;
        }

        /// <summary>
        /// True only when the array has exactly three bytes and each matches the marker byte at the
        /// same index.
        /// </summary>
        static bool TestEOH(byte[] aTest)
        {
            if (aTest.Length == msrNumEOHBytes)
            {
                var lIsEOH = true;
                for (int i = 0; i < msrNumEOHBytes; i++)
                {
                    lIsEOH &= (aTest[i] == msrEOHBytes[i]);
                }
                return lIsEOH;
            }
            return false;
        }

    }
}
