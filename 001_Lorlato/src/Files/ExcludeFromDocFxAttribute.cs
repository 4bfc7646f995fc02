using System;

namespace Lorlato.Files
{
    /// <summary>
    /// Exclude targeted type or member from docfx since obsolete types and members cannot
    /// be suppressed through a docfx build flag even though this attribute is obsolete.
    /// </summary>
    [System.Obsolete("This is an internal attribute for Lorlato.Files that should not be utilized by external code.\nDependencies on this functionality are unsupported.", false)]
    public class ExcludeFromDocFxAttribute : System.Attribute
    {
    }
}
