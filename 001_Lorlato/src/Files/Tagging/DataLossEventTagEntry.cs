/*
 * An event tag marking a span of lost samples, with an interpolation mode and a text description.
 * After the base event fields it stores the mode as one byte, then the length-prefixed UTF-8 text,
 * padded to a 4-byte boundary. Entries never change: Revise, OffsetStartingSample, CloneToRevision
 * and CloneToNewLocation return new instances with the same tag Guid. Deserialize rebuilds an
 * entry from base fields the caller has already read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using static Lorlato.Files.Serdes;

namespace Lorlato.Files.Tagging {
  public class DataLossEventTagEntry : EventTagEntry {

    #region Fields
    public readonly InterpolationMode InterpolationMode;
    public readonly string LossEventText;

    /// <summary>
    /// The smallest local part: the mode byte plus an empty string's 4-byte prefix, 5 bytes.
    /// </summary>
    public const int MinSize = sizeof(byte) + StringSerDesExtensions.MinSize;

    public override int Size => base.Size + LocalSize;

    /// <summary>
    /// Mode byte plus text, rounded up to a multiple of 4. Text "Hi" gives 1 + 6 = 7 bytes, stored
    /// in 8; empty text gives 5, also stored in 8.
    /// </summary>
    private int LocalSize => (LossEventText.SerializedSize() + sizeof(byte) + 3) & ~3;
    #endregion


    /// <summary>
    /// Entry point for new tags: the creation date is the current local time and the type is
    /// DataLossEvent.
    /// </summary>
    public DataLossEventTagEntry(InterpolationMode aMode,
                                 string            aLossEventText,
                                 double            aSamplingFrequency,
                                 long              aEventTimeSample,
                                 long              aDuration,
                                 Guid              aTagGuid,
                                 int               aRevisionNumber,
                                 FileInfo          aFileInfo = null,
                                 long              aStart = -1)
      : base(aSamplingFrequency, aEventTimeSample, aDuration, TagType.DataLossEvent, DateTime.Now, aTagGuid, aRevisionNumber, SizeOfMembers(aLossEventText), aFileInfo, aStart) {
      this.InterpolationMode = aMode;
      this.LossEventText = aLossEventText;
    }

    /// <summary>
    /// Used when the creation date must be carried over, as in clones and deserialization.
    /// </summary>
    [SuppressMessage("ReSharper", "ConvertToNullCoalescingCompoundAssignment")]
    private DataLossEventTagEntry(InterpolationMode aMode,
                                  string            aLossEventText,
                                  double            aSamplingFrequency,
                                  long              aEventTimeSample,
                                  long              aDuration,
                                  DateTime          aCreatedDate,
                                  Guid              aTagGuid,
                                  int               aRevisionNumber,
                                  FileInfo          aFileInfo = null,
                                  long              aStart    = -1)
      : base(aSamplingFrequency, aEventTimeSample, aDuration, TagType.DataLossEvent, aCreatedDate, aTagGuid, aRevisionNumber, SizeOfMembers(aLossEventText), aFileInfo, aStart) {
      this.InterpolationMode = aMode;
      this.LossEventText     = aLossEventText;
    }

    /// <summary>
    /// Keeps every field, creation date included, and changes only the revision number.
    /// </summary>
    public override TagEntry CloneToRevision(int aRevision) {
      return new DataLossEventTagEntry(this.InterpolationMode, LossEventText, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, aRevision,
        SourceFile);
    }

    /// <summary>
    /// A null argument keeps the current value. The result goes through the public constructor, so
    /// it gets a new creation time, and its revision is one higher with the same Guid.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantArgumentNameForLiteralExpression")]
    public DataLossEventTagEntry Revise(string aLossEventText = null, long? aEventTimeSample = null, long? aDuration = null, InterpolationMode? aMode = null) {
      return new DataLossEventTagEntry(aMode.HasValue ? aMode.Value : InterpolationMode,
                                       aLossEventText.IsNotNull() ? aLossEventText : LossEventText,
                                       SamplingFrequency,
                                       aEventTimeSample.HasValue ? aEventTimeSample.Value : EventTimeSample,
                                       aDuration.HasValue ? aDuration.Value : EventDurationSamples,
                                       TagGuid,
                                       RevisionNumber + 1,
                                       SourceFile);
    }

    public override EventTagEntry OffsetStartingSample(long aSampleOffset) {
      // A shift that would move the event below sample 0 throws; from sample 20, an offset of -20
      // gives sample 0 and is allowed.
      if (EventTimeSample + aSampleOffset < 0) {
        throw new ArgumentOutOfRangeException("Event Time Sample cannot be negative!");
      }
      return Revise(null, EventTimeSample + aSampleOffset);
    }

    public override bool Equals(object aObj) {
      DataLossEventTagEntry tActual = aObj as DataLossEventTagEntry;
      if (tActual.IsNull()) {
        return false;
      }
      if (tActual.Size != Size) {
        return false;
      }
      // Both the text and the mode must match, as well as the base fields.
      return base.Equals(aObj) && tActual.LossEventText == LossEventText && tActual.InterpolationMode == this.InterpolationMode;
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
      return new DataLossEventTagEntry(
        this.InterpolationMode,
        LossEventText,
        SamplingFrequency,
        EventTimeSample,
        EventDurationSamples,
        CreationDate,
        TagGuid,
        RevisionNumber,
        aSourceFile,
        aStart);
    }

    public override string ToString() {
      return string.Format("{0}, InterpolationMode: {1}, LossEventText: {2}",
                           base.ToString(),
                           this.InterpolationMode.ToString(),
                           LossEventText);
    }

    /// <summary>
    /// Static form of LocalSize, so the constructor can pass the size to base before the text field
    /// is set.
    /// </summary>
    static int SizeOfMembers(string aLossEventText) => (aLossEventText.SerializedSize() + sizeof(byte) + 3) & ~3;

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0) {
      base.Serialize(aTarget, aOffset);
      int iteratableOffset = base.Size + aOffset;
      VerifyCanActOn(aTarget, iteratableOffset, LocalSize);
      fixed (byte* fB = aTarget) {
        // The mode is stored as one byte, so only values from 0 to 255 round-trip. The text
        // follows immediately, with no alignment between them.
        aTarget[iteratableOffset++] = (byte)this.InterpolationMode;
        iteratableOffset            += LossEventText.Serialize(aTarget, iteratableOffset); 
        // The bytes from the end of the text up to aOffset + Size, which is the entry's end, are
        // passed to AddPadding.
        AddPadding(iteratableOffset, aOffset + Size, fB);
      }
    }

    [SuppressMessage("ReSharper", "NegativeEqualityExpression")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    internal static unsafe DataLossEventTagEntry Deserialize(DateTime aCreationDate, Guid aGuid, int aRevisionNumber, double aFrequency, long aEventTimeSample, long aDuration, byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1) {

      // aOffset points just past the base fields. This check covers the mode byte and a string
      // prefix, and StringSerDesExtensions.Deserialize then checks the text length itself.
      VerifyCanActOn(aTarget, aOffset, MinSize);
      fixed (byte* fB = aTarget) {
        int iteratableOffset = aOffset;
        byte mode = aTarget[iteratableOffset++];

        string text = StringSerDesExtensions.Deserialize(aTarget, iteratableOffset);
        return new DataLossEventTagEntry((InterpolationMode)mode,
                                         text,
                                         aFrequency,
                                         aEventTimeSample,
                                         aDuration,
                                         aCreationDate,
                                         aGuid,
                                         aRevisionNumber,
                                         aSource,
                                         aStart);
      }
    }
  }
}
