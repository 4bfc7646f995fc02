namespace Lorlato.Files
{
	/// <summary>
	/// ID identifying the "type" of an <see cref="EntryRecord"/>.
	/// </summary>
	public enum EntryRecordID : byte
	{
		/// <summary>
		/// Special type of <see cref="EntryRecord"/>.  When an entry record is iterating over the parent file, 
		/// a Terminate indicates the terminating record.
		/// </summary>
		Terminate = 0,

		/// <summary>
		/// Indicates some data that is to be skipped.
		/// </summary>
		Skip = 0xff,

		/// <summary>
		/// Record ids are written as single bytes, so these values must stay fixed.
		/// </summary>
		NotesArray = 0x01,
		ChannelArray = 0x02,
		BlockVectorHeader = 0x03,
		BlockVectorData = 0x04,
		BlockVectorHeaderExtension = 0X05,
		Tag = 0x06,
		/// <summary>
		/// Starting with version 7.1.2.23 the
		/// BlockVectorHeader/BlockVectorHeaderExtension/BlockVectorData are combined into a single
		/// data structure.  This record type replaces the (incredibly inefficient) 
		/// multi-entry format that was originally used. Use
		/// <see cref="BlockVectors.CombinedBlockVectorHeaderEntry"/> to manipulate
		/// this data.
		/// </summary>
		CombinedBlockVectorHeader = 0x07
	}
}
