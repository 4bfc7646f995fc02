/*
 * Bounds tests run before raw pointer or array access. The Verify methods throw
 * IndexOutOfRangeException, and the Check methods return false, when the span from offset to
 * offset plus size falls outside the target. The extension class lets the long-based array test be
 * called directly on a byte[].
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Hardware.Neurofaces;
using Lorlato.NaCl.Leds;

namespace Lorlato.Files {
  public static unsafe class Serdes {

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void VerifyCanActOn(byte[] aTarget, int aOffset, int aSize) {
      // The end may equal the length: with a 10-byte array, offset 6 and size 4 pass while size 5
      // throws, and a negative offset fails in every case.
      if (aOffset < 0 || aOffset + aSize > aTarget.Length) {
        throw new IndexOutOfRangeException("Acts outside of target array");
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void VerifyCanActOn(byte[] aTarget, long aOffset, long aSize) {
      // Here the sum is computed in 64 bits, so a large count multiplied by a struct size is
      // compared without wrapping.
      if (aOffset < 0 || aOffset + aSize > aTarget.LongLength) {
        throw new IndexOutOfRangeException("Acts outside of target array");
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void VerifyCanActOn(FileDataBlock aTarget, long aOffset, long aSize) {
      if (aOffset < 0 || aOffset + aSize > aTarget.Length) {
        throw new IndexOutOfRangeException("Acts outside of target entry");
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool CheckCanActOn(byte[] aTarget, int aOffset, int aSize) {
      return !(aOffset < 0 || aOffset + aSize > aTarget.Length);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool CheckCanActOn(byte[] aTarget, long aOffset, long aSize) {
      return !(aOffset < 0 || aOffset + aSize > aTarget.LongLength);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool CheckCanActOn(Entry aTarget, long aOffset, long aSize) {
      return !(aOffset < 0 || aOffset + aSize > aTarget.Length);
    }
  }

  /// <summary>
  /// The byte-array bounds check of <see cref="Serdes" />, called as an extension method.
  /// </summary>
  public static class SerdesExtensions {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void VerifyCanActOn(this byte[] aTarget, long aOffset, long aSize) {
      Serdes.VerifyCanActOn(aTarget, aOffset, aSize);
    }
  }
}
