using System;


namespace Lorlato.NaCl.Leds
{
   /// <summary>
   /// An LED output: the board and the output index on that board.
   /// </summary>
   public struct LedId : IEquatable<LedId>
   {
      /// <summary>
      /// The board the output is on
      /// </summary>
      public readonly byte Board;

      /// <summary>
      /// The output index on the board
      /// </summary>
      public readonly byte Index;

      /// <summary>
      /// Constructor
      /// </summary>
      public LedId(byte aBoard, byte aIndex)
      {
         Board = aBoard;
         Index = aIndex;
      }

      public bool Equals(LedId aOther) => Board == aOther.Board && Index == aOther.Index;

      public override bool Equals(object aObj) => aObj is LedId lOther && Equals(lOther);

      public override int GetHashCode() => (Board << 8) | Index;

      public override string ToString() => $"{Board}:{Index}";
   }
}
