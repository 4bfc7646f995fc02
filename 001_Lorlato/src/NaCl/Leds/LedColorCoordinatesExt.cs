/*
 * Maps each of the four LED colors to a fixed coordinate pair in a 2x2 grid (Blue 0,0, Orange 0,1,
 * Green 1,0, Red 1,1) and returns null for any other value.
 */
using System;


namespace Lorlato.NaCl.Leds
{
   public static class LedColorCoordinatesExt
   {
      public static Tuple<int, int> GetCoordinates(this LedColor aType)
      {
         switch (aType)
         {
            case LedColor.Blue:
               return new Tuple<int, int>(0, 0);
            case LedColor.Orange:
               return new Tuple<int, int>(0, 1);
            case LedColor.Green:
               return new Tuple<int, int>(1, 0);
            case LedColor.Red:
               return new Tuple<int, int>(1, 1);
            default:
               return null;
         }
      }
   }
}
