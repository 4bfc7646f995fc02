/*
 * Tests whether two availability values share any set bit in their low byte.
 */
namespace Lorlato.NaCl.Electrodes
{
	public static class PlateAvailabilityExtensions
	{
        public static bool CheckAvailability(this PlateAvailability aAvail, PlateAvailability aAnotherAvailability)
        {
            return ((byte)aAvail & (byte)aAnotherAvailability) > 0;
		}
	}
}
