/*
 * Builds the LED lookup for the 96-well plate, which LedMap uses for each 96-well plate type it
 * lists. Two fixed tables of 96 entries each list one LedPosition per LED index: board 0 covers
 * rows A to D and board 1 covers rows E to H, and both name only Blue and Red. GenerateMap first
 * rewrites Red to Green in copies of both tables. It then walks LED indices 0 to 95 and pairs each
 * index with a table entry counted from the end, so the tables read in reverse of the index order.
 * The finished map holds Blue and Green keys only.
 */
using System.Collections.Generic;
using System.Linq;


namespace Lorlato.NaCl.Leds.Plates
{
   /// <summary>
   /// Defines the led map for the 96 well electrode array
   /// </summary>
   internal class NinetySixWell
   {
      /// <summary>
      /// Board 0 Positions
      /// </summary>
      private static readonly LedPosition[] msrBoard0Positions = new LedPosition[] {
            new LedPosition('B', 1, LedColor.Blue),
            new LedPosition('C', 1, LedColor.Blue),
            new LedPosition('A', 1, LedColor.Blue),
            new LedPosition('D', 1, LedColor.Blue),
            new LedPosition('A', 1, LedColor.Red),
            new LedPosition('D', 2, LedColor.Red),
            new LedPosition('B', 1, LedColor.Red),
            new LedPosition('C', 2, LedColor.Red),
            new LedPosition('C', 1, LedColor.Red),
            new LedPosition('B', 2, LedColor.Red),
            new LedPosition('D', 1, LedColor.Red),
            new LedPosition('A', 2, LedColor.Red),
            new LedPosition('C', 3, LedColor.Red),
            new LedPosition('B', 3, LedColor.Red),
            new LedPosition('D', 3, LedColor.Red),
            new LedPosition('A', 3, LedColor.Red),
            new LedPosition('D', 2, LedColor.Blue),
            new LedPosition('A', 3, LedColor.Blue),
            new LedPosition('C', 2, LedColor.Blue),
            new LedPosition('B', 3, LedColor.Blue),
            new LedPosition('B', 2, LedColor.Blue),
            new LedPosition('C', 3, LedColor.Blue),
            new LedPosition('A', 2, LedColor.Blue),
            new LedPosition('D', 3, LedColor.Blue),
            new LedPosition('B', 4, LedColor.Blue),
            new LedPosition('C', 4, LedColor.Blue),
            new LedPosition('A', 4, LedColor.Blue),
            new LedPosition('D', 4, LedColor.Blue),
            new LedPosition('A', 4, LedColor.Red),
            new LedPosition('D', 5, LedColor.Red),
            new LedPosition('B', 4, LedColor.Red),
            new LedPosition('C', 5, LedColor.Red),
            new LedPosition('C', 4, LedColor.Red),
            new LedPosition('B', 5, LedColor.Red),
            new LedPosition('D', 4, LedColor.Red),
            new LedPosition('A', 5, LedColor.Red),
            new LedPosition('C', 6, LedColor.Red),
            new LedPosition('B', 6, LedColor.Red),
            new LedPosition('D', 6, LedColor.Red),
            new LedPosition('A', 6, LedColor.Red),
            new LedPosition('D', 5, LedColor.Blue),
            new LedPosition('A', 6, LedColor.Blue),
            new LedPosition('C', 5, LedColor.Blue),
            new LedPosition('B', 6, LedColor.Blue),
            new LedPosition('B', 5, LedColor.Blue),
            new LedPosition('C', 6, LedColor.Blue),
            new LedPosition('A', 5, LedColor.Blue),
            new LedPosition('D', 6, LedColor.Blue),
            new LedPosition('B', 7, LedColor.Blue),
            new LedPosition('C', 7, LedColor.Blue),
            new LedPosition('A', 7, LedColor.Blue),
            new LedPosition('D', 7, LedColor.Blue),
            new LedPosition('A', 7, LedColor.Red),
            new LedPosition('D', 8, LedColor.Red),
            new LedPosition('B', 7, LedColor.Red),
            new LedPosition('C', 8, LedColor.Red),
            new LedPosition('C', 7, LedColor.Red),
            new LedPosition('B', 8, LedColor.Red),
            new LedPosition('D', 7, LedColor.Red),
            new LedPosition('A', 8, LedColor.Red),
            new LedPosition('C', 9, LedColor.Red),
            new LedPosition('B', 9, LedColor.Red),
            new LedPosition('D', 9, LedColor.Red),
            new LedPosition('A', 9, LedColor.Red),
            new LedPosition('D', 8, LedColor.Blue),
            new LedPosition('A', 9, LedColor.Blue),
            new LedPosition('C', 8, LedColor.Blue),
            new LedPosition('B', 9, LedColor.Blue),
            new LedPosition('B', 8, LedColor.Blue),
            new LedPosition('C', 9, LedColor.Blue),
            new LedPosition('A', 8, LedColor.Blue),
            new LedPosition('D', 9, LedColor.Blue),
            new LedPosition('B', 10, LedColor.Blue),
            new LedPosition('C', 10, LedColor.Blue),
            new LedPosition('A', 10, LedColor.Blue),
            new LedPosition('D', 10, LedColor.Blue),
            new LedPosition('A', 10, LedColor.Red),
            new LedPosition('D', 11, LedColor.Red),
            new LedPosition('B', 10, LedColor.Red),
            new LedPosition('C', 11, LedColor.Red),
            new LedPosition('C', 10, LedColor.Red),
            new LedPosition('B', 11, LedColor.Red),
            new LedPosition('D', 10, LedColor.Red),
            new LedPosition('A', 11, LedColor.Red),
            new LedPosition('C', 12, LedColor.Red),
            new LedPosition('B', 12, LedColor.Red),
            new LedPosition('D', 12, LedColor.Red),
            new LedPosition('A', 12, LedColor.Red),
            new LedPosition('D', 11, LedColor.Blue),
            new LedPosition('A', 12, LedColor.Blue),
            new LedPosition('C', 11, LedColor.Blue),
            new LedPosition('B', 12, LedColor.Blue),
            new LedPosition('B', 11, LedColor.Blue),
            new LedPosition('C', 12, LedColor.Blue),
            new LedPosition('A', 11, LedColor.Blue),
            new LedPosition('D', 12, LedColor.Blue)
         };

