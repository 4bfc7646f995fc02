/*
 * Holds one non-fatal problem found while loading a file and turns it into text. The four internal
 * constructors all lead to the last one. When a caller leaves them out, InfoOnly is filled with
 * false and the header version with null. Every property is get-only, so a warning cannot change
 * once it is built. ToString hands off to the GetString extension, which any IFileLoadProblem can
 * use: it writes a header line naming the file and version, then formats Message with Objects.
 */
using System.IO;
using System.Text;

namespace Lorlato.Files {
  public class FileLoadWarning : IFileLoadProblem {
    internal FileLoadWarning(FileInfo aFile, bool aDisplayToUser, string aMessage, params object[] aArgs) : this(false, aFile, aDisplayToUser, aMessage, aArgs) { }

    internal FileLoadWarning(FileInfo aFile, bool aDisplayToUser, ushort? aHeaderVersionMajor, ushort? aHeaderVersionMinor, string aMessage, params object[] aArgs) : this(false, aFile, aDisplayToUser, aHeaderVersionMajor, aHeaderVersionMinor, aMessage, aArgs) { }

    internal FileLoadWarning(bool aInfoOnly, FileInfo aFile, bool aDisplayToUser, string aMessage, params object[] aArgs) : this(aInfoOnly, aFile, aDisplayToUser, null, null, aMessage, aArgs) { }

    internal FileLoadWarning(bool        aInfoOnly, FileInfo aFile, bool aDisplayToUser, ushort? aHeaderVersionMajor, ushort? aHeaderVersionMinor, string aMessage,
                             params object[] aArgs) {
      InfoOnly           = aInfoOnly;
      File               = aFile;
      DisplayToUser      = aDisplayToUser;
      HeaderVersionMajor = aHeaderVersionMajor;
      HeaderVersionMinor = aHeaderVersionMinor;
      Message            = aMessage;
      Objects            = aArgs;
    }

    public FileInfo  File               { get; }
    public ushort?   HeaderVersionMajor { get; }
    public ushort?   HeaderVersionMinor { get; }
    public string    Message            { get; }
    public object[]  Objects            { get; }
    public bool      InfoOnly           { get; }
    public bool      DisplayToUser      { get; }
    public override string ToString() {
      return FileLoadProblem.GetString(this);
    }
  }

  public static class FileLoadProblem {
    public static string GetString(this IFileLoadProblem aFileLoadProblem) {
      StringBuilder sb = new StringBuilder();
      // A version is printed only when both parts are present: major 1 with minor 3 gives
      // "(Version 1.3)", while a missing minor alone falls back to "Version Unknown".
      if (aFileLoadProblem.HeaderVersionMajor.HasValue && aFileLoadProblem.HeaderVersionMinor.HasValue) {
        sb.AppendLine(string.Format("File Load Warning: {0} (Version {1}.{2})", aFileLoadProblem.File, aFileLoadProblem.HeaderVersionMajor, aFileLoadProblem.HeaderVersionMinor));
      }
      else {
        sb.AppendLine(string.Format("File Load Warning: {0} (Version Unknown)", aFileLoadProblem.File));
      }

      // Message is a composite format string, so a placeholder index beyond the end of Objects
      // makes string.Format throw FormatException.
      sb.Append(string.Format(aFileLoadProblem.Message, aFileLoadProblem.Objects));
      return sb.ToString();
    }
  }
}
