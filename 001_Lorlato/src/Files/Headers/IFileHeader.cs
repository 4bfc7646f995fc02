using System;
using IO  = System.IO;

namespace Lorlato.Files.Headers
{
	/// <summary>
	/// Interface to the Lorlato files string header.
	/// </summary>
	public interface IFileHeader
	{
		/// <summary>
		/// This header's  <see cref="EntryRecord"/> s.
		/// </summary>
		EntryRecord[] EntryRecords { get; }

		/// <summary>
		/// Clones this header, less <see cref="FileDataBlock.SourceFile"/> and <see cref="FileDataBlock.Start"/> which are substituted with values
		/// in parameters.
		/// </summary>
		/// <param name="aSourceFile">Substituted for <see cref="FileDataBlock.SourceFile"/>.</param>
		/// <param name="aStart">Substituted for <see cref="FileDataBlock.Start"/>.</param>
		/// <returns></returns>
		FileDataBlock CloneToNewLocation (IO.FileInfo aSourceFile, Int64 aStart);

		/// <summary>
		/// Writes this header into <paramref name="aTarget"/> starting at <paramref name="aOffset"/>.
		/// </summary>
		/// <param name="aTarget">Buffer to write into.</param>
		/// <param name="aOffset">Offset into <paramref name="aTarget"/>.</param>
		void Serialize (byte[] aTarget, int aOffset = 0);

		/// <summary>
		/// Byte-offset of this header in its source file.
		/// </summary>
		Int64 Start { get; }

		/// <summary>
		/// Length of this header in bytes.
		/// </summary>
		Int64 Length { get; }

		/// <summary>
		/// File this header was read from.
		/// </summary>
		IO.FileInfo SourceFile { get; }
	}
}