      /// <summary>
      /// Board 1 Positions
      /// </summary>
      private static readonly LedPosition[] msrBoard1Positions = new LedPosition[] {
            new LedPosition('G', 12, LedColor.Red),
            new LedPosition('F', 12, LedColor.Red),
            new LedPosition('H', 12, LedColor.Red),
            new LedPosition('E', 12, LedColor.Red),
            new LedPosition('H', 12, LedColor.Blue),
            new LedPosition('E', 11, LedColor.Blue),
            new LedPosition('G', 12, LedColor.Blue),
            new LedPosition('F', 11, LedColor.Blue),
            new LedPosition('F', 12, LedColor.Blue),
            new LedPosition('G', 11, LedColor.Blue),
            new LedPosition('E', 12, LedColor.Blue),
            new LedPosition('H', 11, LedColor.Blue),
            new LedPosition('F', 10, LedColor.Blue),
            new LedPosition('G', 10, LedColor.Blue),
            new LedPosition('E', 10, LedColor.Blue),
            new LedPosition('H', 10, LedColor.Blue),
            new LedPosition('E', 11, LedColor.Red),
            new LedPosition('H', 10, LedColor.Red),
            new LedPosition('F', 11, LedColor.Red),
            new LedPosition('G', 10, LedColor.Red),
            new LedPosition('G', 11, LedColor.Red),
            new LedPosition('F', 10, LedColor.Red),
            new LedPosition('H', 11, LedColor.Red),
            new LedPosition('E', 10, LedColor.Red),
            new LedPosition('G', 9, LedColor.Red),
            new LedPosition('F', 9, LedColor.Red),
            new LedPosition('H', 9, LedColor.Red),
            new LedPosition('E', 9, LedColor.Red),
            new LedPosition('H', 9, LedColor.Blue),
            new LedPosition('E', 8, LedColor.Blue),
            new LedPosition('G', 9, LedColor.Blue),
            new LedPosition('F', 8, LedColor.Blue),
            new LedPosition('F', 9, LedColor.Blue),
            new LedPosition('G', 8, LedColor.Blue),
            new LedPosition('E', 9, LedColor.Blue),
            new LedPosition('H', 8, LedColor.Blue),
            new LedPosition('F', 7, LedColor.Blue),
            new LedPosition('G', 7, LedColor.Blue),
            new LedPosition('E', 7, LedColor.Blue),
            new LedPosition('H', 7, LedColor.Blue),
            new LedPosition('E', 8, LedColor.Red),
            new LedPosition('H', 7, LedColor.Red),
            new LedPosition('F', 8, LedColor.Red),
            new LedPosition('G', 7, LedColor.Red),
            new LedPosition('G', 8, LedColor.Red),
            new LedPosition('F', 7, LedColor.Red),
            new LedPosition('H', 8, LedColor.Red),
            new LedPosition('E', 7, LedColor.Red),
            new LedPosition('G', 6, LedColor.Red),
            new LedPosition('F', 6, LedColor.Red),
            new LedPosition('H', 6, LedColor.Red),
            new LedPosition('E', 6, LedColor.Red),
            new LedPosition('H', 6, LedColor.Blue),
            new LedPosition('E', 5, LedColor.Blue),
            new LedPosition('G', 6, LedColor.Blue),
            new LedPosition('F', 5, LedColor.Blue),
            new LedPosition('F', 6, LedColor.Blue),
            new LedPosition('G', 5, LedColor.Blue),
            new LedPosition('E', 6, LedColor.Blue),
            new LedPosition('H', 5, LedColor.Blue),
            new LedPosition('F', 4, LedColor.Blue),
            new LedPosition('G', 4, LedColor.Blue),
            new LedPosition('E', 4, LedColor.Blue),
            new LedPosition('H', 4, LedColor.Blue),
            new LedPosition('E', 5, LedColor.Red),
            new LedPosition('H', 4, LedColor.Red),
            new LedPosition('F', 5, LedColor.Red),
            new LedPosition('G', 4, LedColor.Red),
            new LedPosition('G', 5, LedColor.Red),
            new LedPosition('F', 4, LedColor.Red),
            new LedPosition('H', 5, LedColor.Red),
            new LedPosition('E', 4, LedColor.Red),
            new LedPosition('G', 3, LedColor.Red),
            new LedPosition('F', 3, LedColor.Red),
            new LedPosition('H', 3, LedColor.Red),
            new LedPosition('E', 3, LedColor.Red),
            new LedPosition('H', 3, LedColor.Blue),
            new LedPosition('E', 2, LedColor.Blue),
            new LedPosition('G', 3, LedColor.Blue),
            new LedPosition('F', 2, LedColor.Blue),
            new LedPosition('F', 3, LedColor.Blue),
            new LedPosition('G', 2, LedColor.Blue),
            new LedPosition('E', 3, LedColor.Blue),
            new LedPosition('H', 2, LedColor.Blue),
            new LedPosition('F', 1, LedColor.Blue),
            new LedPosition('G', 1, LedColor.Blue),
            new LedPosition('E', 1, LedColor.Blue),
            new LedPosition('H', 1, LedColor.Blue),
            new LedPosition('E', 2, LedColor.Red),
            new LedPosition('H', 1, LedColor.Red),
            new LedPosition('F', 2, LedColor.Red),
            new LedPosition('G', 1, LedColor.Red),
            new LedPosition('G', 2, LedColor.Red),
            new LedPosition('F', 1, LedColor.Red),
            new LedPosition('H', 2, LedColor.Red),
            new LedPosition('E', 1, LedColor.Red)
         };

