/*
 * Represents a header extension entry: its version, data type, added and modified dates, an
 * optional duration, a name padded to MaxNameLength bytes and a description of any length.
 * ExpectedSize gives the offset where the description starts for a version. Both the record length
 * set in the constructor and the description length in Deserialize depend on it. Deserialize reads
 * the version first and then decides whether a duration field is present. Serialize writes the
 * same fields in the same order and pads the name to its fixed width.
 */
using System;
using System.IO;
using System.Text;

namespace Lorlato.Files.BlockVectors {
    public class BlockVectorHeaderExtension : Entry {
        /// <summary>
        /// The fixed part without a duration is three 2-byte fields, two dates and the name field.
        /// This is the smallest entry Deserialize accepts.
        /// </summary>
        public const int BaseSize = sizeof(short) * 3 + DateTimeSerialization.ByteLength * 2 + MaxNameLength;
        public const int MaxNameLength = 50;
        public const ushort CurrentVersionMajor = 1;
        public const ushort CurrentVersionMinor = 1;
        public readonly ushort VersionMajor;
        public readonly ushort VersionMinor;
        public readonly BlockVectorDataType DataType;

        public readonly DateTime AddedDate;
        public readonly DateTime ModifiedDate;
        public readonly double Duration; //v1.1
        public readonly string Name;
        public string Description;

