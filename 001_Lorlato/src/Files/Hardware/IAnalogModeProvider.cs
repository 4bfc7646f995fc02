using Lorlato.NaCl.Hardware.Neurofaces;

using System;

namespace Lorlato.Files.Hardware
{
	/// <summary>
	/// Provides access to the analog mode/
	/// </summary>
	public interface IAnalogModeProvider
	{
		/// <summary>
		/// Current analog mode.
		/// </summary>
		AnalogMode? CurrentAnalogMode { get; }

		/// <summary>
		/// Event fired when the current analog mode changes.
		/// </summary>
		event EventHandler AnalogModeChanged;
	}
}
