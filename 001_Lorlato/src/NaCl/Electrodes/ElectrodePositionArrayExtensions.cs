/*
 * Tests two electrode position arrays for equality, not order: the same instance, including two
 * nulls, is equal, while one null or differing lengths is not.
 */
using System.Runtime.CompilerServices;

namespace Lorlato.NaCl.Electrodes
{
	public static class ElectrodePositionArrayExtensions
	{
        public static unsafe bool CompareTo(this ElectrodePosition[] aA, ElectrodePosition[] aB)
		{
			if (ReferenceEquals(aA, aB)) { return true; }
			if ((aA == null) || (aB == null) || (aA.Length != aB.Length)) { return false; }
			fixed (ElectrodePosition* thisPtr = aA, otherPtr = aB)
			{
				for (int i = 0, c = aB.Length; i < c; i++)
				{
					if (thisPtr[i] != otherPtr[i]) { return false; }
				}
			}

			return true;
		}
	}
}
