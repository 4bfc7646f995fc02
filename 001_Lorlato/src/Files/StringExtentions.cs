/*
 * Encodes strings as length-prefixed UTF-8 and TimeSpan values as raw ticks. A string is stored as
 * a 4-byte byte count in machine byte order, followed by its UTF-8 bytes, with no terminator or
 * padding. SerializedSize predicts exactly what Serialize writes, and Deserialize or
 * TryDeserialize read it back from the same offset.
 */
using System;
using System.Text;

namespace Lorlato.Files {
  public static class StringSerDesExtensions {
    public const    int   MinSize                      = sizeof(int);

    public static int SerializedSize(this string aString) {
      // Null and empty cost only the prefix; "é" is 2 UTF-8 bytes plus 4, so 6.
      return (string.IsNullOrEmpty(aString) ? 0 : Encoding.UTF8.GetByteCount(aString)) + sizeof(int);
    }

    public static int Serialize(this string aString, byte[] aTarget, long aOffset = 0) {
      // Null is written as an empty string, so it reads back as "" rather than null.
      string normalized = string.IsNullOrEmpty(aString) ? string.Empty : aString;
      int actualByteSize     = normalized.SerializedSize();
      Serdes.VerifyCanActOn(aTarget, aOffset, actualByteSize);

      long iteratableOffset = aOffset;
      byte[] stringbytes = Encoding.UTF8.GetBytes(normalized);
      byte[] byteLength  = BitConverter.GetBytes(stringbytes.Length);
      Array.Copy(byteLength, 0, aTarget, iteratableOffset, byteLength.Length);
      iteratableOffset += byteLength.Length;
      Array.Copy(stringbytes, 0, aTarget, iteratableOffset, stringbytes.Length);
      iteratableOffset += stringbytes.Length;

      // Returns the bytes written, prefix included, so callers can move their own offset forward
      // by this amount.
      return (int)(iteratableOffset - aOffset);
    }

    public static unsafe string Deserialize(this byte[] aTarget, int aOffset = 0) {
      Serdes.VerifyCanActOn(aTarget, aOffset, sizeof(int));
      fixed (byte* fBytes = aTarget) {
        int      iteratableOffset = aOffset;
        int      byteLength  = *(int*)(fBytes + iteratableOffset);
        iteratableOffset += sizeof(int);
        // Serialize never writes a negative count, so a negative one means bad input. It is
        // rejected before the second bounds test, which covers the full text span.
        if (byteLength < 0) {
          throw new IndexOutOfRangeException("Acts outside of target array");
        }
        Serdes.VerifyCanActOn(aTarget, (long)iteratableOffset, (long)byteLength);
        return new string((sbyte*)fBytes, iteratableOffset, byteLength, Encoding.UTF8);
      }
    }

    public static unsafe bool TryDeserialize(this byte[] aTarget, out string aOut, int aOffset = 0) {
      aOut = null;
      // Uses the same layout as Deserialize, but each failure returns false and leaves aOut null
      // instead of throwing.
      if (!Serdes.CheckCanActOn(aTarget, aOffset, sizeof(int))) {
        return false;
      }
      fixed (byte* fBytes = aTarget) {
        int iteratableOffset = aOffset;
        int byteLength       = *(int*) & fBytes[iteratableOffset];
        iteratableOffset += sizeof(int);
        if (byteLength >= 0 && Serdes.CheckCanActOn(aTarget, (long)iteratableOffset, (long)byteLength)) {
          aOut = new string((sbyte*)fBytes, iteratableOffset, byteLength, Encoding.UTF8);
          return true;
        }
      }
      return false;
    }
  }

  public static class TimeSpanSerialization {
    public const int Size = 8;
    public static unsafe TimeSpan DeserializeTimeSpan(byte[] aTimeSpan, int aOffset = 0) {
      Serdes.VerifyCanActOn(aTimeSpan, aOffset, Size);
      TimeSpan end;
      fixed (byte* fB = aTimeSpan) {
        // The 8 bytes are read as one long in machine byte order and used as the tick count.
        long* p = (long*)(fB + aOffset);
        long l = *p;
        end = new TimeSpan(l);
      }

      return end;
    }

    /// <summary>
    /// Writes the tick count as 8 bytes in machine byte order; the inverse of DeserializeTimeSpan.
    /// </summary>
    public static byte[] SerializeTimeSpan(TimeSpan aTimeSpan) {
      return BitConverter.GetBytes(aTimeSpan.Ticks);
    }
  }
}
