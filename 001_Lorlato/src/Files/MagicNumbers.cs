using System.Text;

namespace Lorlato.Files {
  /// <summary>
  /// Values used to identify and lay out files.
  /// </summary>
  public static class MagicNumbers {
    public const int    MaxMagicChar       = 50;
    public const string LorlatoMagicText     = "LorlatoBio";
    /// <summary>
    /// Built once from the ASCII text, so the byte form always matches LorlatoMagicText.
    /// </summary>
    public static readonly byte[] LorlatoFileMagicBytes = Encoding.ASCII.GetBytes(LorlatoMagicText);

    public const short ValretixFile          = 64;
    public const int   LegacyNotesLength    = 600;
  }
}
