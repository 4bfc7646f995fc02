using System;
using System.Linq;
using System.Security.Cryptography;

namespace Lorlato.Files
{
    /// <summary>
    /// Assigns extension methods to object in the System.Byte[] namespace.
    /// </summary>
    static class ByteArrayExtensions
    {
        /// <summary>
        /// Derives a deterministic Guid from the MD5 of a byte range, so equal bytes always give
        /// the same Guid.
        /// </summary>
        public static Guid ToGuid(this byte[] aBytes, int aOffset=0, int aCount=0)
        {
            //
            // guarantee we will create a hash for AT LEAST the bytes in the array (in the event that the count/offset is incorrect).
            //
            var aActualCount  = aCount == 0 ? aBytes.Count() - aOffset : aCount;

            // A count of 0 means "to the end". A range that falls outside the array falls back to
            // hashing the whole array rather than throwing.
            if (aActualCount < 0 || (aActualCount+aOffset) > aBytes.Count())
            {
                aActualCount = aBytes.Count();
                aOffset      = 0;
            }

            using (var aHasher = MD5.Create())
            {
                var aHash = aHasher.ComputeHash(aBytes, aOffset, aActualCount);
                // Byte 6 always gets high nibble 3 and byte 8 gets top bits 10, the version and
                // variant bit pattern of a name-based MD5 UUID.
                aHash[6] &= 0x0F;
                aHash[6] |= 0x30;

                aHash[8] &= 0xBF;
                aHash[8] |= 0x80;
                return new Guid(aHash);
            }
        }
    }
}
