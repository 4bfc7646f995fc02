/*
 * Builds the LED lookup for the 48-well plate, which LedMap uses for each 48-well plate type. Two
 * tables list 24 wells per board: board 0 covers rows a to c and board 1 covers rows d to f, each
 * in the order its LED indices are assigned. GenerateMap gives every well four consecutive
 * indices, one per color, so each board uses indices 0 to 95. The color order is reversed between
 * the two boards.
 */
using System;
using System.Collections.Generic;


namespace Lorlato.NaCl.Leds.Plates
{
   /// <summary>
   /// Defines the led map for the 48 well electrode array
   /// </summary>
   internal class FortyEightWell
   {
      /// <summary>
      /// Board 0 Wells
      /// </summary>
      private static readonly Tuple<char, byte>[] msrBoard0Wells = new Tuple<char, byte>[] {
            new Tuple<char, byte>('c', 8),
            new Tuple<char, byte>('b', 8),
            new Tuple<char, byte>('a', 8),
            new Tuple<char, byte>('c', 7),
            new Tuple<char, byte>('b', 7),
            new Tuple<char, byte>('a', 7),
            new Tuple<char, byte>('c', 6),
            new Tuple<char, byte>('b', 6),
            new Tuple<char, byte>('a', 6),
            new Tuple<char, byte>('c', 5),
            new Tuple<char, byte>('b', 5),
            new Tuple<char, byte>('a', 5),
            new Tuple<char, byte>('c', 4),
            new Tuple<char, byte>('b', 4),
            new Tuple<char, byte>('a', 4),
            new Tuple<char, byte>('c', 3),
            new Tuple<char, byte>('b', 3),
            new Tuple<char, byte>('a', 3),
            new Tuple<char, byte>('c', 2),
            new Tuple<char, byte>('b', 2),
            new Tuple<char, byte>('a', 2),
            new Tuple<char, byte>('c', 1),
            new Tuple<char, byte>('b', 1),
            new Tuple<char, byte>('a', 1)
         };

      /// <summary>
      /// Board 1 Wells
      /// </summary>
      private static readonly Tuple<char, byte>[] msrBoard1Wells = new Tuple<char, byte>[] {
            new Tuple<char, byte>('d', 1),
            new Tuple<char, byte>('e', 1),
            new Tuple<char, byte>('f', 1),
            new Tuple<char, byte>('d', 2),
            new Tuple<char, byte>('e', 2),
            new Tuple<char, byte>('f', 2),
            new Tuple<char, byte>('d', 3),
            new Tuple<char, byte>('e', 3),
            new Tuple<char, byte>('f', 3),
            new Tuple<char, byte>('d', 4),
            new Tuple<char, byte>('e', 4),
            new Tuple<char, byte>('f', 4),
            new Tuple<char, byte>('d', 5),
            new Tuple<char, byte>('e', 5),
            new Tuple<char, byte>('f', 5),
            new Tuple<char, byte>('d', 6),
            new Tuple<char, byte>('e', 6),
            new Tuple<char, byte>('f', 6),
            new Tuple<char, byte>('d', 7),
            new Tuple<char, byte>('e', 7),
            new Tuple<char, byte>('f', 7),
            new Tuple<char, byte>('d', 8),
            new Tuple<char, byte>('e', 8),
            new Tuple<char, byte>('f', 8)
      };

      /// <summary>
      /// Generate well Led Map for binary outpput
      /// </summary>
      /// <returns></returns>
      internal static IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> GenerateMap()
      {
         // Keys are a well plus a color, and each value is a one-element LedId array. Add throws
         // if the same well and color is added twice.
         var rMap = new Dictionary<LedPosition, IEnumerable<LedId>>();

         // Shared running index. A byte is enough because each board stops at 24 × 4 − 1 = 95.
         byte rIndex = 0;

         // Board 0 assigns Blue, Orange, Green, Red in that order. So c8 takes indices 0 to 3
         // (Blue 0, Red 3), b8 takes 4 to 7, and a1, the last well, takes 92 to 95.
         foreach (var lWell in msrBoard0Wells)
         {
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Blue), new[] { new LedId(0, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Orange), new[] { new LedId(0, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Green), new[] { new LedId(0, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Red), new[] { new LedId(0, rIndex) });
            rIndex++;
         }

         // The index restarts so board 1 also numbers from 0. LedIds still stay distinct because
         // their board number differs.
         rIndex = 0;

         // Board 1 runs Red, Green, Orange, Blue, so d1 gets Red 0 and Blue 3, and f8 takes 92 to
         // 95.
         foreach (var lWell in msrBoard1Wells)
         {
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Red), new[] { new LedId(1, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Green), new[] { new LedId(1, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Orange), new[] { new LedId(1, rIndex) });
            rIndex++;
            rMap.Add(new LedPosition(lWell.Item1, lWell.Item2, LedColor.Blue), new[] { new LedId(1, rIndex) });
            rIndex++;
         }

         // Yields 192 keys, 96 per board.
         return rMap;
      }
   }
}
