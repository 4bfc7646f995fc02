namespace Lorlato.Files.Tagging
{
	/// <summary>
	/// Types of <see cref="TagEntry"/> subtypes.
	/// </summary>
	public enum TagType : ushort
	{
		/// <summary>
		/// Tag of this type constains data not suitable for serialization including notifications of 
		/// tags being removed.
		/// </summary>
		Deleted = 0x0000,

		/// <summary>
		/// Tagb‐block containing multiple entries from the Well Treatment Tags.
		/// </summary>
		WellTreatment = 0x0001,

		/// <summary>
		/// Used for storing text annotation data that is intended to be front and center in the GUI.
		/// </summary>
		UserAnnotation = 0x0002,

		/// <summary>
		/// Used for storing text annotation data that is intended not to be seen by the user.
		/// </summary>
		SystemAnnotation = 0x0003,

		/// <summary>
		/// Tag Block contains all the data related to a Data Loss Event
		/// </summary>
		DataLossEvent = 0x0004,

		/// <summary>
		/// Tag Block contains all the data related to Stimulation Event
		/// </summary>
		StimulationEvent = 0x0005,

		/// <summary>
		/// Tag Block contains all the channels corresponding to the Tag ID
		/// </summary>
		StimulationChannelGroup = 0x0006,

		/// <summary>
		/// Tag Block contains all the stimulation waveforms and related information.
		/// </summary>
		StimulationWaveform = 0x0007,

		/// <summary>
		/// Tag Block contains all the gain-correction factors for every active electrode
		/// in an lorlato file and their corresponding Channel Ids.
		/// </summary>
		NeurofaceCalibration = 0x08,

		/// <summary>
		/// Tag Block contains all the data corresponding to Stimulation Leds Group
		/// </summary>
		StimulationLedGroup = 0x09,

		/// <summary>
		/// Tag Block contains all the data corresponding to Dose Events
		/// </summary>
		DoseEvent = 0x0A,

		/// <summary>
		/// Tag that contains a condition & value, stored in a Dictionary&lt;,&gt;.
		/// </summary>
		StringDictonaryKeyValuePair = 0x0B,

		/// <summary>
		/// LEAP Induction Event
		/// </summary>
		LeapInductionEvent = 0x0C,

		/// <summary>
		/// Viability Impedance event.
		/// </summary>
		ViabilityImpedanceEvent = 0x0D
	}
}
