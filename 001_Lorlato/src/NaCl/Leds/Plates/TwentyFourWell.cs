/*
 * Builds a map from each LED position to the two LED ids listed for it, using two fixed 96-entry
 * tables, one per board. An entry's index in its table is the number passed to LedId for that
 * board. Board 0 lists only rows A and B and board 1 only rows C and D, each with columns 1 to 6
 * in four colors. Every such position appears exactly twice in its table, two entries apart within
 * a block of four. GenerateMap walks board 0 and then board 1, and collects the first and last
 * index found for each position.
 */
using System.Collections.Generic;

namespace Lorlato.NaCl.Leds.Plates
{
    internal class TwentyFourWell
    {
        #region Offset Fields

        /// <summary>
        /// The index in this array is the LED number used with board 0. Entries come in blocks of
        /// four shaped x, y, x, y, so each position turns up at index i and i + 2. The 48
        /// combinations of rows A and B, columns 1 to 6 and four colors each appear exactly twice.
        /// </summary>
        private static readonly LedPosition[] msrBoard0Positions =
        {
            new LedPosition('B', 6, LedColor.Orange),
            new LedPosition('A', 6, LedColor.Yellow),
            new LedPosition('B', 6, LedColor.Orange),
            new LedPosition('A', 6, LedColor.Yellow),
            new LedPosition('B', 6, LedColor.Green),
            new LedPosition('A', 6, LedColor.Red),
            new LedPosition('B', 6, LedColor.Green),
            new LedPosition('A', 6, LedColor.Red),
            new LedPosition('A', 6, LedColor.Orange),
            new LedPosition('A', 6, LedColor.Green),
            new LedPosition('A', 6, LedColor.Orange),
            new LedPosition('A', 6, LedColor.Green),
            new LedPosition('B', 6, LedColor.Red),
            new LedPosition('A', 5, LedColor.Green),
            new LedPosition('B', 6, LedColor.Red),
            new LedPosition('A', 5, LedColor.Green),
            new LedPosition('B', 6, LedColor.Yellow),
            new LedPosition('A', 5, LedColor.Orange),
            new LedPosition('B', 6, LedColor.Yellow),
            new LedPosition('A', 5, LedColor.Orange),
            new LedPosition('B', 5, LedColor.Orange),
            new LedPosition('B', 5, LedColor.Green),
            new LedPosition('B', 5, LedColor.Orange),
            new LedPosition('B', 5, LedColor.Green),
            new LedPosition('A', 5, LedColor.Red),
            new LedPosition('B', 4, LedColor.Green),
            new LedPosition('A', 5, LedColor.Red),
            new LedPosition('B', 4, LedColor.Green),
            new LedPosition('A', 5, LedColor.Yellow),
            new LedPosition('B', 4, LedColor.Orange),
            new LedPosition('A', 5, LedColor.Yellow),
            new LedPosition('B', 4, LedColor.Orange),
            new LedPosition('B', 5, LedColor.Red),
            new LedPosition('B', 5, LedColor.Yellow),
            new LedPosition('B', 5, LedColor.Red),
            new LedPosition('B', 5, LedColor.Yellow),
            new LedPosition('A', 4, LedColor.Orange),
            new LedPosition('B', 4, LedColor.Yellow),
            new LedPosition('A', 4, LedColor.Orange),
            new LedPosition('B', 4, LedColor.Yellow),
            new LedPosition('A', 4, LedColor.Green),
            new LedPosition('B', 4, LedColor.Red),
            new LedPosition('A', 4, LedColor.Green),
            new LedPosition('B', 4, LedColor.Red),
            new LedPosition('A', 4, LedColor.Red),
            new LedPosition('A', 4, LedColor.Yellow),
            new LedPosition('A', 4, LedColor.Red),
            new LedPosition('A', 4, LedColor.Yellow),
            new LedPosition('B', 3, LedColor.Orange),
            new LedPosition('A', 3, LedColor.Yellow),
            new LedPosition('B', 3, LedColor.Orange),
            new LedPosition('A', 3, LedColor.Yellow),
            new LedPosition('B', 3, LedColor.Green),
            new LedPosition('A', 3, LedColor.Red),
            new LedPosition('B', 3, LedColor.Green),
            new LedPosition('A', 3, LedColor.Red),
            new LedPosition('A', 3, LedColor.Orange),
            new LedPosition('A', 3, LedColor.Green),
            new LedPosition('A', 3, LedColor.Orange),
            new LedPosition('A', 3, LedColor.Green),
            new LedPosition('B', 3, LedColor.Red),
            new LedPosition('A', 2, LedColor.Green),
            new LedPosition('B', 3, LedColor.Red),
            new LedPosition('A', 2, LedColor.Green),
            new LedPosition('B', 3, LedColor.Yellow),
            new LedPosition('A', 2, LedColor.Orange),
            new LedPosition('B', 3, LedColor.Yellow),
            new LedPosition('A', 2, LedColor.Orange),
            new LedPosition('B', 2, LedColor.Orange),
            new LedPosition('B', 2, LedColor.Green),
            new LedPosition('B', 2, LedColor.Orange),
            new LedPosition('B', 2, LedColor.Green),
            new LedPosition('A', 2, LedColor.Red),
            new LedPosition('B', 1, LedColor.Green),
            new LedPosition('A', 2, LedColor.Red),
            new LedPosition('B', 1, LedColor.Green),
            new LedPosition('A', 2, LedColor.Yellow),
            new LedPosition('B', 1, LedColor.Orange),
            new LedPosition('A', 2, LedColor.Yellow),
            new LedPosition('B', 1, LedColor.Orange),
            new LedPosition('B', 2, LedColor.Red),
            new LedPosition('B', 2, LedColor.Yellow),
            new LedPosition('B', 2, LedColor.Red),
            new LedPosition('B', 2, LedColor.Yellow),
            new LedPosition('A', 1, LedColor.Orange),
            new LedPosition('B', 1, LedColor.Yellow),
            new LedPosition('A', 1, LedColor.Orange),
            new LedPosition('B', 1, LedColor.Yellow),
            new LedPosition('A', 1, LedColor.Green),
            new LedPosition('B', 1, LedColor.Red),
            new LedPosition('A', 1, LedColor.Green),
            new LedPosition('B', 1, LedColor.Red),
            new LedPosition('A', 1, LedColor.Red),
            new LedPosition('A', 1, LedColor.Yellow),
            new LedPosition('A', 1, LedColor.Red),
            new LedPosition('A', 1, LedColor.Yellow)
        };

