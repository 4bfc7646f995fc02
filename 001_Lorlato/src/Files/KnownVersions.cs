/*
 * Names the file header versions as major/minor constants and lists the recognised pairs. Major 0
 * covers the legacy layouts and major 1 the entry-based ones; CurrentHeaderVersionMinor has the
 * same value, 3, as AddedCombinedBlockVectorHeaders.
 */
using System;
using System.Collections.Generic;

namespace Lorlato.Files {
  public static class KnownVersions {
    public const ushort LegacyMajor                             = 0;
    public const ushort LegacySpecialMinor                      = 0;
    public const ushort LegacyMinorOne                          = 1;
    public const ushort LegacyMinorTwo                          = 2;

    public const ushort EntryRecordCompatiblityMinimumMajorVersion = 1;
    public const ushort EntryBasedMajor                            = 1;
    public const ushort EntryBasedOrigionalMinor                   = 0;
    public const ushort AddedTaggingMinor                          = 2;
    public const ushort AddedCombinedBlockVectorHeaders            = 3;

    public const ushort CurrentHeaderVersionMajor = 1;
    public const ushort CurrentHeaderVersionMinor = 3;

    public static IEnumerable<Tuple<ushort, ushort>> All {
      get {
        // Each read builds a new array, so a caller cannot alter the list. It yields five pairs in
        // this order: 0.0, 0.1, 0.2, 1.0 and the current 1.3.
        return new[] {
                       new Tuple<ushort, ushort>(LegacyMajor,       LegacySpecialMinor),
                       new Tuple<ushort, ushort>(LegacyMajor,       LegacyMinorOne),
                       new Tuple<ushort, ushort>(LegacyMajor,       LegacyMinorTwo),
                       new Tuple<ushort, ushort>(EntryBasedMajor,   EntryBasedOrigionalMinor),
                       new Tuple<ushort, ushort>(CurrentHeaderVersionMajor, CurrentHeaderVersionMinor),
                   };
      }
    }
  }
}
