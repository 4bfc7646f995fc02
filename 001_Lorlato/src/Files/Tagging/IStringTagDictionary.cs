using System.Collections.Generic;

namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// A surfaced interface that allows accessing of <see cref="StringTagEntry"/>s as values like a <see cref="Dictionary{TKey, TValue}"/>.  Note this
	/// is a live object, so if dictionary contents change, the underlying <see cref="StringTagEntry"/> will reflect that change.  Removing items from this
	/// list is not yet supported.
	/// </summary>
	public interface IStringTagDictionary : IDictionary<string, string>
	{
		/// <summary>
		/// Attempts to get the value stored in this <see cref="IStringTagDictionary"/>.  Returns
		/// <paramref name="aDefault"/> if no value could be found.
		/// </summary>
		/// <param name="aKey"></param>
		/// <param name="aValue"></param>
		/// <param name="aDefault"></param>
		/// <returns></returns>
		bool TryGetValue(string aKey, out string aValue, string aDefault);
	}
}