        /// <summary>
        /// The board 1 counterpart with rows C and D, laid out in the same x, y, x, y blocks. No
        /// position here matches one in the board 0 table, because the row letters differ.
        /// </summary>
        private static readonly LedPosition[] msrBoard1Positions =
        {
            new LedPosition('C', 1, LedColor.Red),
            new LedPosition('D', 1, LedColor.Green),
            new LedPosition('C', 1, LedColor.Red),
            new LedPosition('D', 1, LedColor.Green),
            new LedPosition('C', 1, LedColor.Yellow),
            new LedPosition('D', 1, LedColor.Orange),
            new LedPosition('C', 1, LedColor.Yellow),
            new LedPosition('D', 1, LedColor.Orange),
            new LedPosition('D', 1, LedColor.Red),
            new LedPosition('D', 1, LedColor.Yellow),
            new LedPosition('D', 1, LedColor.Red),
            new LedPosition('D', 1, LedColor.Yellow),
            new LedPosition('C', 1, LedColor.Orange),
            new LedPosition('D', 2, LedColor.Yellow),
            new LedPosition('C', 1, LedColor.Orange),
            new LedPosition('D', 2, LedColor.Yellow),
            new LedPosition('C', 1, LedColor.Green),
            new LedPosition('D', 2, LedColor.Red),
            new LedPosition('C', 1, LedColor.Green),
            new LedPosition('D', 2, LedColor.Red),
            new LedPosition('C', 2, LedColor.Red),
            new LedPosition('C', 2, LedColor.Yellow),
            new LedPosition('C', 2, LedColor.Red),
            new LedPosition('C', 2, LedColor.Yellow),
            new LedPosition('D', 2, LedColor.Orange),
            new LedPosition('C', 3, LedColor.Yellow),
            new LedPosition('D', 2, LedColor.Orange),
            new LedPosition('C', 3, LedColor.Yellow),
            new LedPosition('D', 2, LedColor.Green),
            new LedPosition('C', 3, LedColor.Red),
            new LedPosition('D', 2, LedColor.Green),
            new LedPosition('C', 3, LedColor.Red),
            new LedPosition('C', 2, LedColor.Orange),
            new LedPosition('C', 2, LedColor.Green),
            new LedPosition('C', 2, LedColor.Orange),
            new LedPosition('C', 2, LedColor.Green),
            new LedPosition('D', 3, LedColor.Red),
            new LedPosition('C', 3, LedColor.Green),
            new LedPosition('D', 3, LedColor.Red),
            new LedPosition('C', 3, LedColor.Green),
            new LedPosition('D', 3, LedColor.Yellow),
            new LedPosition('C', 3, LedColor.Orange),
            new LedPosition('D', 3, LedColor.Yellow),
            new LedPosition('C', 3, LedColor.Orange),
            new LedPosition('D', 3, LedColor.Orange),
            new LedPosition('D', 3, LedColor.Green),
            new LedPosition('D', 3, LedColor.Orange),
            new LedPosition('D', 3, LedColor.Green),
            new LedPosition('C', 4, LedColor.Red),
            new LedPosition('D', 4, LedColor.Green),
            new LedPosition('C', 4, LedColor.Red),
            new LedPosition('D', 4, LedColor.Green),
            new LedPosition('C', 4, LedColor.Yellow),
            new LedPosition('D', 4, LedColor.Orange),
            new LedPosition('C', 4, LedColor.Yellow),
            new LedPosition('D', 4, LedColor.Orange),
            new LedPosition('D', 4, LedColor.Red),
            new LedPosition('D', 4, LedColor.Yellow),
            new LedPosition('D', 4, LedColor.Red),
            new LedPosition('D', 4, LedColor.Yellow),
            new LedPosition('C', 4, LedColor.Orange),
            new LedPosition('D', 5, LedColor.Yellow),
            new LedPosition('C', 4, LedColor.Orange),
            new LedPosition('D', 5, LedColor.Yellow),
            new LedPosition('C', 4, LedColor.Green),
            new LedPosition('D', 5, LedColor.Red),
            new LedPosition('C', 4, LedColor.Green),
            new LedPosition('D', 5, LedColor.Red),
            new LedPosition('C', 5, LedColor.Red),
            new LedPosition('C', 5, LedColor.Yellow),
            new LedPosition('C', 5, LedColor.Red),
            new LedPosition('C', 5, LedColor.Yellow),
            new LedPosition('D', 5, LedColor.Orange),
            new LedPosition('C', 6, LedColor.Yellow),
            new LedPosition('D', 5, LedColor.Orange),
            new LedPosition('C', 6, LedColor.Yellow),
            new LedPosition('D', 5, LedColor.Green),
            new LedPosition('C', 6, LedColor.Red),
            new LedPosition('D', 5, LedColor.Green),
            new LedPosition('C', 6, LedColor.Red),
            new LedPosition('C', 5, LedColor.Orange),
            new LedPosition('C', 5, LedColor.Green),
            new LedPosition('C', 5, LedColor.Orange),
            new LedPosition('C', 5, LedColor.Green),
            new LedPosition('D', 6, LedColor.Red),
            new LedPosition('C', 6, LedColor.Green),
            new LedPosition('D', 6, LedColor.Red),
            new LedPosition('C', 6, LedColor.Green),
            new LedPosition('D', 6, LedColor.Yellow),
            new LedPosition('C', 6, LedColor.Orange),
            new LedPosition('D', 6, LedColor.Yellow),
            new LedPosition('C', 6, LedColor.Orange),
            new LedPosition('D', 6, LedColor.Orange),
            new LedPosition('D', 6, LedColor.Green),
            new LedPosition('D', 6, LedColor.Orange),
            new LedPosition('D', 6, LedColor.Green)
        };
        #endregion

