/*
 * A tag entry that holds one string key and one string value. Serialization writes the base
 * TagEntry fields first, then the key and the value back to back, padded to a multiple of 4 bytes.
 * Deserialize reads the key, uses its serialized size to find the value, and rebuilds the entry
 * through the private constructor, which keeps the stored creation date. Revise and the clone
 * methods create new entries instead of changing this one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorlato.Files.Tagging
{

    public class KeyValuePairTagEntry : TagEntry
    {
        /// <summary>
        /// Documents the smallest body; Deserialize checks the same 8 bytes before reading the key.
        /// </summary>
        public const int MinSize = 8;
        /// <summary>
        /// Cacluate the size of the deep serialized object
        /// </summary>
        /// <returns></returns>
        public override int Size => base.Size + LocalSize;
        /// <summary>
        /// Serialized size for just this level of the heirarchy
        /// </summary>
        private int LocalSize => SizeOfMembers(Key, Value);

        #region Construction
        /// <summary>
        /// Constructor for deserialization (takes creation date)
        /// </summary>
        private KeyValuePairTagEntry(string aKey, string aValue, TagType aType, DateTime aCreatedDate, Guid? aTagGuid = null, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0)
            : base(aType, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aKey, aValue))
        {
            Key = aKey;
            Value = aValue;
        }

        /// <summary>
        /// Constructor for the common case where we dont want to specify a createion date
        /// </summary>
        public KeyValuePairTagEntry(string aKey, string aValue, Guid? aTagGuid, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0)
            : this(aKey, aValue, TagType.StringDictonaryKeyValuePair, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart)
        {
        }

        /// <summary>
        /// The key and value sizes are added and rounded up to a multiple of 4: sizes 6 and 9 give
        /// (15 + 3) &amp; ~3 = 16.
        /// </summary>
        private static int SizeOfMembers(string aKey, string aValue)
        {
            unsafe
            {
                var lKeySize = aKey.SerializedSize();
                var lValueSize = aValue.SerializedSize();

                return (lKeySize + lValueSize
                    + 3) & ~0x03;
            }
        }

        #endregion

        /// <summary>
        /// Set only by the constructor, so the size computed from the key and value stays valid.
        /// </summary>
        public string Key { get; }
        public string Value { get; }


        #region Managing Tag State
        /// <summary>
        /// Creates a clone of this node in a different file. Inteded for cases where state needs
        /// to be shared between Files
        /// </summary>
        /// <param name="aSourceFile"></param>
        /// <param name="aStart"></param>
        /// <returns></returns>
        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        { 
            // Keeps the type, creation date, guid and revision; only the file and start position
            // change.
            return new KeyValuePairTagEntry(Key, Value, Type, CreationDate, TagGuid, RevisionNumber, aSourceFile, aStart);
        }
        /// <summary>
        /// Clones this object in the same location, but overrides the TagGUID
        /// </summary>
        /// <param name="aRevision"></param>
        /// <returns></returns>
        public override TagEntry CloneToRevision(int aRevision)
        {
            // The start position is not passed, so it falls back to the constructor default of 0.
            return new KeyValuePairTagEntry(Key, Value, Type, CreationDate, TagGuid, aRevision,  SourceFile);
        }

        /// <summary>
        /// Reads Key and Value from the entry, so converting a null entry throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator KeyValuePair<string, string>(KeyValuePairTagEntry aEntry)
        {
            return new KeyValuePair<string, string>(aEntry.Key, aEntry.Value);
        }

        /// <summary>
        /// Unlike the clones, the result gets a fresh creation date and RevisionNumber + 1, while
        /// the guid, file and start position carry over.
        /// </summary>
        public KeyValuePairTagEntry Revise(string aKey, string aValue)
        {
            return new KeyValuePairTagEntry(aKey, aValue, TagGuid, RevisionNumber+1, SourceFile, Start);
        }
        #endregion

        public override string ToString()
        {
            return base.ToString()+ ", Key: " + Key + ", Value: " + Value;
        }

        public override bool Equals(object aObj)
        {
            var other = aObj as KeyValuePairTagEntry;

            if (other.IsNull())
                return false;
            // Size depends only on the key and value lengths, so a mismatch rules the pair out
            // before any string comparison.
            if (other.Size != Size)
                return false;

            return (Value.Equals(other.Value) && Key.Equals(other.Key) && base.Equals(aObj));
        }

        #region Serialization

        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            // The key begins right after the base fields.
            var sumOffset = base.Size + aOffset;
            Serdes.VerifyCanActOn(aTarget, sumOffset, LocalSize);

            fixed (byte* bufferPointer = aTarget)
            {
                #region Xsum
                // Each call returns the bytes it wrote, so the value starts directly after the key
                // with no gap; Deserialize relies on this.
                sumOffset += StringSerDesExtensions.Serialize(Key, aTarget, sumOffset);
                sumOffset += StringSerDesExtensions.Serialize(Value, aTarget, sumOffset);
                #endregion
                // Pads from the end of the value up to aOffset + Size.
                TagEntry.AddPadding(sumOffset, aOffset+Size, bufferPointer);
            }
        }

        internal static unsafe KeyValuePairTagEntry Deserialize(TagType aType, DateTime aCreationDate,Guid aGuid, int aRevisionNumber, byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo aSource = null, long aStart = -1L)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, 8);

            int lOffset = aOffset;
            var lKeyString = StringSerDesExtensions.Deserialize(aTarget, lOffset);
            // The value's offset is found from the key's serialized size, the same amount
            // Serialize advanced by.
            var lValueString = StringSerDesExtensions.Deserialize(aTarget, lOffset + lKeyString.SerializedSize());

            // Passing the stored creation date keeps it from being replaced with DateTime.Now.
            return new KeyValuePairTagEntry(lKeyString, lValueString, aType, aCreationDate, aGuid, aRevisionNumber, aSource, aStart);
        }

        #endregion
    }
}
