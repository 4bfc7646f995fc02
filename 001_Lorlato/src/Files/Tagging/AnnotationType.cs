namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// Differentiates the types of <see cref="StringTag"/> in an <see cref="StringTagEntry"/>.  The primary function is to allow
	/// the GUI to hide certain (non-user-relevant) tags.
	/// </summary>
	public enum AnnotationType : ushort
	{
		/// <summary>
		/// Indicates the annotation is intended to be view by the user in the GUI.
		/// </summary>
		User = 0,

		/// <summary>
		/// Indicates the annotation is not intended to be viewed by the user in the GUI.
		/// </summary>
		System = 1
	}
}
