using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Lorlato.Files
{
    /// <summary>
    /// A class containing a <see cref="SourceFile" />, <see cref="Start" /> and <see cref="Length" /> (indicating the start and length of bytes within the source file stream that are consumed by the type).  To the extent possible, this class mimics a <see cref="FileInfo" />.
    /// </summary>
    /// <remarks>
    /// To reduce memory overhead, comparisons using this class and <see cref="IDataRegion" />'s are done by
    /// hash code.  <see cref="IDataRegion.Start" /> and <see cref="IDataRegion.Length" /> are used to
    /// compute the hash.
    /// </remarks>
    public abstract class FileDataBlock : IDataRegion, IEquatable<IDataRegion>
    {
        /// <summary>
        /// The value of <see cref="Start" /> indicating that the start within the source file is unknown.
        /// </summary>
        public const long UnknownStart = -1;

        /// <summary>
        /// Byte lengths of the fields that serializers step over.
        /// </summary>
        protected const int LengthOfAUInt16 = sizeof(ushort);
        protected const int LengthOfAnInt32 = sizeof(int);
        protected const int LengthOfAnInt64 = sizeof(long);

        /// <summary>
        /// The <see cref="System.IO.FileInfo" /> that is the source file containing <see cref="Start" /> with <see cref="Length" /> bytes " consumed by" this block.
        /// 
        /// Equals null if unknown.
        /// </summary>
        private readonly FileInfo mrSourceFile;

        /// <summary>
        /// The byte offset that the data consumed by this block starts.  By convention, the data block will
        /// occupy this byte, as counted from 0, until <see cref="Start" /> + <see cref="Length" /> - 1 bytes.
        /// </summary>
        private readonly long     mrStart;

        /// <summary>
        /// The number of bytes in the source file consumed by this <see cref="FileDataBlock" />,
        /// starting from <see cref="Start" />.
        /// </summary>
        private readonly long     mrLength;

        /// <summary>
        /// The hash code corresponding to <see cref="SourceFile" />, <see cref="Start" /> and
        /// <see cref="Length" />.
        /// </summary>
        private readonly int      mrHashId;

        /// <summary>
        /// A string (unchanged from construction) pointing at the <see cref="SourceFile" />.
        /// </summary>
        private readonly string   mrSourceFileName;

        /// <summary>
        /// Generates a clone of this type without changing it.  This new block onlyl differs in <see cref="FileInfo" /> and
        /// <see cref="Start" /> members.
        /// </summary>
        /// <param name="aSourceFile">The <see cref="FileInfo" /> for the new block.</param>
        /// <param name="aStart">The <see cref="Start" /> for the new block.</param>
        /// <returns>A new <see cref="FileDataBlock" />.</returns>
        public abstract FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart);

        /// <summary>
        /// Serializes this type into the array.
        /// </summary>
        /// <param name="aTarget">The array to write into.</param>
        /// <param name="aOffset">The position in the array to start writing at.</param>
        public abstract void Serialize(byte[] aTarget, int aOffset=0);

        /// <summary>
        /// Constructor for internal use.
        /// </summary>
        /// <param name="aSourceFile">The <see cref="FileInfo" /> for the source file.</param>
        /// <param name="aStart">The <see cref="Start" /> of this block.</param>
        /// <param name="aLength">The <see cref="Length" /> of this block.</param>  
        protected FileDataBlock(FileInfo aSourceFile, long aStart, long aLength)
        {
            // The hash is fixed here and never recomputed. It mixes the full path (empty when
            // the source file is unknown), Start and Length, the same values Equals compares.
            mrSourceFile     = aSourceFile;
            // The full path is captured once, and Equals compares this string rather than the
            // FileInfo.
            mrSourceFileName = (aSourceFile.IsNull()) ? string.Empty
                          : aSourceFile.FullName;
            mrStart          = aStart;
            mrLength         = aLength;
            //
            // pre-hash
            //
            mrHashId = GenerateHashCode(mrSourceFileName, Start, Length);
        }
        /// <summary>
        /// Takes a ready-made hash, so a key built from an existing block keeps that block's hash
        /// exactly.
        /// </summary>
        private FileDataBlock(FileInfo aSourceFile, long aStart, long aLength, int aHash)
        {
            mrSourceFile     = aSourceFile;
            mrSourceFileName = (ObjectExtensions.IsNull(aSourceFile)) ? string.Empty
                          : aSourceFile.FullName;
            mrStart          = aStart;
            mrLength         = aLength;
            //
            // pre-hash
            //
            mrHashId = aHash;
        }
        /// <summary>
        /// We need an alternate constructor to work around the C# limitations requiring calling a visible type.
        /// 
        /// Internal (rather than protected internal) visibility is also better aligned with the intended use of DummyHash.
        /// </summary>
        /// <param name="aSourceFile"></param>
        /// <param name="aStart"></param>
        /// <param name="aLength"></param>
        /// <returns></returns>
        internal static FileDataBlock GetHashForDataBlock(FileInfo aSourceFile, long aStart, long aLength)
        {
            // The returned block has IsLive false and serves only as a lookup key. Cloning or
            // serializing it throws.
            return new DummyHash(aSourceFile, aStart, aLength);
        }

        /// <summary>
        /// Custom hashing implementation is significantly fast, and avoids terrible behavior of <see cref="FileInfo" /> (or derivative <see cref="System.IO.FileInfo" /> implementations).
        /// </summary>
        /// <param name="aPath"></param>
        /// <param name="aLong1"></param>
        /// <param name="aLong2"></param>
        /// <returns></returns>
        public int GenerateHashCode(string aPath, long aLong1, long aLong2)
        {
            unchecked
            {
                // Mixes aLong1, aLong2 and the path using multiply-by-397 and XOR, and unchecked
                // lets the result wrap. A null path contributes 0.
                var aResult = aLong1.GetHashCode();
                    aResult *= 397;
                    aResult ^= aLong2.GetHashCode();
                    aResult *= 397;
                    aResult ^= (aPath.IsNotNull() ? aPath.GetHashCode() : 0);
                return aResult;
            }
        }

        /// <summary>
        /// A description of this block, including name, path and length will be correct, and identifying metadata may be correct, depending
        /// on the class' defeinition.
        /// 
        /// Missing components are indicated plainly (to the extent possible): for example, unknown means that name will be "0x0000ABCD" (hash code) rather than something more sensible.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Without a source file, the name shown is this object's identity hash in hex.
            return $"{(IsSourceFileUnknown ? $"0x{base.GetHashCode():X8}" : SourceFile.Name)}" +
                   $"::0x{mrHashId:X8}: {(IsLive ? GetType().ToString() : "Hash for block")} of length {Length}" +
                   $"{(IsStartUnknown ? string.Empty : $" starting at {Start}")}";
        }

        /// <summary>
        /// Checks that the file that this block was generated for is unknown.
        /// </summary>
        public bool IsSourceFileUnknown => SourceFile.IsNull();

        /// <summary>
        /// Checks that the starting location of this block is unknown.
        /// </summary>
        public bool IsStartUnknown => Start == UnknownStart;

        /// <summary>
        /// Internal use only: used to prevent the need for chunked comparisons.
        /// </summary>
        internal virtual bool IsLive => true;

        /// <summary>
        /// Checks that the length of this block is unknown.
        /// </summary>
        public bool IsLengthUnknown => Length == -1;

        /// <summary>
        /// Preserves the <see cref="IDataRegion.Start" /> of the backing type.
        /// </summary>
        public long        Start => mrStart;

        /// <summary>
        /// Preserves the <see cref="IDataRegion.Length" /> of the backing type.
        /// </summary>
        public long       Length => mrLength;
        /// <summary>
        /// This is the same value as EntryRecord.StillAppendingLength, the all-ones 56-bit length.
        /// </summary>
        public bool    IsAppending => Length == 0xFFFFFFFFFFFFFF;

        /// <summary>
        /// Preserves the <see cref="IDataRegion.SourceFile" /> of the backing type.
        /// </summary>
        public FileInfo SourceFile => mrSourceFile;
 
        #region Hashing
        /// <summary>
        /// Checks with another <see cref="IDataRegion" /> based on <see cref="SourceFile" />, <see cref="Start" /> and
        /// <see cref="Length" />.
        /// </summary>
        /// <param name="aOther">The object to be examined vs. for equality.
        /// 
        /// If <paramref name="aOther" /> is a <see cref="FileDataBlock" />, then calls that type's <see cref="Object.Equals(object)" />.  Otherwise, direct comparisons are performed.</param>
        /// <returns>
        /// <c>true</c> if the source file names elementwise equal, and the start and length match, <c>false</c> otherwise.
        /// </returns>
        bool IEquatable<IDataRegion>.Equals(IDataRegion aOther)
        {
            // Regions that are not FileDataBlocks match on Start and Length only, and their source
            // file is not compared.
            if (aOther.IsNull()) return false;

            // FileDataBlocks go through Equals(object), which also compares the source file.
            if (aOther as FileDataBlock != null) return Equals(aOther);

            if (aOther.Start != Start) return false;

            if (aOther.Length != Length) return false;

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object aObj)
        {
            // The as cast yields null for objects that are not FileDataBlocks, and those then
            // compare unequal.
            var aOther = aObj as FileDataBlock;

            //
            // null is never equal:
            //
            if (aOther.IsNull()) return false;

            //
            // inequality shortcuts:
            //
            if (aOther.IsSourceFileUnknown ^ IsSourceFileUnknown) { return false; }

            // Start and Length are compared before the path string.
            if (aOther.Start               != Start) { return false; }

            if (aOther.Length              != Length) { return false; }

            //
            // deeper check (rarely needed)
            //
            if (aOther.IsSourceFileUnknown && IsSourceFileUnknown) { return true; }

            // This is an ordinal, case-sensitive comparison of the full paths captured at
            // construction, so paths that differ only in case make different blocks.
            if (aOther.mrSourceFileName.Equals(mrSourceFileName))  { return true; }

            return false;
        }


        /// <summary>
        /// Obtains a hash code describing this block (these are generated upfront, and then the hash
        /// code is reused).
        /// </summary>
        /// <returns>A hash code that may be used to refer to this block for the duration that it exists.</returns>
        public sealed override int GetHashCode() => mrHashId;

        /// <summary>
        /// Creates a hash key for this <see cref="FileDataBlock" /> that keeps track of the ORIGINAL hashcode
        /// (but always references the same SourceFile reference).
        /// </summary>
        internal FileDataBlock WorkingSetHashKey => new DummyHash(SourceFile, Start, Length, mrHashId);
        #endregion Hashing

        /// <summary>
        /// Cast operator (only legal explicitly) converts something to a <see cref="T:byte[]" />.
        /// </summary>
        /// <remarks>
        /// The conversion done is equivalent to <see cref="Serialize(Byte[], int)" />.
        /// </remarks>
        public static explicit operator byte[] (FileDataBlock aEntry)
        {
            // The buffer is exactly Length bytes, and Serialize fills it from offset 0.
            var aResult = new byte[aEntry.Length];
            aEntry.Serialize(aResult);
            return aResult;
        }

        /// <summary>
        /// A version of <see cref="FileDataBlock"/> used only for
        /// <see cref="FileDataBlock.WorkingSetHashKey">working set hashing</see> where clones of the underlying data are
        /// not an issue.
        /// 
        /// <list type="number">
        /// <item>IsLive is false, indicating that SourceFile cannot be cloned as it is only
        /// created at the point that it is added to the working set.</item>
        /// <item>The hashing code that a clone receives is identical to this type (the key never
        /// changes).</item>
        /// </list>
        /// </summary>
        sealed class DummyHash : FileDataBlock
        {
            /// <summary>
            /// Computes a fresh hash in the same way as any other block.
            /// </summary>
            internal DummyHash(FileInfo aSourceFile, long aStart, long aLength) : base(aSourceFile, aStart, aLength) { }
            /// <summary>
            /// Reuses the hash of the block it stands for, so the key lands in the same bucket as
            /// that block in hashed collections.
            /// </summary>
            internal DummyHash(FileInfo aSourceFile, long aStart, long aLength, int aHash) : base(aSourceFile, aStart, aLength, aHash) { }
            /// <summary>
            /// Marks the block as a key only, and ToString then reports it as "Hash for block".
            /// </summary>
            internal override bool IsLive => false;
            public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) => throw new InvalidOperationException("This object is provided for hashing only!");
            public override void Serialize(byte[] aTarget, int aOffset=0)                       => throw new InvalidOperationException("This object is provided for hashing only!");
        } // class DummyHash

    } // class FileDataBlock
} // namespace Lorlato.Files