        /// <summary>
        /// The record length is the versioned fixed part plus the description's character count,
        /// since ASCII writes one byte per character.
        /// </summary>
        private BlockVectorHeaderExtension(ushort aVersionMajor, ushort aVersionMinor, BlockVectorDataType aDataType, DateTime aAddedDate,
            DateTime aModifiedDate,
            double aDuration,
            string aName,
            string aDescription,
            FileInfo aSourceFile = null,
            long aStart = -1)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.BlockVectorHeaderExtension, ExpectedSize(aVersionMajor, aVersionMinor) + aDescription.Length)) {
            VersionMajor = aVersionMajor;
            VersionMinor = aVersionMinor;
            DataType = aDataType;
            AddedDate = aAddedDate;
            ModifiedDate = aModifiedDate;
            Duration = aDuration;
            // Names of up to MaxNameLength characters pass this check; longer ones throw before
            // any field is set.
            if (aName.Length > MaxNameLength) {
                throw new ArgumentException($"Name must be less than {MaxNameLength} characters");
            }
            Name = aName;
            Description = aDescription;
        }

        public BlockVectorHeaderExtension(BlockVectorDataType aDataType,
            DateTime aAddedDate,
            DateTime aModifiedDate,
            double aDuration,
            string aName,
            string aDescription,
            FileInfo aSourceFile = null,
            long aStart = -1)
            : this(CurrentVersionMajor, CurrentVersionMinor, aDataType, aAddedDate, aModifiedDate, aDuration, aName, aDescription, aSourceFile, aStart) {
        }

        public BlockVectorHeader BlockVectorHeader {
            get; set;
        }

        public BlockVectorData BlockVectorData {
            get; set;
        }

        public static int ExpectedSize(int aVersionMajor, int aVersionMinor) {
            int vSize = BaseSize;
            // A major version above 1, or any minor version of 1 or more, adds the 8-byte
            // duration. Example: 1.0 gives BaseSize, while 1.1 and 2.0 give BaseSize + 8.
            if (aVersionMajor > 1 || aVersionMinor >= 1) {
                vSize += sizeof(double);
            }
            return vSize;
        }

        public static BlockVectorHeaderExtension Deserialize(int aSize, byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1) {
            Serdes.VerifyCanActOn(aTarget, aOffset, aSize);
            // Checking against BaseSize before reading makes sure the version fields and the fixed
            // fields lie inside the verified range.
            if (aSize < BaseSize) {
                throw new ArgumentOutOfRangeException(nameof(aSize), $"Entry size {aSize} is smaller than the minimum of {BaseSize} bytes");
            }
            unsafe {
                fixed (byte* vSourcePtr = aTarget) {
                    var vCurrentOffset = aOffset;
                    // The duration stays NaN when the stored version has no duration field.
                    var vDuration = Double.NaN;

                    var vVersionMajor = *(ushort*)(vSourcePtr + vCurrentOffset); vCurrentOffset += 2;
                    var vVersionMinor = *(ushort*)(vSourcePtr + vCurrentOffset); vCurrentOffset += 2;
                    var vDataType = (BlockVectorDataType)(*(ushort*)(vSourcePtr + vCurrentOffset)); vCurrentOffset += 2;

                    var vExpectedSize = ExpectedSize(vVersionMajor, vVersionMinor);
                    // The second check uses the stored version, so a 1.1 entry that is too short
                    // for its duration throws instead of reading past its end.
                    if (aSize < vExpectedSize) {
                        throw new ArgumentOutOfRangeException(nameof(aSize), $"Entry size {aSize} is smaller than the {vExpectedSize} bytes required by version {vVersionMajor}.{vVersionMinor}");
                    }

                    var vAddedDate = DateTimeSerialization.DeserializeDateTime(aTarget, vCurrentOffset);
                    vCurrentOffset += DateTimeSerialization.ByteLength;
                    var vModifiedDate = DateTimeSerialization.DeserializeDateTime(aTarget, vCurrentOffset);
                    vCurrentOffset += DateTimeSerialization.ByteLength;

                    if (vVersionMajor > 1 || vVersionMinor >= 1) {
                        vDuration = *(double*)(vSourcePtr + vCurrentOffset);
                        vCurrentOffset += sizeof(double);
                    }

                    // The name always takes its full fixed width in the record; trailing NUL
                    // padding is removed when it is read.
                    var vName = (new string((sbyte*)vSourcePtr, vCurrentOffset, MaxNameLength, Encoding.ASCII)).TrimEnd((char)0);
                    vCurrentOffset += MaxNameLength;

                    // The description is whatever lies past the versioned fixed part, and it is
                    // not trimmed. Example: an aSize of ExpectedSize + 12 gives a 12-character
                    // description.
                    var vDescriptionLength = aSize - ExpectedSize(vVersionMajor, vVersionMinor);
                    var vDescription = (new string((sbyte*)vSourcePtr, vCurrentOffset, vDescriptionLength, Encoding.ASCII));

                    return new BlockVectorHeaderExtension(vVersionMajor, vVersionMinor, vDataType, vAddedDate, vModifiedDate, vDuration, vName, vDescription, aSource, aStart);
                }
            }
        }

        override public void Serialize(byte[] aTarget, int aOffset = 0) {
            Serdes.VerifyCanActOn(aTarget, aOffset, (int)Length);

            // Stream positions count from aOffset, so comparing them with ExpectedSize measures
            // from the start of the entry.
            using (var ms = new MemoryStream(aTarget, aOffset, (int)Length, true)) {
                var sw = new StreamWriter(ms, Encoding.ASCII);
                var bw = new BinaryWriter(ms);
                // BinaryWriter writes the numbers in little-endian order, in the same layout that
                // Deserialize reads.
                bw.Write(VersionMajor);
                bw.Write(VersionMinor);
                bw.Write((ushort)DataType);
                bw.Write(DateTimeSerialization.SerializeDateTime(AddedDate), 0, 14);
                bw.Write(DateTimeSerialization.SerializeDateTime(ModifiedDate), 0, 14);

                if (VersionMajor > 1 || VersionMinor >= 1) {
                    bw.Write(Duration);
                }
                // Both writers share ms, so the binary bytes must be flushed before the
                // StreamWriter appends the name after them.
                bw.Flush();

                // Name fields are 50 bytes long
                sw.Write(Name);
                sw.Flush();
                // Zero-fills the rest of the name field up to ExpectedSize, which Deserialize
                // later trims off.
                while (ms.Position < ExpectedSize(VersionMajor, VersionMinor)) {
                    ms.WriteByte(0);
                }

                // Moves to the description's fixed start, so the description always begins at
                // ExpectedSize.
                ms.Seek(ExpectedSize(VersionMajor, VersionMinor), SeekOrigin.Begin);
                ms.Flush();
                sw.Write(Description);
                sw.Flush();
            }
        }

        /// <summary>
        /// The BlockVectorHeader and BlockVectorData links are not carried over to the clone.
        /// </summary>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
            return new BlockVectorHeaderExtension(VersionMajor, VersionMinor, DataType, AddedDate, ModifiedDate, Duration, Name, Description, aSourceFile, aStart);
        }

        public BlockVectorHeaderExtension Clone(double? aDuration = null) {
            // Keeps the same source and start, and replaces the duration only when a value is
            // given.
            return new BlockVectorHeaderExtension(VersionMajor, VersionMinor, DataType, AddedDate, ModifiedDate, aDuration ?? Duration, Name, Description, SourceFile, Start);
        }

        public override bool Equals(object aObj) {
            if (!base.Equals(aObj)) return false;

            var vOther = (BlockVectorHeaderExtension)aObj;
            if (VersionMajor != vOther.VersionMajor) return false;
            if (VersionMinor != vOther.VersionMinor) return false;
            if (DataType != vOther.DataType) return false;
            if (AddedDate != vOther.AddedDate) return false;
            if (ModifiedDate != vOther.ModifiedDate) return false;
            // NaN durations count as equal, so two entries without a duration field still match.
            if (Duration != vOther.Duration && !(Double.IsNaN(Duration) && Double.IsNaN(vOther.Duration))) {
                return false;
            }

            if (!string.Equals(Name, vOther.Name)) return false;
            if (!string.Equals(Description, vOther.Description)) return false;

            return true;
        }
    }
}
