using System;
using System.IO;
using System.Linq;

namespace Lorlato.Files
{
    /// <summary>
    /// Utility class for dealing with DateTime Serialization
    /// </summary>
    public static partial class DateTimeSerialization
    {
        /// <summary>
        /// Defines the length of a serialized <see cref="DateTime" />
        /// </summary>
        public const int Size = 14;

        /// <summary>
        /// The length of a serialized <see cref="DateTime" />, as the block vector headers name it.
        /// </summary>
        public const int ByteLength = Size;

        /// <summary>
        /// The length of a serialized <see cref="DateTime" />, as the block vector metadata names it.
        /// </summary>
        public const int SpecifiedKindBinaryLength = Size;

        /// <summary>
        /// Serializes year, month, day, hour, minute, second and millisecond as seven 16-bit fields in host byte order;
        /// the inverse of <see cref="DeserializeDateTime" />.
        /// </summary>
        /// <param name="aDateTime">The <see cref="DateTime" /> to serialize.</param>
        /// <returns>A byte buffer of length <see cref="Size" />.</returns>
        unsafe public static byte[] SerializeDateTime(DateTime aDateTime)
        {
            var aResult = new byte[Size];
            fixed (byte* aWindow = aResult)
            {
                var aCast = (short*)aWindow;
                aCast[0] = (short)aDateTime.Year;
                aCast[1] = (short)aDateTime.Month;
                aCast[2] = (short)aDateTime.Day;
                aCast[3] = (short)aDateTime.Hour;
                aCast[4] = (short)aDateTime.Minute;
                aCast[5] = (short)aDateTime.Second;
                aCast[6] = (short)aDateTime.Millisecond;
            }
            return aResult;
        }

        /// <summary>
        /// Given serialized year, month, day, hour, minute, second and millisecond values, we construct a DateTime.
        /// </summary>
        /// <param name="aDateTime">A byte buffer of length <see cref="Size" />.</param>
        /// <param name="aOffset">The position in <paramref name="aDateTime" /> to start deserializing from.</param>
        /// <returns></returns>
        unsafe public static DateTime DeserializeDateTime(this byte[] aDateTime, int aOffset=0)
        {
            // Size is 14 bytes, which is seven 16-bit fields starting at the offset.
            Serdes.VerifyCanActOn(aDateTime, aOffset, Size);

            byte[] aInput = aDateTime;
            fixed (byte*  aDateTimeWindow = aInput)
            {
                // Fields are read in host byte order as year, month, day, hour, minute, second and
                // millisecond.
                var aCast = (short*)(aDateTimeWindow + aOffset);

                try
                {
                    var Year    = *aCast;
                    var Month   = aCast[1];
                    var Day     = aCast[2];
                    var Hour    = aCast[3];
                    var Minute  = aCast[4];
                    var Second  = aCast[5];
                    var Ms      = aCast[6];
                    // Out-of-range fields, such as month 13 or millisecond 1000, make this
                    // constructor throw. The catch below rewraps that as InvalidDataException.
                    var aResult = new DateTime(Year, Month, Day, Hour, Minute, Second, Ms);

                    return aResult;
                }
                catch (Exception aCause)
                {
                    // The dump lists the whole buffer, not only the 14 bytes at the offset.
                    var aInputString = aInput.IsNull() ? "(Null Data)"
                                       : string.Join(", ", aInput.Select(a => string.Format("0x{0:X}", a)));

                    throw new InvalidDataException("Could not read DateTime from (" + aInputString + ")", aCause);
                } // try / catch
            } // fixed (...*)
        } // method: DeserializeDateTime

        /// <summary>
        /// Gets the current local DateTime that has been rounded for roundtripping back into and out of this serialization method.
        /// </summary>
        public static DateTime Now => RoundforRoundtrip(DateTime.Now);

        /// <summary>
        /// Rounds DateTime off for serialization in this format.
        /// </summary>
        /// <param name="aDateTime">The <see cref="DateTime" /> to round.</param>
        /// <returns>The truncated <paramref name="aDateTime" />.</returns>
        public static DateTime RoundforRoundtrip(DateTime aDateTime)
        {
            // Drops ticks below one millisecond, so the value survives a write and read unchanged.
            // For example, 12:00:00.1234567 becomes 12:00:00.123. The result has
            // DateTimeKind.Unspecified whatever the input's Kind.
            var aResult = new DateTime(
                    aDateTime.Year,
                    aDateTime.Month,
                    aDateTime.Day,
                    aDateTime.Hour,
                    aDateTime.Minute,
                    aDateTime.Second,
                    aDateTime.Millisecond
                );

            return aResult;
        }
        /// <summary>
        /// Masking with 0xFF00 leaves only 0, 256, 512 or 768 out of the 0 to 999 millisecond
        /// range. For example, 999 becomes 768 and 255 becomes 0. Kind becomes Unspecified, as in
        /// RoundforRoundtrip.
        /// </summary>
        public static DateTime RoundDate(DateTime aDateTime)
        {
            var aResult = new DateTime(
                    aDateTime.Year,
                    aDateTime.Month,
                    aDateTime.Day,
                    aDateTime.Hour,
                    aDateTime.Minute,
                    aDateTime.Second,
                    aDateTime.Millisecond & 0xFF00
                );

            return aResult;
        }

        /// <summary>
        /// Reads up to <see cref="Size" /> bytes and deserializes as a <see cref="DateTime" />.
        /// </summary>
        /// <param name="aReader">The reader to read from.</param>
        /// <returns>A <see cref="DateTime" /></returns>
        public static DateTime ReadDateTime(BinaryReader aReader)
        {
            // At the end of the stream ReadBytes returns fewer than Size bytes, and the length
            // check in DeserializeDateTime then applies to that short buffer.
            return DeserializeDateTime(aReader.ReadBytes(Size));
        }

        /// <summary>
        /// Serializes <paramref name="aDateTime" /> as a DateTime and writes <see cref="Size" /> bytes to <paramref name="aWriter" />.
        /// </summary>
        /// <param name="aDateTime">The <see cref="DateTime" /> to serialize.</param>
        /// <param name="aWriter">The writer to write to.</param>
        public static void WriteDateTime(DateTime aDateTime, BinaryWriter aWriter)
        {
            var DateTimeStamp = SerializeDateTime(aDateTime);
            aWriter.Write(DateTimeStamp);
        }
    }
}
