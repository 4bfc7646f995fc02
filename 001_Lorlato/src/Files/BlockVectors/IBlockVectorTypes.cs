/*
 * Shared string constants for block vector kinds and data set names, so callers compare against
 * one spelling instead of repeating literals.
 */
namespace Lorlato.Files.BlockVectors
{
	public static class BlockVectorNames
	{
		public const string VoltageBlockVector = "Voltage";
		public const string ImpedanceBlockVector = "Impedance";

		public const string DiscontinuousBlockVector = "Discontinuous";
	}

	public static class DataSetNames
	{
		public const string RawSamples = "Raw";
		public const string BroadbandHigh = "Broadband High-Frequency";
		public const string BroadbandLow = "Broadband Low-Frequency";
		public const string Spike = "Spikes";
		public const string Lfp = "LFP Events";
	}
}
