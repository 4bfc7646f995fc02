using System;

namespace Lorlato.Files
{
    /// <summary>
    /// Indicates that a checksum read from data did not match the expected checksum.
    /// </summary>
    /// <typeparam name="tChecksm">The type of the checksum.</typeparam>
    public class BadChecksumException<tChecksm> : Exception
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="aLocation">Describes where the checksum was checked.</param>
        /// <param name="aExpected">The checksum that was expected.</param>
        /// <param name="aReceived">The checksum that was received.</param>
        public BadChecksumException(string aLocation, tChecksm aExpected, tChecksm aReceived)
            : base($"Incorrect checksum in {aLocation}. Expected: {aExpected}, Received: {aReceived}")
        {
        }
    } // class BadChecksumException
} // namespace Lorlato.Files
