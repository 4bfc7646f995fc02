using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;


namespace Lorlato.Core
{
    /// <summary>
    /// Class ObjectExtensions. This class cannot be inherited.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Verifies whether the specified object is null otherwise throws argument null exception.
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aObject">The object.</param>
        /// <exception cref="System.ArgumentNullException">aObject cannot be null</exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void VerifyNotNull(this object aObject)
        { aObject.VerifyNotNull(string.Empty); }

        /// <summary>
        /// Verifies whether the specified object is null otherwise throws argument null exception.
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aObject">The object.</param>
        /// <param name="axMessage">The message.</param>
        /// <exception cref="System.ArgumentNullException">aObject cannot be null</exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void VerifyNotNull(this object aObject, string axMessage)
        {
            // The message is passed as the ArgumentNullException parameter name. The parameterless
            // overload passes an empty string.
            if (aObject.IsNull())
                throw new ArgumentNullException(axMessage);
        }

        /// <summary>
        /// Determines whether the specified object is null. This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aObject">The object to check for null.</param>
        /// <returns><c>true</c> if the specified object is null; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNull(this object aObject)
        { return aObject == null; }

        /// <summary>
        /// Determines whether the specified object is not null. This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aObject">The object to check for null.</param>
        /// <returns><c>true</c> if the specified object is not null; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNotNull(this object aObject)
        { return aObject != null; }

        /// <summary>
        /// Determines whether the specified struct of type T is default.
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <typeparam name="T">The struct type</typeparam>
        /// <param name="aStruct">The struct to check for default value.</param>
        /// <returns><c>true</c> if the specified struct is default; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsDefault<T>(this T aStruct)
            where T : struct
        { return aStruct.Equals(default(T)); }

        /// <summary>
        /// Determines whether the specified struct of type T is not default.
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <typeparam name="T">The struct type</typeparam>
        /// <param name="aStruct">The struct to check for default value.</param>
        /// <returns><c>true</c> if the specified struct is not default; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNotDefault<T>(this T aStruct)
            where T : struct
        { return (!aStruct.Equals(default(T))); }

        /// <summary>
        /// Determines whether the specified object is of given type.
        /// </summary>
        /// <typeparam name="T">The type to verify with.</typeparam>
        /// <param name="aObject">The object to check for type.</param>
        /// <returns><c>true</c> if the specified object is type T; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsA<T>(this object aObject)
        { return aObject is T; }

        /// <summary>
        /// Determines whether the specified object is not of given type.
        /// </summary>
        /// <typeparam name="T">The type to verify with.</typeparam>
        /// <param name="aObject">The object to check for type.</param>
        /// <returns><c>true</c> if the specified object is not type T; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNotA<T>(this object aObject)
        { return !(aObject is T); }

        /// <summary>
        /// Gets the attribute of given type for the given enum.
        /// </summary>
        /// <typeparam name="T">The attribute type.</typeparam>
        /// <param name="aObject">The enumerated object.</param>
        /// <returns>IEnumerable&lt;T&gt;.</returns>
        public static IEnumerable<T> GetAttributeOfType<T>(this object aObject)
            where T : Attribute
        { return aObject.GetType().GetMember(aObject.ToString())[0].GetCustomAttributes(typeof(T), false).Cast<T>(); }
    } // End of Class ObjectExtensions
} // End of Namespace Lorlato.Core
