/*
 * Declares an empty internal sealed attribute; warning 1591 (missing XML documentation) is off
 * here.
 */
#pragma warning disable 1591

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
