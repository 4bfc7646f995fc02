/*
 * Lists the sample encodings a block vector can hold and maps each one to its byte size, which
 * block size calculations use.
 */
using System;

namespace Lorlato.Files.BlockVectors
{
	public enum SampleType : ushort
	{
		Short,
		Int,
		Float,
		Double
	}

	public static class SampleTypeExtensions
	{
		public static int GetSizeOf(this SampleType aSampleType)
		{
			switch (aSampleType)
			{
				case SampleType.Short: return 2;
				case SampleType.Int: return 4;
				case SampleType.Float: return 4;
				case SampleType.Double: return 8;
				default:
					throw new ArgumentException();
			}
		}
	}
}
