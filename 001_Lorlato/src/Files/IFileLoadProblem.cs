using System;
using System.IO;

namespace Lorlato.Files
{
	/// <summary>
	/// Interface to a problem that occured when attempting to load something, generally a file of some
	/// sort.
	/// </summary>
	public interface IFileLoadProblem
	{
		/// <summary>
		/// File to open.
		/// </summary>
		FileInfo File { get; }

		/// <summary>
		/// The major version number in the file.
		/// </summary>
		UInt16? HeaderVersionMajor { get; }

		/// <summary>
		/// The minor version number in the file.
		/// </summary>
		UInt16? HeaderVersionMinor { get; }

		/// <summary>
		/// The message to display to the user.
		/// </summary>
		String Message { get; }

		/// <summary>
		/// <see cref="Object"/>s presumed involved in the problem.
		/// </summary>
		Object[] Objects { get; }

		/// <summary>
		/// Indicates whether this issue should be displayed to the user (<see langword="true"/>) or logged only (<see langword="false"/>).
		/// </summary>
		Boolean DisplayToUser { get; }
	}
}
