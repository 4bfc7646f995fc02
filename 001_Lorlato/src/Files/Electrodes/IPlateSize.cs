using System;

namespace Lorlato.Files.Electrodes
{
	/// <summary>
	/// Describes a collection of electrodes in a grid.
	/// </summary>
	public interface IPlateSize
	{
		/// <summary>
		/// Number of rows in this electrode collection
		/// </summary>
		Int32 NumRows { get; }

		/// <summary>
		/// Number of columns in this electrode collection
		/// </summary>
		Int32 NumCols { get; }
	}

	/// <summary>
	/// Flag values that may be combined, each a distinct bit in an Int16.
	/// </summary>
	[Flags]
	public enum PlateMod : Int16
	{
		/// <summary>
		/// Indicates a traditional 24N/6N well culture plate – a translucent plastic, multi-well plate with optically transparent
		/// bottom surface.
		/// </summary>
		Classic = 0x01,

		Transparent = 0x02,

		EstimPlus = 0X04,

		Lumos = 0X08,

		/// <summary>
		/// Values go up by powers of two so that each modifier can be tested on its own.
		/// </summary>
		Circuit = 0X10,

		/// <summary>
		/// Indicates a plate with an optical stimulation device.
		/// </summary>
		Optical = 0X20,
		
		/// <summary>
		/// Indicates availability for impedance measurements.
		/// </summary>
		Impedance = 0x40
		
	}
}
