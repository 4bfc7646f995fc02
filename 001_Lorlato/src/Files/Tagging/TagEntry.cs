/*
 * Defines the 36-byte header shared by every tag record (type, creation date, GUID and revision
 * number) and turns raw tag bytes back into typed tags. Deserialize reads the header itself, then
 * hands the remaining bytes to a per-type reader picked from a static table. Subclasses write the
 * header through the base Serialize before their own payload. If a type has no reader, is marked
 * Deleted, fails to parse, or yields a tag whose length differs from the record size, Deserialize
 * returns a DummyTagEntry that keeps only the header and the declared size, so the load goes on
 * and the record's byte span is kept. Problems go into the caller's collection as warnings instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;
using Lorlato.Files.Entries;
using Lorlato.NaCl.Channels;
using Lorlato.NaCl.Electrodes;
using System.IO;
using System.Collections;

namespace Lorlato.Files.Tagging
{
  /// <summary>
  /// The record size given to Entry is the 36 header bytes plus the payload size that the subclass
  /// passes as aChildTagSize.
  /// </summary>
  public abstract class TagEntry : Entry
  {
    #region Functions

    #region Constructors
    /// <summary>
    /// A null aTagGuid creates a fresh GUID, so a caller that wants to keep a tag's identity across
    /// revisions must pass the existing one.
    /// </summary>
    protected internal TagEntry(TagType aType,
                                DateTime aCreatedDate,
                                Guid? aTagGuid = null,
                                int aRevisionNumber = 0,
                                FileInfo? aFileInfo = null,
                                long aStart = 0,
                                long aChildTagSize = 0)
      : base(aFileInfo, aStart, new EntryRecord(EntryRecordID.Tag, aChildTagSize + mcMinSize))
    {
      //NOTE: it is extremely important that when saving DateTime Information
      //      we round to match the serialization scheme
      CreationDate = DateTimeSerialization.RoundDate(aCreatedDate);
      TagGuid = aTagGuid ?? Guid.NewGuid();
      Type = aType;
      RevisionNumber = aRevisionNumber;
    }

    #endregion

    #region  Serialization/Deserialization

    /// <summary>
    /// Payload readers get the header fields already parsed. aOffset points just past the 36-byte
    /// header, and aLength is the record size minus that header.
    /// </summary>
    protected internal delegate TagEntry Deserializer(TagType aType,
                                                      DateTime aCreationDate,
                                                      Guid aGuid,
                                                      int aRevisionNumber,
                                                      byte[] aTarget,
                                                      int aOffset = 0,
                                                      int aLength = -1,
                                                      FileInfo? aSource = null,
                                                      long aStart = -1);

    /// <summary>
    /// Types not listed here, Deleted included, have no reader and come back from Deserialize as
    /// DummyTagEntry. Several annotation and event types share EventTagEntry.Deserialize, which
    /// gets the type as its first argument.
    /// </summary>
    private static readonly Dictionary<TagType, Deserializer> msrDeserializers = new Dictionary<TagType, Deserializer>
    {
      {TagType.WellTreatment, LocationTagEntry.Deserialize},
      {TagType.StimulationChannelGroup, StimulationChannelGroupTagEntry.Deserialize},
      {TagType.StimulationWaveform, StimulationWaveformTagEntry.Deserialize},
      {TagType.UserAnnotation, EventTagEntry.Deserialize},
      {TagType.SystemAnnotation, EventTagEntry.Deserialize},
      {TagType.DataLossEvent, EventTagEntry.Deserialize},
      {TagType.StimulationEvent, EventTagEntry.Deserialize},
      {TagType.LeapInductionEvent, LeapInductionTagEntry.Deserialize},
      {TagType.NeurofaceCalibration, DeviceCalibrationTagEntry.Deserialize},
      {TagType.StimulationLedGroup, StimulationLedGroupTagEntry.Deserialize},
      {TagType.DoseEvent, EventTagEntry.Deserialize},
      {TagType.ViabilityImpedanceEvent, ViabilityImpedanceTagEntry.Deserialize},
      {TagType.StringDictonaryKeyValuePair, KeyValuePairTagEntry.Deserialize},
    };

    /// <summary>
    /// aByteSize is the full record size including the header, and the tag built by the payload
    /// reader must have a Length equal to it.
    /// </summary>
    public static TagEntry Deserialize(ICollection<IFileLoadProblem> aFileProblems, int aByteSize, byte[] aTarget, int aOffset = 0,
                                       FileInfo? aSource = null, long aStart = -1)
    {
      // Only the 36-byte header is checked here; the payload reader has to check its own bytes.
      Serdes.VerifyCanActOn(aTarget, aOffset, mcMinSize);

      unsafe
      {
        fixed (byte* apSource = aTarget)
        {
          int i = aOffset;
          // Header layout from aOffset: the type as a ushort at +0, the creation date in 14 bytes
          // at +2, the GUID in 16 bytes at +16 and the revision int at +32.
          var fType = (TagType)(*(ushort*)(apSource + i));
          i += 2;
          DateTime fCreationDate;
          // A bad date does not stop the load: DateTime.MinValue is used instead and a warning is
          // recorded.
          try { fCreationDate = DateTimeSerialization.DeserializeDateTime(aTarget, i); } catch (InvalidDataException) {
            fCreationDate = DateTime.MinValue;
            aFileProblems.Add(new FileLoadWarning(aSource, false, "TagType {0} has an invalid Created Time so we are using {1}", fType, fCreationDate));
          }
          i += 14;
          var fGuidBytes = new byte[sizeof(Guid)];
          for (var j = 0; j < fGuidBytes.Length; j++) {
            fGuidBytes[j] = *(apSource + i);
            i += 1;
          }
          var fTagGuid = new Guid(fGuidBytes);
          var fRevisionNumber = *(int*)(apSource + i);

          // Jumps to the payload by the fixed header size, so the payload always starts at aOffset
          // + 36.
          i = mcMinSize + aOffset;

          TagEntry? fTag = null;
          var fBadParse = false;
          try {
            // For a Deleted type no reader is called. fTag stays null, and the finally block puts
            // a dummy in its place without a warning.
            if (fType != TagType.Deleted && msrDeserializers.TryGetValue(fType, out var fDeserializer))
              fTag = fDeserializer(fType, fCreationDate, fTagGuid, fRevisionNumber, aTarget, i, aByteSize - mcMinSize, aSource, aStart);
          }
          catch (Exception e) {
            // fBadParse stops the finally block from adding a second warning for the same failure.
            aFileProblems.Add(new FileLoadWarning(aSource, false, "Unable to parse TagType {0} correctly: {1}", fType, e));
            fBadParse = true;
          }
          finally {
            // Example: with aByteSize 100, a reader that produces a 96-byte tag causes a length
            // warning, and a 100-byte dummy replaces it so the record's span stays intact.
            if (fTag is null || fTag!.Length != aByteSize) {
              if (!fBadParse && fType != TagType.Deleted) {
                if (fTag is null)
                  aFileProblems.Add(new FileLoadWarning(aSource, false, "Unable to parse TagType {0} correctly. Deserialized tag is null.", fType));
                else
                  aFileProblems.Add(new FileLoadWarning(aSource, false, "Unable to parse TagType {0} correctly. Tag is {1} bytes but I should have read {2} bytes.", fType, fTag!.Length, aByteSize));
              }
              // The dummy keeps the type, date, GUID and revision that were read from the header.
              fTag = new DummyTagEntry(fType, fCreationDate, fTagGuid, fRevisionNumber, aByteSize, aSource, aStart);
            }
          }
          // fTag is not null here, because the finally block replaced every null result.
          return fTag!;
        }
      }
    }

    /// <summary>
    /// Placeholder for records whose payload has no reader or could not be read, and for deletion
    /// markers. It has no payload fields of its own.
    /// </summary>
    protected internal class DummyTagEntry : TagEntry
    {
      #region Functions

      /// <summary>
      /// aByteSize is the whole record, so the header size is taken off here to get the child size,
      /// and the base constructor adds it back.
      /// </summary>
      public DummyTagEntry(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber, long aByteSize, FileInfo? aSource = null, long aStart = -1)
        : base(aType, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, aByteSize - mcMinSize)
      {}

      public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
      {
        return new DummyTagEntry(Type, CreationDate, TagGuid, RevisionNumber, Length, aSourceFile, aStart);
      }

      public override TagEntry CloneToRevision(int aRevision)
      {
        // Keeps the source file and start; only the revision changes.
        return new DummyTagEntry(Type, CreationDate, TagGuid, aRevision, Length, SourceFile, Start);
      }

      #endregion
    }

    #endregion

    #region Serialization

    public readonly DateTime CreationDate;
    public readonly Guid TagGuid;
    public readonly int RevisionNumber;
    public readonly TagType Type;

    /// <summary>
    /// The 14 date bytes match the fixed width that Deserialize skips after reading the date.
    /// </summary>
    private const int mcMinSize = sizeof(ushort) + //TagType
                                  14 + // CreationDate
                                  16 + // TagGuid
                                  sizeof(int); // RevisionNumber

    public abstract TagEntry CloneToRevision(int aRevision);

    /// <summary>
    /// Subclasses add their payload size on top of this header size.
    /// </summary>
    public virtual int Size => mcMinSize;

    public bool IsDeleted => Type == TagType.Deleted;

    /// <summary>
    /// Clones this tag entry, but with a type of 'Deleted'.
    /// Meaning that if it is placed in an evolution it will signify
    /// that this tag has been deleted.
    /// </summary>
    public TagEntry DeletedTagEntry => new DummyTagEntry(TagType.Deleted, CreationDate, TagGuid, RevisionNumber + 1, Length,
                                                         SourceFile, Start);

    /// <summary>
    /// This equals function is NOT 100% comprehensive
    /// child classes of TagEntry should do appropriate checks to insure equality.
    /// </summary>
    public override bool Equals(object aObj)
    {
      // Tags with the same GUID but a different revision or type are not equal.
      var aTag = aObj as TagEntry;
      if (aTag.IsNull())
        return false;

      return aTag!.TagGuid.Equals(TagGuid) && aTag!.RevisionNumber == RevisionNumber && aTag!.Type == Type && aTag.CreationDate.Equals(CreationDate);
    }

    public override string ToString()
    {
      return $"CreationDate: {CreationDate}, TagGuid: {TagGuid.ToString()}, RevisionNumber: {RevisionNumber}, Type: {Type.ToString()}";
    }

    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
    {
      Serdes.VerifyCanActOn(aTarget, aOffset, mcMinSize);
      fixed (byte* apTarget = aTarget)
      {
        var i = aOffset;

        *((TagType*)(apTarget + i)) = Type;
        // Moves on by 2 bytes, the same width as the ushort the reader takes.
        i += sizeof(ushort);
        //tag creationDate
        var creationDateInBytes = DateTimeSerialization.SerializeDateTime(CreationDate);
        Array.Copy(creationDateInBytes, 0, aTarget, i, creationDateInBytes.Length);
        i += creationDateInBytes.Length;
        //tagGuid
        var tagGuidBytes = TagGuid.ToByteArray();
        Array.Copy(tagGuidBytes, 0, aTarget, i, tagGuidBytes.Length);
        i += tagGuidBytes.Length;
        //revision number
        *((int*)(apTarget + i)) = RevisionNumber;
        i += sizeof(int);

        // Zero-fills any header bytes left unwritten, so all 36 bytes are set even if the date
        // encoding is shorter than 14.
        AddPadding(i, aOffset + mcMinSize, apTarget);
      }
    }

    /// <summary>
    /// Writes zeros from aPosition up to but not including aFinalPosition, and writes nothing if
    /// aPosition is already at or past it.
    /// </summary>
    protected static unsafe void AddPadding(int aPosition, int aFinalPosition, byte* apTarget)
    {

      while (aPosition < aFinalPosition)
        apTarget[aPosition++] = 0x00;
    }

    #endregion
    #endregion
  }
}
