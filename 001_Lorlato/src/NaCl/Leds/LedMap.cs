using System;
using System.Collections.Generic;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.Leds.Plates;


namespace Lorlato.NaCl.Leds
{
   /// <summary>
   /// Defines the led map over a multi-well array
   /// </summary>
   public class LedMap : IReadOnlyDictionary<LedId, LedPosition>, IReadOnlyDictionary<LedPosition, IEnumerable<LedId>>
   {
      /// <summary>
      /// Mappings from plate type to well location
      /// </summary>
      private static readonly Dictionary<PlateType, LedMap> msrMaps = new Dictionary<PlateType, LedMap>
      {
            { PlateType.FortyEightWell, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellTransparent, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellEStimPlus, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellLumos, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellCircuit, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellAccuSpot, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.FortyEightWellOptiClear, new LedMap(FortyEightWell.GenerateMap()) },
            { PlateType.NinetySixWell, new LedMap(NinetySixWell.GenerateMap()) },
            { PlateType.NinetySixWellTransparent, new LedMap(NinetySixWell.GenerateMap()) },
            { PlateType.NinetySixWellCircuit, new LedMap(NinetySixWell.GenerateMap()) },
            { PlateType.NinetySixWellLumos, new LedMap(NinetySixWell.GenerateMap()) },
            { PlateType.NinetySixWellOptiClear, new LedMap(NinetySixWell.GenerateMap()) },
            { PlateType.TwentyFourWell, new LedMap(TwentyFourWell.GenerateMap()) },
            { PlateType.TwentyFourWellCircuit, new LedMap(TwentyFourWell.GenerateMap()) },
            { PlateType.TwentyFourWellLumos, new LedMap(TwentyFourWell.GenerateMap()) },
            { PlateType.TwentyFourWellOptiClear, new LedMap(TwentyFourWell.GenerateMap()) },
            { PlateType.NinetySixWellEStimPlus, new LedMap(NinetySixWell.GenerateMap()) }

      };

      /// <summary>
      /// Map from well and led color to an Id
      /// </summary>
      private readonly IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> mrMap;

      /// <summary>
      /// Map from led id to position
      /// </summary>
      private readonly IReadOnlyDictionary<LedId, LedPosition> mrReverseMap;

      /// <summary>
      /// Constructor, hidden to force plate type constrctor
      /// </summary>
      /// <param name="aMap"></param>
      private LedMap(IReadOnlyDictionary<LedPosition, IEnumerable<LedId>> aMap)
      {
         // Every id listed under a position is mapped back to that position. An id listed twice,
         // even under different positions, makes Add throw, which stops the static map table from
         // building.
         mrMap = aMap;
         var lReverseMap = new Dictionary<LedId, LedPosition>();

         foreach (var lKey in mrMap.Keys)
         {
            foreach (var lValue in mrMap[lKey])
            {
               lReverseMap.Add(lValue, lKey);
            }
         }

         mrReverseMap = lReverseMap;
      }

      /// <summary>
      /// Plate constructor
      /// </summary>
      /// <param name="aPlateType"></param>
      public static LedMap Map(PlateType aPlateType)
      {
         // Unsupported plate types throw here rather than returning null. Use IsSuppported to test
         // first.
         if (!msrMaps.TryGetValue(aPlateType, out var lLedMap))
         {
            throw new ArgumentException($"Mapping for plate type '{aPlateType}' does not exist");
         }

         return lLedMap;
      }

      /// <summary>
      /// Determines if well is suported
      /// </summary>
      /// <param name="aPlateType"></param>
      /// <returns></returns>
      public static bool IsSuppported(PlateType aPlateType)
      {
         // A plate type is supported only if it is listed in msrMaps.
         return msrMaps.ContainsKey(aPlateType);
      }

      /// <summary>
      /// To well count
      /// </summary>
      public int Count => mrMap.Count;

      /// <summary>
      /// To index ignoring location
      /// </summary>
      /// <param name="aKey"></param>
      /// <returns></returns>
      public IEnumerable<LedId> this[LedPosition aKey] => mrMap[aKey];

      /// <summary>
      /// To Located electrode element
      /// </summary>
      /// <param name="key"></param>
      /// <returns></returns>
      public LedPosition this[LedId key] => mrReverseMap[key];

      /// <summary>
      /// Inidicates if key is matchable
      /// </summary>
      /// <param name="aKey"></param>
      /// <returns></returns>
      public bool TryGetValue(LedPosition aKey, out IEnumerable<LedId> aValue)
      {
         return mrMap.TryGetValue(aKey, out aValue);
      }
      /// <summary>
      /// Indicates if key is contained within plate
      /// </summary>
      /// <param name="aKey"></param>
      /// <param name="aValue"></param>
      /// <returns></returns>
      public bool TryGetValue(LedId aKey, out LedPosition aValue)
      {
         return mrReverseMap.TryGetValue(aKey, out aValue);
      }

      /// <summary>
      /// Tuple dictionary test
      /// </summary>
      /// <param name="aKey"></param>
      /// <returns></returns>
      bool IReadOnlyDictionary<LedPosition, IEnumerable<LedId>>.ContainsKey(LedPosition aKey)
      {
         return mrMap.ContainsKey(aKey);
      }

      /// <summary>
      /// Tuple location keys
      /// </summary>
      IEnumerable<LedPosition> IReadOnlyDictionary<LedPosition, IEnumerable<LedId>>.Keys
      {
         get
         {
            return mrMap.Keys;
         }
      }

      /// <summary>
      /// Tuple element values
      /// </summary>
      IEnumerable<IEnumerable<LedId>> IReadOnlyDictionary<LedPosition, IEnumerable<LedId>>.Values
      {
         get
         {
            return mrMap.Values;
         }
      }

      /// <summary>
      /// Tuple enumerator
      /// </summary>
      /// <returns></returns>
      IEnumerator<KeyValuePair<LedPosition, IEnumerable<LedId>>> IEnumerable<KeyValuePair<LedPosition, IEnumerable<LedId>>>.GetEnumerator()
      {
         return mrMap.GetEnumerator();
      }

      /// <summary>
      /// Un-typed accessor
      /// </summary>
      /// <returns></returns>
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         // The untyped enumerator walks the position-to-id map, not the reverse map.
         return mrMap.GetEnumerator();
      }

      /// <summary>
      /// Key test
      /// </summary>
      /// <param name="aKey"></param>
      /// <returns></returns>
      bool IReadOnlyDictionary<LedId, LedPosition>.ContainsKey(LedId aKey)
      {
         return mrReverseMap.ContainsKey(aKey);
      }

      /// <summary>
      /// Key accessor
      /// </summary>
      IEnumerable<LedId> IReadOnlyDictionary<LedId, LedPosition>.Keys
      {
         get
         {
            return mrReverseMap.Keys;
         }
      }

      /// <summary>
      /// Values accessor
      /// </summary>
      IEnumerable<LedPosition> IReadOnlyDictionary<LedId, LedPosition>.Values
      {
         get
         {
            return mrReverseMap.Values;
         }
      }

      /// <summary>
      /// Key value accessor
      /// </summary>
      /// <returns></returns>
      IEnumerator<KeyValuePair<LedId, LedPosition>> IEnumerable<KeyValuePair<LedId, LedPosition>>.GetEnumerator()
      {
         return mrReverseMap.GetEnumerator();
      }
   }
}
