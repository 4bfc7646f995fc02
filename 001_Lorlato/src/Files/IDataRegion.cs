using System;

namespace Lorlato.Files
{
	/// <summary>
	/// Denotes a contiguous region in the data region of an <see cref="LorlatoFile"/>, that is, a 0-based offset into
	/// the data section of a block vector.
	/// </summary>
	public interface IDataRegion : IEquatable<IDataRegion>
	{
		/// <summary>
		/// Byte-index into data section of whatever this data region is on.
		/// </summary>
		Int64 Start { get; }

		/// <summary>
		/// Length of the region in bytes.
		/// </summary>
		Int64 Length { get; }
	}
}
