using System;

namespace Lorlato.NaCl.Electrodes
{
	/// <summary>
	/// Defines the available mapping types.
	/// </summary>
	public enum MappingType : Int32
	{
		/// <summary>
		/// Indicate logical mapping within the electrode array
		/// </summary>
		Logical = 0,

		/// <summary>
		/// Indicate physical mapping within the electrode array
		/// </summary>
		Physical = 1
	}

	[Flags]
	public enum PlateAvailability : byte
	{
		None = 0,
		/// <summary>
		/// Bit 0 is unused here. AllSystems sets every bit, so it matches any system flag.
		/// </summary>
		MaestroPro = 1 << 1,
		MaestroEdge = 1 << 2,
		AllSystems = 0xFF
	}
}
