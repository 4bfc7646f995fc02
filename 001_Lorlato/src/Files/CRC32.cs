using System;
using System.Security.Cryptography;

namespace Lorlato.Files
{
    /// <summary>
    /// The reflected CRC-32 (by default polynomial 0xEDB88320, seed 0xFFFFFFFF, final value inverted).
    /// The hash bytes are the checksum in host byte order.
    /// </summary>
    public sealed class CRC32 : HashAlgorithm
    {
        /// <summary>
        /// The standard reflected polynomial.
        /// </summary>
        public const uint DefaultPolynomial = 0xEDB88320u;

        /// <summary>
        /// The standard seed.
        /// </summary>
        public const uint DefaultSeed = uint.MaxValue;

        private readonly uint[] mrTable;
        private readonly uint   mrSeed;
        private uint            mHash;

        public CRC32(uint aPolynomial = DefaultPolynomial, uint aSeed = DefaultSeed)
        {
            mrTable = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint lEntry = i;
                for (int j = 0; j < 8; j++)
                {
                    lEntry = (lEntry & 1) == 1 ? (lEntry >> 1) ^ aPolynomial : lEntry >> 1;
                }
                mrTable[i] = lEntry;
            }
            mrSeed   = aSeed;
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize() => mHash = mrSeed;

        protected override void HashCore(byte[] aArray, int aStart, int aSize)
        {
            for (int i = aStart; i < aStart + aSize; i++)
            {
                mHash = (mHash >> 8) ^ mrTable[(mHash ^ aArray[i]) & 0xFF];
            }
        }

        protected override byte[] HashFinal() => BitConverter.GetBytes(~mHash);

        /// <summary>
        /// The standard CRC-32 of the whole buffer.
        /// </summary>
        public static uint Compute(byte[] aBuffer) => Compute(aBuffer, DefaultPolynomial, DefaultSeed);

        /// <summary>
        /// The CRC-32 of the whole buffer with the given polynomial and seed.
        /// </summary>
        public static uint Compute(byte[] aBuffer, uint aPolynomial, uint aSeed)
        {
            using (var lCrc = new CRC32(aPolynomial, aSeed))
            {
                return BitConverter.ToUInt32(lCrc.ComputeHash(aBuffer), 0);
            }
        }
    }
}
