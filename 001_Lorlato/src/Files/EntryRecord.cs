using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorlato.Files
{
    /// <summary>
    /// A descriptor for a contiguous chunk of data whose offset can be obtained by repeatedly summing the
    /// lengths of all previous records in a file.
    /// 
    /// An EntryRecord essentially serves a dual purpose as both framing and a type descriptor for the associated
    /// bytes (which would otherwise have no parseable meaning).
    /// 
    /// The data associated with an EntryRecord is an <see cref="Entry" /> of a type defined by
    /// <see cref="ParserID" />.
    /// 
    /// EntryRecords are always sizeof(ulong) bytes, with most significant bits defined to represent the parse type.
    /// 
    /// For details on framing, see: <see cref="Entry" />, <see cref="Scratch" />
    /// </summary>
    unsafe public struct EntryRecord
    {
        /// <summary>
        /// This constant represents the length of EntryRecord in bytes (and should always be sizeof(ulong)).
        /// </summary>
        public const int   Size                     = sizeof(ulong);

        /// <summary>
        /// Special <see cref="Length"/> that indicates that the EntryRecord is last and that additional data should be appended to it.
        /// </summary>
        public const long  StillAppendingLength     = 0xFFFFFFFFFFFFFF;

        /// <summary>
        /// The maximum length that payload associated with this EntryRecord may have.
        /// </summary>
        public const long  MaxLength                = StillAppendingLength-1;

        /// <summary>
        /// The mimimum length that the payload associated with this EntryRecord may have.
        /// </summary>
        public const long  MinLength                = 0;

        /// <summary>
        /// In the packed 64-bit word, the parser ID sits in the top 8 bits and the length in the
        /// low 56 bits.
        /// </summary>
        private const int  mcLengthShift = 56;
        /// <summary>
        /// The mask is 0x00FFFFFFFFFFFFFF, the same value as StillAppendingLength, so that marker
        /// is an all-ones length field.
        /// </summary>
        private const ulong mcLengthMask  = (1ul << (mcLengthShift)) - 1;

        /// <summary>
        /// All values defined for <see cref="EntryRecordID" />.
        /// </summary>
        private static readonly HashSet<EntryRecordID> msrKnownRecordIDs = new HashSet<EntryRecordID>(Enum.GetValues(typeof(EntryRecordID)).Cast<EntryRecordID>());

        /// <summary>
        /// Event indicating that the <see cref="EntryRecord" /> type distinguishing byte did not correspond to a known <see cref="EntryRecordID" />, and will be substituted as a <see cref="EntryRecordID.Skip" />.
        /// 
        /// As the byte is not known, we must just skip it!
        /// </summary>
        public static event Action<byte> UnknownRecordEncountered;
        /// <summary>
        /// Raised only when there is at least one subscriber. Handlers see the raw byte before it
        /// is replaced by Skip.
        /// </summary>
        private static void OnUnknownRecordEncountered(byte aId)
        {
            if (UnknownRecordEncountered.IsNotNull()) UnknownRecordEncountered.Invoke(aId);
        }

        /// <summary>
        /// Indicates what <see cref="EntryRecordID" /> defines the <see cref="Length" /> bytes whose offset is defined by the sum of the <see cref="Length" /> of all previous <see cref="EntryRecord" />s.
        /// </summary>
        public readonly EntryRecordID ParserID;

        /// <summary>
        /// Indicates how many bytes the data defined by this <see cref="EntryRecord"/> is (including the bytes of this <see cref="EntryRecord"/> itself).
        /// </summary>
        public readonly long Length;

        /// <summary>
        /// Standard constructor for <see cref="EntryRecord" /> that binds values into read-only fields.
        /// </summary>
        /// <param name="aParserID">Value for <see cref="ParserID" />.</param>
        /// <param name="aLength">Value for <see cref="Length" />.</param>
        public EntryRecord(EntryRecordID aParserID, long aLength)
        {
            //
            // bind and verify
            //
            if (!msrKnownRecordIDs.Contains(aParserID))
            {
                //
                // if we are skipping something we don't know, we can't do much else (such as validate the record).
                //
                OnUnknownRecordEncountered((byte)aParserID);
                // Mapping unknown IDs to Skip keeps Length usable as framing, so a reader can step
                // past the payload to the next record.
                ParserID = EntryRecordID.Skip;
            }
            else
            {
                ParserID = aParserID;
            }
            Length = aLength;
            // Runs after both fields are set, because the length rule depends on ParserID.
            Validate();
        }

        /// <summary>
        /// 'Deserialization' constructor (pass by value makes deserialization before bit test a no-op).
        /// </summary>
        /// <param name="aData">The serialized version of this type (or at least a pointer to it).</param>
        /// <param name="aOffset">An offset to begin parsing from.</param>
        private EntryRecord(byte[] aData, long aOffset=0)
        {
            // Bounds are checked before the read, because the pointer read itself is unchecked.
            if (aOffset < 0 || aOffset + Size > aData.LongLength)
            {
                throw new IndexOutOfRangeException();
            }

            fixed (byte* aDataWindow = aData)
            {
                byte* aStart = aDataWindow + aOffset;
                // The literal equals mcLengthMask, so the low 56 bits become the length.
                var aRawLength  = (0xFFFFFFFFFFFFFF) & (*(ulong*)aStart);
                // The top byte is taken as the parser ID.
                var aRawPType   = (EntryRecordID)(byte)((*(ulong*)aStart) >> mcLengthShift);

                Length = (long)aRawLength;

                if (!msrKnownRecordIDs.Contains(aRawPType))
                {
                    //
                    // if we are skipping something we don't know, we can't do much else (such as validate the record).
                    //
                    OnUnknownRecordEncountered((byte)aRawPType);
                    ParserID = EntryRecordID.Skip;
                }
                else
                {
                    ParserID = aRawPType;
                }
            }
            Validate();
        }
        internal EntryRecord(byte* aData) : this((ulong*)aData) { }
        /// <summary>
        /// Decodes the packed word, then goes through the public constructor, so unknown IDs and
        /// out-of-range lengths get the same handling as there.
        /// </summary>
        internal EntryRecord(ulong* aData)
            : this((EntryRecordID)(byte)(0xFF & (*aData >> (mcLengthShift))), (long)(mcLengthMask & (*aData))) { }

        /// <summary>
        /// Validates the <see cref="Length" /> and <see cref="ParserID" /> of this record.
        /// </summary>
        void Validate()
        {
            // Valid lengths run from 0 to MaxLength. The single value above that,
            // StillAppendingLength, is accepted only on BlockVectorData records, and any other
            // record carrying it throws.
            if (Length < MinLength || Length > MaxLength)
            {
                //
                // The only exception to the rule: we allow this specific record!
                //
                if (ParserID == EntryRecordID.BlockVectorData && Length == StillAppendingLength)
                {
                    //
                    // allow this event!
                    //
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Invalid Length");
                }
            }
            if (!msrKnownRecordIDs.Contains(ParserID))
            {
                throw new ArgumentOutOfRangeException("Invalid ID");
            }
            // Terminate records carry no payload, so only length 0 is accepted.
            if (ParserID == EntryRecordID.Terminate && Length != 0)
            {
                throw new ArgumentException("Terminate records MUST have Length 0");
            }
        }

        #region Operators
        public static explicit operator EntryRecord(ulong aUlong)
        {
            //
            // this construction avoids performing validation twice.
            //
            return new EntryRecord(&aUlong);
        }
        public static explicit operator ulong(EntryRecord aRecord)
        {
            // Puts the ID in the top byte and the length in the low 56 bits. Validation caps
            // Length at StillAppendingLength, so the length never spills into the ID byte. For
            // example, an ID byte of 5 with length 64 packs to 0x0500000000000040.
            return ((ulong)aRecord.ParserID) << mcLengthShift
                    |
                    (ulong)aRecord.Length;
        }
        #endregion Operators

        #region Serdes
        /// <summary>
        /// Fixed length for a serialized <see cref="EntryRecord"/>.
        /// </summary>
        public int  ByteSize => Size;

        /// <summary>
        /// Writes this record to <paramref name="aTarget"/>.
        /// </summary>
        /// <param name="aTarget">An stream that will serialize this data (no return is more helpful).</param>
        public void Serialize(BinaryWriter aTarget) => aTarget.Write((ulong)this);

        /// <summary>
        /// Writes this record to a given location in the specified buffer.  Does not change the preexisting size.
        /// 
        /// </summary>
        /// <param name="aTarget">The buffer to write to.</param>
        /// <param name="aOffset">The location in the buffer to write to.</param>
        public void Serialize(byte[] aTarget, long aOffset)
        {
            // Bounds are checked first, because the pointer write below is unchecked.
            if (aOffset < 0 || aOffset + Size > aTarget.LongLength)
            {
                throw new IndexOutOfRangeException();
            }
            // The pointer write uses host byte order, whereas the BinaryWriter overload always
            // writes little-endian.
            fixed (byte* aTargetWindow = aTarget)
            {
                (*(ulong*)(aTargetWindow + aOffset)) = (ulong)this;
            }
        }

        /// <summary>
        /// Serializes an array of <see cref="EntryRecord" /> to a new array.
        /// </summary>
        /// <param name="aVector">The array to serialize.</param>
        /// <returns>The serialized version of the array.</returns>
        public static byte[] Serialize(EntryRecord[] aVector)
        {
            // Each record takes 8 bytes, so an empty array gives an empty buffer.
            var Result = new byte[aVector.Length * Size];

            Serialize(aVector, Result);
            return Result;
        }

        /// <summary>
        /// Serializes an array of <see cref="EntryRecord"/> to a specified buffer at a specified position.
        /// 
        /// NOTE: We would otherwise like to verify that this array is the only thing that follows the end of the final
        /// record.  This is not possible as the layered interface relies upon the ability for an <see cref="EntryRecord" />
        /// to become implicitly 'finalized' as data is appended.
        /// </summary>
        /// <returns>The number of bytes written to the array.</returns>
        public static int Serialize(EntryRecord[] aVector, byte[] aTarget, long aOffset=0)
        {
            // Computed in long so a large record count cannot overflow before the bounds check.
            var aLength = ((long)aVector.Length) * Size;

            // The whole run is checked once here, and each per-record Serialize checks its own 8
            // bytes again.
            Serdes.VerifyCanActOn(aTarget, aOffset, aLength);

            int MaxCount = aVector.Length;
            var aIndex  = aOffset;

            for (int i = 0; i < MaxCount; i++)
            {
                    aVector[i].Serialize(aTarget, aIndex);
                    aIndex += Size;
            }

            // The return value is 8 times the record count.
            return (int)aLength;
        }

        /// <summary>
        /// Reads bytes to create a new <see cref="EntryRecord"/>, and syntax checks.
        /// </summary>
        /// <param name="aTarget">A reader positioned at a serialized <see cref="EntryRecord"/> (of at least length <see cref="Size"/>).</param>
        /// <returns>A new instance of EntryRecord.</returns>
        public static EntryRecord Deserialize(BinaryReader aTarget) => (EntryRecord)aTarget.ReadUInt64();

        /// <summary>
        /// Reads bytes to create a new <see cref="EntryRecord"/>, and syntax checks.
        /// </summary>
        /// <param name="aData">A serialized byte array (of at least length <paramref name="aOffset"/> + <see cref="Size"/>, which will be interpretted as an <see cref="EntryRecord"/>.</param>
        /// <param name="aOffset">The offset into <paramref name="aData"/> to start deserialization from.</param>
        /// <returns>A new instance of EntryRecord.</returns>
        public static EntryRecord   Deserialize(byte[] aData, long aOffset=0) => new EntryRecord(aData, aOffset);

        /// <summary>
        /// Deserializes an array of EntryRecord.  If <paramref name="aCount"/> is unknown, and the storage space is known, can be calculated as
        /// aTarget.Length / <see cref="Size"/>.
        /// 
        /// Ensures that every <see cref="EntryRecordID" /> is valid.
        /// </summary>
        /// <param name="aData">The raw array to deserialize into <see cref="EntryRecord"/> instances.</param>
        /// <param name="aCount">The number of <see cref="EntryRecord"/> instances to attempt to deserialize.</param>
        /// <param name="aOffset">The byte offset in <paramref name="aData"/> to start parsing from.</param>
        /// <returns>The sequentially deserialized records, in forward order.</returns>
        public static EntryRecord[] Deserialize(byte[] aData, int aCount=1, long aOffset=0)
        {
            // A negative count makes this allocation throw OverflowException. A zero count returns
            // an empty array without touching aData.
            var aResult = new EntryRecord[aCount];

            long aIndex = aOffset;

            for (int i = 0; i < aCount; i++)
            {
                // Each record is bounds-checked and validated in turn, so one bad record throws
                // and the records already read are discarded.
                aResult[i] = new EntryRecord(aData, aIndex);
                aIndex   += Size;
            }

            return aResult;
        }

        /// <summary>
        /// Checks that <see cref="EntryRecordID"/> corresponds to a class that supports deserialization (we do not support serialization
        /// of arbitrary or unknown known classes).
        /// </summary>
        public bool CanDeserializeTarget => ParserID.GetCanDeserialize();
        #endregion Serdes

        /// <summary>
        /// Ignores UnknownRecordEncountered.
        /// </summary>
        /// <param name="aObj"></param>
        /// <returns></returns>
        public override bool Equals(object aObj)
        {

            // Null, or a boxed value of any other type, is never equal.
            if (aObj == null || GetType() != aObj.GetType())
            {
                return false;
            }

            // Compares the packed words, so ID and length must both match. Unknown IDs are already
            // stored as Skip, so two records with different unknown ID bytes and the same length
            // compare equal.
            return (ulong)this == (ulong)((EntryRecord)aObj);
        }

        /// <summary>
        /// Two null arrays are equal. One null and one non-null, or arrays of different lengths,
        /// are not. Otherwise records are compared pairwise in order.
        /// </summary>
        public static bool AreEqual(EntryRecord[] aLhs, EntryRecord[] aRhs)
        {
            if (ReferenceEquals(aLhs, aRhs))
            {
                return true;
            }
            if (ReferenceEquals(aLhs, null) || ReferenceEquals(aRhs, null) || aLhs.Length != aRhs.Length)
            {
                return false;
            }

            for (int i = 0; i < aLhs.Length; i++)
            {
                if (!aLhs[i].Equals(aRhs[i]))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Hashes the same packed word that Equals compares, which keeps the two consistent.
        /// </summary>
        public override int GetHashCode() => ((ulong)this).GetHashCode();

        public override string ToString()
        {
            switch (ParserID)
            {
                case EntryRecordID.Terminate:
                        return EntryRecordID.Terminate.ToString();
                case EntryRecordID.Skip:
                        return $"EntryRecord for {Length} skipped bytes";
                default:
                        return $"EntryRecord for {Length} bytes of {ParserID}";
            }
        }
    } // struct EntryRecord
} // namespace Lorlato.Files
