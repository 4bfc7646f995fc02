namespace Lorlato.Files.Entries
{
	/// <summary>
	/// Fields in a <see cref="NotesArrayEntry"/>.
	/// </summary>
	public enum NotesField : byte
	{
		/// <summary>
		/// Name of an investigator.
		/// </summary>
		Investigator = 0,

		/// <summary>
		/// Name of the recording.
		/// </summary>
		RecordingName = 50,

		/// <summary>
		/// Description of the recording.
		/// </summary>
		Description = 100
	}
}
