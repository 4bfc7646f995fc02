namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// Modes of interpolating between values.
	/// </summary>
	public enum InterpolationMode : byte
	{
		/// <summary>
		/// Stored as one byte, so the numeric values must stay fixed.
		/// </summary>
		Zero = 0,
		Sustain = 1,
		Linear = 2,
		CubicSpine = 3
	}
}
