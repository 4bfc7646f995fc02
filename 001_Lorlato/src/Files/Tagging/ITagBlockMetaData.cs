using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// Describes a block containing a <see cref="TagBlock"/> and its associated metadata.
	/// </summary>
	public interface ITagBlockMetaData
	{
		/// <summary>
		/// Tag that coordinates multiple <see cref="TagBlock"/> containing this type of data.
		/// </summary>
		UInt16 TagId { get; }

		/// <summary>
		/// Channels this tagblock was recorded from
		/// </summary>
		IEnumerable<UInt16> ChannelArrayIds { get; }

		/// <summary>
		/// User friendly description of the stimulation event.
		/// </summary>
		string TagBlockDescription { get; }

		/// <summary>
		/// Duration of stimulation period
		/// </summary>
		Double StimulationDuration ();

		/// <summary>
		/// Duration of stimulation artifact
		/// </summary>
		Double ArtifactEliminationDuration ();
	}
}
