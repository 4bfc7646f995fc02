using System;
using System.Runtime.InteropServices;
using Lorlato.NaCl.Electrodes;


namespace Lorlato.NaCl.Leds
{
   /// <summary>
   /// A well and the colour of the LED that lights it. Stored raw (8 bytes) in files by
   /// BasicLedArray: the well at offset 0, the colour at offset 2, the rest reserved.
   /// </summary>
   [StructLayout(LayoutKind.Explicit, Size = 8)]
   public struct LedPosition : IEquatable<LedPosition>
   {
      /// <summary>
      /// The well the LED lights
      /// </summary>
      [FieldOffset(0)]
      public readonly WellCoordinates Well;

      /// <summary>
      /// The colour of the LED
      /// </summary>
      [FieldOffset(2)]
      public readonly LedColor LedColor;

      /// <summary>
      /// Constructor from a well and colour
      /// </summary>
      public LedPosition(WellCoordinates aWell, LedColor aLedColor)
      {
         Well = aWell;
         LedColor = aLedColor;
      }

      /// <summary>
      /// Constructor from a well row letter, a well column and a colour
      /// </summary>
      public LedPosition(char aWellRow, byte aWellColumn, LedColor aLedColor)
         : this(new WellCoordinates(aWellRow, aWellColumn), aLedColor)
      {
      }

      public bool Equals(LedPosition aOther) => Well == aOther.Well && LedColor == aOther.LedColor;

      public override bool Equals(object aObj) => aObj is LedPosition lOther && Equals(lOther);

      public override int GetHashCode() => (Well.GetHashCode() * 397) ^ (int)LedColor;

      public override string ToString() => $"{Well}:{LedColor}";
   }
}
