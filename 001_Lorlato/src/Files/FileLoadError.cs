/*
 * Reports a failure to load a file as an exception that also carries the file, optional header
 * version numbers, and the message template with its arguments, so it can be thrown or collected
 * as an IFileLoadProblem.
 */
using System.IO;

namespace Lorlato.Files
{
    /// <summary>
    /// Indicates that a problem was encountered while loading a file
    /// </summary>
    public class FileLoadError  : FileLoadException, IFileLoadProblem
    {
        /// <summary>
        /// Leaves both header version numbers null when no version is known.
        /// </summary>
        public FileLoadError(FileInfo aFile, string aMessage, params object[] aArgs) : this(aFile, null, null, aMessage, aArgs) { }
        /// <summary>
        /// The base exception gets the formatted text, while Message below keeps the raw template
        /// and Objects keeps its arguments.
        /// </summary>
        public FileLoadError(FileInfo aFile, ushort? aHeaderVersionMajor, ushort? aHeaderVersionMinor, string aMessage, params object[] aArgs) : base(string.Format(aMessage, aArgs))
        {
            File               = aFile;
            HeaderVersionMajor = aHeaderVersionMajor;
            HeaderVersionMinor = aHeaderVersionMinor;
            Message            = aMessage;
            Objects            = aArgs;
        }

        public FileInfo File               { get; }
        public ushort?  HeaderVersionMajor { get; }
        public ushort?  HeaderVersionMinor { get; }
        public string   Message            { get; }
        public object[] Objects            { get; }
        /// <summary>
        /// Every error of this type is marked for display.
        /// </summary>
        public bool     DisplayToUser      => true; 

        public override string ToString() => FileLoadProblem.GetString(this);
    } // class FileLoadError
} // namespace Lorlato.Files
