/*
 * Declares an empty internal sealed attribute in System.Runtime.CompilerServices; warning 1591 is
 * off.
 */
#pragma warning disable 1591

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