        /// <summary>
        /// Returns one entry per distinct position whose value is a two-element LedId array: the
        /// first slot holds the first index where the position was seen and the second slot the
        /// last. For example, B6 orange on board 0 sits at indexes 0 and 2, giving LedId(0, 0) and
        /// LedId(0, 2).
        /// </summary>
        internal static IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> GenerateMap()
        {
            Dictionary<LedPosition, IEnumerable<LedId>> lrPositionMap = new Dictionary<LedPosition, IEnumerable<LedId>>();

            // The bound of 96 is the length of each table, and a shorter table would throw
            // IndexOutOfRangeException here.
            for (byte lverCount = 0; lverCount < 96; lverCount++)
            {
                LedPosition lrPosition = msrBoard0Positions[lverCount];
                // Repeats are found through the dictionary's key equality for LedPosition. A
                // repeat overwrites only the second slot, so a third occurrence would replace the
                // second instead of being added. The cast back to LedId[] holds because every
                // value is created as an array in this method.
                if (lrPositionMap.ContainsKey(lrPosition))
                {
                    ((LedId[])lrPositionMap[lrPosition])[1] = new LedId(0, lverCount);
                }
                else
                {
                    // Both slots start at the same id, so a position listed only once would map to
                    // the same LED in both slots.
                    lrPositionMap[lrPosition] = new[] { new LedId(0, lverCount), new LedId(0, lverCount) };
                }
            }
            // Runs after board 0. If a board 1 entry matched a board 0 key, its id would replace
            // that key's second slot, and the disjoint row letters keep this from happening.
            for (byte lverCount = 0; lverCount < 96; lverCount++)
            {
                LedPosition lrPosition = msrBoard1Positions[lverCount];
                // Same pairing rule as the board 0 loop, with board number 1 in each LedId.
                if (lrPositionMap.ContainsKey(lrPosition))
                {
                    ((LedId[])lrPositionMap[lrPosition])[1] = new LedId(1, lverCount);
                }
                else
                {
                    lrPositionMap[lrPosition] = new[] { new LedId(1, lverCount), new LedId(1, lverCount) };
                }
            }
            // Callers get an IReadOnlyDictionary, but each value is the array built here, not a
            // copy.
            return lrPositionMap;
        }
    }
}
