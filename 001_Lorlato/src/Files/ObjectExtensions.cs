/*
 * Small inlined helpers for null, default-value and type tests, plus an attribute lookup keyed by
 * an object's ToString text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Lorlato.Files {
  internal static class ObjectExtensions {

    #region Null Extensions

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNull(this object aObject) {
      // ReferenceEquals ignores any overloaded == operator, so the test looks only at the
      // reference.
      return ReferenceEquals(aObject, null);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotNull(this object aObject) {
      return !ReferenceEquals(aObject, null);
    }

    #endregion

    #region Default Type Extensions

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsDefault<T>(this T aStruct) where T : struct {
      // Equals boxes default(T) and compares by value; for an int, 0 counts as default and 5 does
      // not.
      return aStruct.Equals(default(T));
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotDefault<T>(this T aStruct) where T : struct {
      return !aStruct.Equals(default(T));
    }

    #endregion

    #region Type Checks

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsA<T>(this object aObject) {
      return aObject is T;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotA<T>(this object aObject) {
      return !(aObject is T);
    }

    #endregion

    public static IEnumerable<T> GetAttributeOfType<T>(this object aObject) where T : Attribute {
      // The member is looked up by its ToString name, which suits enum values. A named enum value
      // yields its attributes of type T, excluding inherited ones. A value with no member of that
      // name leaves GetMember empty, and indexing [0] then throws.
      return aObject.GetType().GetMember(aObject.ToString())[0].GetCustomAttributes(typeof(T), false).Cast<T>();
    }
  }
}
