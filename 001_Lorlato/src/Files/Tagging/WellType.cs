using System;

namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// Denotes the classification of a well.
	/// </summary>
	[Flags]
	public enum WellType : byte
	{
		/// <summary>
		/// Type of well is unknown or unspecified.
		/// </summary>
		Inactive = 0,

		/// <summary>
		/// Active well
		/// </summary>
		Active = 0x01,

		/// <summary>
		/// Control well.
		/// </summary>
		Control = 0x02
	}
}
