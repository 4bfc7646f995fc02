/*
 * Holds per-channel calibration values for a set of analog modes and converts them to and from a
 * flat byte layout that ends in a CRC-32. The values sit in a two-dimensional short array with one
 * row per entry of AnalogModes and 768 columns, and readers multiply a raw value by
 * ConversionFactor. Serialize writes what GetSerializableDictionary keeps, which is positive
 * values only, and its size must agree with GetSize. Deserialize rebuilds a full row per mode and
 * leaves unlisted channels at zero. Equals compares the conversion factor, the mode order, the
 * scaled values and lastly the date.
 */
using Lorlato.Files;
using Lorlato.NaCl.Channels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Lorlato.NaCl.Hardware.Neurofaces
{
    public struct NeurofaceCalibrationData
    {
        #region Constants
        /// <summary>
        /// This is the column count of every calibration row, and Deserialize rejects any channel
        /// index at or above it.
        /// </summary>
        public const int MaestroChannelCount = 768;

        private const ushort mcCurrentVersionIdentifier = 1;

        /// <summary>
        /// The fixed part before the mode groups: 2 bytes of version, 14 bytes of date as
        /// Deserialize reads it, and 4 bytes of conversion factor.
        /// </summary>
        public const int HeaderSize = 20;
        #endregion

        #region Fields
        private readonly ushort mrVersionIdentifier;

        public readonly DateTime CalibrationDate;

        public readonly IReadOnlyList<AnalogMode> AnalogModes;

        public readonly float ConversionFactor;

        /// <summary>
        /// One row per entry of AnalogModes, in the same order, with MaestroChannelCount columns
        /// indexed by channel index. Values are raw and are scaled by ConversionFactor only when
        /// read through GetCalibrations or GetCalibrationDictionary.
        /// </summary>
        private readonly short[,] mrCalibrations;
        #endregion

        #region Constructors
        /// <summary>
        /// Zero analog modes and a 0 by 768 array, so IsValid is false for the result.
        /// </summary>
        public static NeurofaceCalibrationData GetBlankCalibrationData() => new NeurofaceCalibrationData(DateTime.Now, new List<AnalogMode>(), 1F, new short[0, MaestroChannelCount], 1);

        public NeurofaceCalibrationData(DateTime aCalibrationDate, IEnumerable<AnalogMode> aAnalogModes, float aConversionFactor, short[,] aCalibrations, ushort aVersionIdentifier = mcCurrentVersionIdentifier)
        {
            CalibrationDate = Files.DateTimeSerialization.RoundDate(aCalibrationDate);
            mrVersionIdentifier = aVersionIdentifier;
            // The modes are copied into a new array, but aCalibrations is kept by reference, so
            // later writes to the caller's array show through this value.
            AnalogModes = aAnalogModes.ToArray();
            ConversionFactor = aConversionFactor;
            mrCalibrations = aCalibrations;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only requires at least one analog mode. The calibration values are not looked at;
        /// IsValidAndNonZero does that.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The calibration date can NEVER be invalid given the way the data is loaded.
                return (AnalogModes.IsNotNull() && AnalogModes.Count > 0);
            }
        }

        public bool IsValidAndNonZero()
        {
            if (!IsValid)
            {
                return false;
            }
            // Scans every cell of the raw array and stops at the first non-zero one. Negative
            // values count as non-zero here even though serialization drops them.
            int lverModeCount = mrCalibrations.GetLength(0);
            int lverElectrodeCount = mrCalibrations.GetLength(1);
            for (int lverModeCount2 = 0; lverModeCount2 < lverModeCount; lverModeCount2++)
            {
                for (int lverGroupCount = 0; lverGroupCount < lverElectrodeCount; lverGroupCount++)
                {
                    if (mrCalibrations[lverModeCount2, lverGroupCount] != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public int GetSize()
        {
            // Must match Serialize byte for byte, because Serialize checks for room with this
            // value and returns it. Example: two modes keeping 10 and 5 positive channels give 20
            // + 2*4 + 15*4 + 4 = 92 bytes.
            int lverRetVal = HeaderSize;
            lverRetVal += AnalogModes.Count * (sizeof(short) + sizeof(short)); // Each AnalogMode

            // Counts only the entries GetSerializableDictionary keeps, which are the positive
            // values.
            foreach (KeyValuePair<AnalogMode, List<Tuple<ChannelId, short>>> lrsPair in GetSerializableDictionary())
            {
                lverRetVal += lrsPair.Value.Count * (sizeof(ushort) + sizeof(short)); // Individual electrodes
            }
            lverRetVal += sizeof(int); // CRC value
            return lverRetVal;
        }

        // If the target array is not of the required size then exceptions will be thrown.
        public unsafe int Serialize(byte[] aTarget, int aOffset = 0)
        {
            // Layout written from aOffset: version, date, conversion factor, then a 4-byte header
            // per mode, then every kept channel as a ushort index plus a short value, then the
            // CRC.
            int lverOffset = aOffset;
            Dictionary<AnalogMode, List<Tuple<ChannelId, short>>> lrsDictionary = GetSerializableDictionary();
            var lrsAllTuples = new List<Tuple<ChannelId, short>>(); // This will store all the {Electrode Tuple} sets. The retrieved entries will be used to buikd the serialized output.

            // Room for the full GetSize() is checked here, before the first byte is written.
            Serdes.VerifyCanActOn(aTarget, lverOffset, GetSize());

            fixed (byte* lrsPointer = aTarget) // We're no longer worried about address changing, hence fixing the locations.
            {
                // Version
                *((ushort*)(lrsPointer + lverOffset)) = mrVersionIdentifier; lverOffset += sizeof(ushort);

                // Calibration Data
                byte[] lrsTimeData = Files.DateTimeSerialization.SerializeDateTime(CalibrationDate);
                Array.Copy(lrsTimeData, 0, aTarget, lverOffset, lrsTimeData.Length); lverOffset += lrsTimeData.Length;

                // Conversion Factor
                *((float*)(lrsPointer + lverOffset)) = ConversionFactor; lverOffset += sizeof(float);

                // Individual Groups of AnalogModes, calibrations
                byte lverNumAnalogModes = (byte)lrsDictionary.Keys.Count;
                // Each group header is a countdown byte, then the mode as one byte, then the
                // number of kept channels as a short. The countdown runs from the group count down
                // to 1, so three modes give 3, 2, 1, and Deserialize reads the first of these as
                // the number of groups.
                foreach (AnalogMode lrAnalogMode in lrsDictionary.Keys)
                {
                    *(lrsPointer + lverOffset++) = lverNumAnalogModes--;
                    *((AnalogMode*)(lrsPointer + lverOffset++)) = lrAnalogMode;
                    *((short*)(lrsPointer + lverOffset)) = (short)lrsDictionary[lrAnalogMode].Count; lverOffset += sizeof(short);

                    // Channel entries are gathered in the same order as the group headers, so
                    // Deserialize can hand them out by each group's count.
                    lrsAllTuples.AddRange(lrsDictionary[lrAnalogMode]);
                }
                // Now list each electrode we need to populate. These will be interpreted on a per analog mode basis by
                // use of counting as to how many times we're seeing the electrode ID listed in this list. The data won't allow
                // us to map these to a given Analogmode, so that the file can be rehsued as later AnalogModes are added/removed.
                foreach (Tuple<ChannelId, short> lrTriple in lrsAllTuples)
                {
                    *((ushort*)(lrsPointer + lverOffset)) = lrTriple.Item1.ToIndex(); lverOffset += sizeof(ushort);
                    *((short*)(lrsPointer + lverOffset)) = lrTriple.Item2; lverOffset += sizeof(short);
                }

                // CRC 
                CRC32 lrsCRCGenerator = new CRC32(0xEDB88320u, uint.MaxValue);
                // The CRC covers every byte from aOffset up to this point, header and entries
                // included.
                byte[] lrsCRCs = lrsCRCGenerator.ComputeHash(aTarget, aOffset, lverOffset - aOffset); // All of the data. Hard copy to live array results in new necessary array
                // The CRC bytes follow the data directly; Deserialize compares them with the
                // BitConverter bytes of the stored int.
                lrsCRCs.CopyTo(aTarget, lverOffset); lverOffset += sizeof(int); // 32-bit CRC
            }

            // Returns the size from GetSize rather than the distance the offset has moved.
            return GetSize();
        }

        // Prerequisite: The files, as if having been serialized via an actual nf2 file save are.
        // Exceptions may crop up trying to parse out blank data.
        public static unsafe NeurofaceCalibrationData Deserialize(byte[] aTarget, int aOffset = 0, int aRemainingLength = -1)
        {
            // A negative length, which is the default of -1, means the rest of the array from
            // aOffset.
            int lverRemaining = aRemainingLength;
            if (lverRemaining < 0)
            {
                lverRemaining = aTarget.Length - aOffset;
            }
            Serdes.VerifyCanActOn(aTarget, aOffset, lverRemaining);

            fixed (byte* lrsPointer = aTarget)
            {
                // Every read below is preceded by EnsureAvailable, so a short buffer ends in
                // InvalidDataException instead of a read past lverEnd.
                int lverOffset = aOffset;
                int lverEnd = aOffset + lverRemaining;

                // Version
                EnsureAvailable(lverOffset, sizeof(ushort), lverEnd);
                ushort lverVersion = *((ushort*)(lrsPointer + lverOffset)); lverOffset += sizeof(ushort);
                // Versions up to mcCurrentVersionIdentifier are accepted and anything newer is
                // refused.
                if (lverVersion > mcCurrentVersionIdentifier)
                {
                    throw new InvalidDataException("Could not parse serialized Calibration data. Version number is too high.");
                }

                DateTime lrsCalibrationDate;
                // Calibration date
                EnsureAvailable(lverOffset, 14, lverEnd);
                try
                {
                    lrsCalibrationDate = Files.DateTimeSerialization.DeserializeDateTime(aTarget, lverOffset);
                }
                catch (InvalidDataException)
                {
                    // An unreadable date does not stop parsing: it becomes DateTime.MinValue, its
                    // 14 bytes are still skipped, and the CRC check below still covers them.
                    lrsCalibrationDate = DateTime.MinValue; // data corruption or calibration format change
                }
                lverOffset += 14;

                // Conversion Factor
                EnsureAvailable(lverOffset, sizeof(float), lverEnd);
                float lverConversionFactor = *((float*)(lrsPointer + lverOffset));
                lverOffset += sizeof(float);

                // Group Information
                EnsureAvailable(lverOffset, sizeof(byte), lverEnd);
                // Peeks at the first group's countdown byte without advancing. Because Serialize
                // counts down from the number of groups, that byte is the count, and the loop
                // below reads it again as part of the first header.
                byte lverGroupCount = aTarget[lverOffset];
                AnalogMode[] lrsAnalogModes = new AnalogMode[lverGroupCount];
                List<Tuple<short, short>> lrsElectrodesPerAnalogMode = new List<Tuple<short, short>>(lverGroupCount);
                for (int lverAnalogModes = 0; lverAnalogModes < lverGroupCount; lverAnalogModes++)
                {
                    // Group header
                    EnsureAvailable(lverOffset, sizeof(byte) + sizeof(sbyte) + sizeof(short), lverEnd);
                    // Read only to step past the countdown byte of this group.
                    byte lverNextGroup = aTarget[lverOffset++];

                    // The mode is one signed byte, matching the single byte Serialize advances
                    // past.
                    lrsAnalogModes[lverAnalogModes] = (AnalogMode)(*((sbyte*)(lrsPointer + lverOffset))); lverOffset += sizeof(sbyte);
                    short lverNumElectrodesInGroup = *((short*)(lrsPointer + lverOffset)); lverOffset += sizeof(short);
                    // The mode is carried as a short through sbyte so it can be cast back to
                    // AnalogMode when the entries are placed.
                    lrsElectrodesPerAnalogMode.Add(Tuple.Create((short)(sbyte)lrsAnalogModes[lverAnalogModes], lverNumElectrodesInGroup));
                }

                // Data itself.
                var lrsScaledData = new short[lverGroupCount, MaestroChannelCount];
                // Entries are handed out in header order, and each group takes its count in turn.
                // Channels not listed stay 0, so values Serialize dropped for being zero or
                // negative come back as 0.
                foreach (Tuple<short, short> lrsPerAnalogModeElecInfo in lrsElectrodesPerAnalogMode)
                {
                    // Compute the Groups Array offset from Analogmode.
                    int lverGroupOffset = lrsAnalogModes.ToList().IndexOf((AnalogMode)(sbyte)lrsPerAnalogModeElecInfo.Item1);
                    short lverNumElectrodes = lrsPerAnalogModeElecInfo.Item2;

                    for (int lverElectrodeCount = 0; lverElectrodeCount < lverNumElectrodes; lverElectrodeCount++)
                    {
                        // electrode header
                        EnsureAvailable(lverOffset, sizeof(ushort) + sizeof(short), lverEnd);
                        ushort lverChannelIndex = *((ushort*)(lrsPointer + lverOffset)); lverOffset += sizeof(ushort);
                        short lverChannelValue = *((short*)(lrsPointer + lverOffset)); lverOffset += sizeof(short);
                        // The index is checked only after both halves are read. A later entry for
                        // the same channel overwrites an earlier one.
                        if (lverChannelIndex >= MaestroChannelCount)
                        {
                            throw new InvalidDataException("Could not parse serialized Calibration data. Channel index is out of range.");
                        }
                        lrsScaledData[lverGroupOffset, lverChannelIndex] = lverChannelValue;
                    }
                }

                // Trailing CRC
                EnsureAvailable(lverOffset, sizeof(int), lverEnd);
                int lverStoredCRC = *((int*)(lrsPointer + lverOffset));
                lverOffset += sizeof(int);
                CRC32 lrsCRCGenerator = new CRC32(0xEDB88320u, uint.MaxValue);
                // lverOffset is already past the stored CRC, so the hashed span stops 4 bytes
                // short of it, which is the same span Serialize hashed.
                byte[] lrsComputedCRCs = lrsCRCGenerator.ComputeHash(aTarget, aOffset, lverOffset - aOffset - sizeof(int));
                if (!lrsComputedCRCs.SequenceEqual(BitConverter.GetBytes(lverStoredCRC)))
                {
                    throw new BadChecksumException<int>("Calibration data CRC did not match stored CRC value. Data may be corrupt.", lverStoredCRC, BitConverter.ToInt32(lrsComputedCRCs, 0));
                }

                // The rebuilt array has exactly one row per group, lined up with lrsAnalogModes.
                return new NeurofaceCalibrationData(lrsCalibrationDate, lrsAnalogModes, lverConversionFactor, lrsScaledData, lverVersion);
            }
        }

        private static void EnsureAvailable(int aOffset, int aLength, int aEnd)
        {
            // Compares against aEnd - aLength so offset and length are never added together. For
            // example, end 100, offset 98 and length 4 fail because 98 > 96.
            if (aOffset < 0 || aOffset > aEnd - aLength)
            {
                throw new InvalidDataException("Could not parse serialized Calibration data. Data is truncated.");
            }
        }
        #endregion

        #region Overridden Methods

        public override bool Equals(object obj)
        {
            if (obj.IsNull() || !(obj is NeurofaceCalibrationData))
            {
                return false;
            }
            NeurofaceCalibrationData lrsOtherCalibrationData = (NeurofaceCalibrationData)obj;

            // The modes must match in order, not just as sets. The date is compared only after the
            // values match.
            if (lrsOtherCalibrationData.ConversionFactor.Equals(ConversionFactor)
                && lrsOtherCalibrationData.AnalogModes.SequenceEqual(AnalogModes)
                && CompareCalibrations(lrsOtherCalibrationData))
            {
                return lrsOtherCalibrationData.CalibrationDate.Equals(CalibrationDate);
            }
            return false;
        }

        public bool CompareCalibrations(NeurofaceCalibrationData aCalibrationData)
        {
            // Compares scaled values, so each side's own ConversionFactor is applied first. The
            // loop keeps going after a mismatch instead of stopping early.
            if (!aCalibrationData.AnalogModes.SequenceEqual(AnalogModes))
            {
                return false;
            }
            bool lverRetVal = true;
            foreach (AnalogMode lrMode in AnalogModes)
            {
                lverRetVal &= GetCalibrations(lrMode).SequenceEqual(aCalibrationData.GetCalibrations(lrMode));
            }
            return lverRetVal;
        }

        // Only positive calibration values are kept.
        public Dictionary<AnalogMode, List<Tuple<ChannelId, short>>> GetSerializableDictionary()
        {
            // Dictionary.Add throws ArgumentException if AnalogModes lists a mode twice, which
            // makes Serialize and GetSize fail for such data.
            var lrsRetVal = new Dictionary<AnalogMode, List<Tuple<ChannelId, short>>>(AnalogModes.Count);
            foreach (AnalogMode lrMode in AnalogModes)
            {
                // Zero and negative raw values are dropped. For example, a row starting 250, 0, -3
                // keeps only 250 for channel index 0.
                List<Tuple<ChannelId, short>> lrsIndModeList = GetUnScaledCalibrationDictionary(lrMode).Where(aPair => aPair.Value > 0).Select(aPair => Tuple.Create(aPair.Key, aPair.Value)).ToList();
                lrsRetVal.Add(lrMode, lrsIndModeList);
            }
            return lrsRetVal;
        }

        public IReadOnlyList<Tuple<ChannelId, double>> GetCalibrations(AnalogMode aAnalogMode)
        {
            // An unknown mode yields an empty list, not 768 zeros, because the capacity argument
            // adds no entries.
            if (!AnalogModes.Contains(aAnalogMode))
            {
                return new ReadOnlyCollection<Tuple<ChannelId, double>>(new List<Tuple<ChannelId, double>>(MaestroChannelCount));
            }
            // The row is the mode's first position in AnalogModes, so mrCalibrations needs at
            // least that many rows plus one.
            int lverModeOffset = AnalogModes.ToList().IndexOf(aAnalogMode);
            var lrsValues = new List<Tuple<ChannelId, double>>(MaestroChannelCount);
            for (int lverChannelCount = 0; lverChannelCount < MaestroChannelCount; lverChannelCount++)
            {
                ChannelId lrThisId = ChannelId.FromIndex(lverChannelCount);
                // Raw value times ConversionFactor; for example, 250 with a factor of 0.5 gives
                // 125.0.
                double lverValue = mrCalibrations[lverModeOffset, lverChannelCount] * ConversionFactor;
                lrsValues.Add(new Tuple<ChannelId, double>(lrThisId, lverValue));
            }
            return new ReadOnlyCollection<Tuple<ChannelId, double>>(lrsValues);
        }

        /// <summary>
        /// Gives the same values as GetCalibrations, but keyed by ChannelId instead of listed in
        /// index order.
        /// </summary>
        public IReadOnlyDictionary<ChannelId, double> GetCalibrationDictionary(AnalogMode aAnalogMode)
        {
            if (!AnalogModes.Contains(aAnalogMode))
            {
                return new ReadOnlyDictionary<ChannelId, double>(new Dictionary<ChannelId, double>(MaestroChannelCount));
            }
            int lverModeOffset = AnalogModes.ToList().IndexOf(aAnalogMode);
            var lrsValues = new Dictionary<ChannelId, double>(MaestroChannelCount);
            for (int lverChannelCount = 0; lverChannelCount < MaestroChannelCount; lverChannelCount++)
            {
                ChannelId lrThisId = ChannelId.FromIndex(lverChannelCount);
                double lverValue = mrCalibrations[lverModeOffset, lverChannelCount] * ConversionFactor;
                lrsValues.Add(lrThisId, lverValue);
            }
            return new ReadOnlyDictionary<ChannelId, double>(lrsValues);
        }


        private IReadOnlyDictionary<ChannelId, short> GetUnScaledCalibrationDictionary(AnalogMode aAnalogMode)
        {
            // Raw shorts with no scaling. GetSerializableDictionary uses this, so the bytes
            // written are the stored values, not scaled ones.
            if (!AnalogModes.Contains(aAnalogMode))
            {
                return new Dictionary<ChannelId, short>(new Dictionary<ChannelId, short>(MaestroChannelCount));
            }
            int lverModeOffset = AnalogModes.ToList().IndexOf(aAnalogMode);
            var lrsValues = new Dictionary<ChannelId, short>(MaestroChannelCount);
            for (int lverChannelCount = 0; lverChannelCount < MaestroChannelCount; lverChannelCount++)
            {
                ChannelId lrThisId = ChannelId.FromIndex(lverChannelCount);
                lrsValues.Add(lrThisId, mrCalibrations[lverModeOffset, lverChannelCount]);
            }
            return lrsValues;

        }

        public override string ToString()
        {
            // The "f" format gives the long date with a short time.
            return string.Format("Calibration Data Version: {0}, Calibration Date: {1}, # AnalogModes: {2}, ConversionFactor: {3}",
                mrVersionIdentifier, CalibrationDate.ToString("f"), AnalogModes.Count, ConversionFactor);
        }
        #endregion
    }
}
