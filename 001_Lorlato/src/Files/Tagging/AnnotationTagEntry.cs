/*
 * A located event tag that carries a free-text note, stored after the base tag fields. Its local
 * part is the length-prefixed UTF-8 note, padded to a 4-byte boundary. SizeOfMembers gives that
 * same size to the base constructor during construction. Instances never change: Revise,
 * OffsetStartingSample, CloneToRevision and CloneToNewLocation each return a new entry with the
 * same tag Guid. Deserialize reads only the note; the caller supplies the base fields it has
 * already parsed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Lorlato.NaCl.Electrodes;
using static Lorlato.Files.Serdes;

namespace Lorlato.Files.Tagging {
  public sealed class AnnotationTagEntry : LocationEventTagEntry {
    public readonly string NoteText;

    public const int MinSize = StringSerDesExtensions.MinSize;

    /// <summary>
    /// Bytes written by Serialize: the base part plus the padded note.
    /// </summary>
    public override int Size => base.Size + LocalSize;

    private const int mcNumberOfStringFields = 1;

    /// <summary>
    /// Rounds up to a multiple of 4: the note "Hi" needs 4 + 2 = 6 bytes and is stored in 8, while
    /// an empty or null note takes 4.
    /// </summary>
    private int LocalSize => (NoteText.SerializedSize() + 3) & ~3;


    /// <summary>
    /// The tag type comes from aAnnotationType: its default value marks a user annotation and any
    /// other value a system one. The creation date is the current local time.
    /// </summary>
    public AnnotationTagEntry(AnnotationType        aAnnotationType,
                              string                aUserNoteText,
                              ElectrodePosition     aLocation,
                              double                aSamplingFrequency,
                              long                  aEventTimeSample,
                              long                  aDuration,
                              Guid                  aTagGuid,
                              int                   aRevisionNumber, 
                              FileInfo              aFileInfo = null,
                              long                  aStart    = -1)
      : this(aAnnotationType == default(AnnotationType) ? TagType.UserAnnotation : TagType.SystemAnnotation, aUserNoteText, aLocation, aSamplingFrequency, aEventTimeSample, aDuration, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart) {}


    /// <summary>
    /// Every construction path goes through here. Callers choose the creation date, so clones keep
    /// the original date while revisions pass the current time.
    /// </summary>
    private AnnotationTagEntry(TagType                 aType,
                               string                  aUserNoteText,
                               ElectrodePosition       aLocation,
                               double                  aSamplingFrequency,
                               long                    aEventTimeSample,
                               long                    aDuration,
                               DateTime                aCreatedDate,
                               Guid                    aTagGuid,
                               int                     aRevisionNumber,
                               FileInfo                aFileInfo = null,
                               long                    aStart    = -1)
      : base(aLocation, aSamplingFrequency, aEventTimeSample, aDuration, aType, aCreatedDate, aTagGuid, aRevisionNumber,  SizeOfMembers(aUserNoteText), aFileInfo, aStart) {
      NoteText    = aUserNoteText;
    }

    /// <summary>
    /// Copies every field, creation date included, and changes only the revision number.
    /// </summary>
    public override TagEntry CloneToRevision(int aRevision) {
      return new AnnotationTagEntry(Type, NoteText, Location, SamplingFrequency, EventTimeSample, EventDurationSamples, CreationDate, TagGuid, aRevision, SourceFile);
    }
    /// <summary>
    /// A null argument keeps the current value, so pass null to keep the note and "" to empty it.
    /// The result gets a new creation time and RevisionNumber + 1 (revision 4 becomes 5) with the
    /// same Guid.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantArgumentNameForLiteralExpression")]
    public AnnotationTagEntry Revise(string aUserNoteText = null,
                                     long?  aEventTimeSample = null,
                                     long?  aDuration = null)
      => new AnnotationTagEntry (Type,
                                 aUserNoteText.IsNotNull() ? aUserNoteText : NoteText,
                                 Location,
                                 SamplingFrequency,
                                 aEventTimeSample.HasValue ? aEventTimeSample.Value : EventTimeSample,
                                 aDuration.       HasValue ? aDuration.Value        : EventDurationSamples,
                                 DateTime.Now,
                                 TagGuid,
                                 RevisionNumber + 1,
                                 SourceFile);


    public override EventTagEntry OffsetStartingSample(long aSampleOffset) {
      // Rejects shifts that would put the event before sample 0: at sample 100, an offset of -150
      // throws, while -40 produces a revision at sample 60.
      if (EventTimeSample + aSampleOffset < 0) {
        throw new ArgumentOutOfRangeException("Event Time Sample cannot be negative!");
      }
      return Revise(null, EventTimeSample + aSampleOffset);
    }

    public override bool Equals(object aObj) {
      AnnotationTagEntry tActual = aObj as AnnotationTagEntry;
      if (tActual.IsNull()) {
        return false;
      }
      // Comparing sizes first rejects notes whose padded lengths differ before any field-by-field
      // comparison.
      if (tActual.Size != Size) {
        return false;
      }
      return base.Equals(aObj) && tActual.NoteText == NoteText;
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
      return new AnnotationTagEntry (Type,
                                     NoteText,
                                     Location,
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
      return string.Format("{0}, NoteText: {1}", base.ToString(), NoteText);
    }

    /// <summary>
    /// Static form of LocalSize, needed because the constructor must pass the size to base before
    /// NoteText is assigned.
    /// </summary>
    static int SizeOfMembers(string aNoteText) => (aNoteText.SerializedSize() + 3) & ~3;

    public override void Serialize(byte[] aTarget, int aOffset = 0) {
      unsafe {
        base.Serialize(aTarget, aOffset);
        // The note starts right after the base part, and the whole padded local region is checked
        // before any byte is written.
        int iteratableOffset = base.Size + aOffset;
        VerifyCanActOn(aTarget, iteratableOffset, LocalSize);
        fixed (byte* fB = aTarget) {
          iteratableOffset += NoteText.Serialize(aTarget, iteratableOffset);
          // The bytes from the end of the note up to aOffset + Size, which is the entry's end, are
          // handed to AddPadding.
          AddPadding(iteratableOffset, aOffset + Size, fB);
        }
      }
    }
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    internal static unsafe AnnotationTagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber, double aFrequency, long aEventTimeSample, long aDuration, ElectrodePosition aPosition, byte[] aTarget, int aOffset = 0,  FileInfo aSource = null, long aStart = -1) {

      // aOffset must point at the note's length prefix, just past the base fields; the padding
      // after the note is not read here.
      VerifyCanActOn(aTarget, aOffset, StringSerDesExtensions.MinSize);
      fixed (byte* fB = aTarget) {
        int iteratableOffset = aOffset;
        string text = StringSerDesExtensions.Deserialize(aTarget, iteratableOffset);
        return new AnnotationTagEntry(aType,
                                      text,
                                      aPosition,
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