      /// <summary>
      /// Generate well Led Map for binary outpput
      /// </summary>
      /// <returns></returns>
      internal static IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> GenerateMap()
      {
         // Each key maps to a one-element array holding a single LedId, the same shape
         // FortyEightWell produces. LedMap's constructor adds every LedId to its reverse
         // dictionary, so a repeated LedId would throw there.
         var rMap = new Dictionary<LedPosition, IEnumerable<LedId>>();
         // Copies board 0's table, replacing Red with Green and keeping Blue. The source tables
         // stay untouched, but the generated map contains no Red or Orange keys. So on any 96-well
         // plate, looking up a Red position through LedMap's indexer throws KeyNotFoundException
         // and TryGetValue returns false. For example, the table entry ('A', 1, Red) becomes a key
         // for well A1 with Green. The copy uses the two-argument LedPosition constructor that
         // takes the existing Well value.
         var lBoard0Positions = msrBoard0Positions.Select(a => new LedPosition(a.Well, a.LedColor == LedColor.Red ? LedColor.Green : a.LedColor)).ToArray();
         // Same conversion for board 1. Its table lists rows E to H with columns running from 12
         // down to 1, in blocks of 24 entries covering three columns each. Board 0's table is the
         // mirror of this, running from column 1 up to 12 in the same blocks.
         var lBoard1Positions = msrBoard1Positions.Select(a => new LedPosition(a.Well, a.LedColor == LedColor.Red ? LedColor.Green : a.LedColor)).ToArray();

         // The byte counter stays within 0 to 95, one LED index per table entry on each board.
         // Both boards share it, so one pass fills 192 keys. Dictionary.Add throws
         // ArgumentException if two table entries turn into the same position after the
         // Red-to-Green step. Because LedMap builds its maps in a static initializer, such a
         // repeat surfaces as a TypeInitializationException on first use of LedMap.
         for (byte rIndex = 0; rIndex < 96; rIndex++)
         {
            // Entries are taken from the end of the table. Index 0 pairs with element 95, ('D',
            // 12, Blue); index 1 pairs with element 94, ('A', 11, Blue); and index 95 pairs with
            // element 0, ('B', 1, Blue). The LedId is formed from the board number and this index.
            rMap.Add(lBoard0Positions[95 - rIndex], new[] { new LedId(0, rIndex) });
            // Board 1 follows the same reversed order. Index 0 pairs with element 95, ('E', 1,
            // Red), which is stored as E1 Green, and index 95 pairs with element 0, ('G', 12,
            // Red), stored as G12 Green.
            rMap.Add(lBoard1Positions[95 - rIndex], new[] { new LedId(1, rIndex) });
         }

         // LedMap keeps this dictionary as its forward map by assigning the reference it receives.
         return rMap;
      }
   }
}
