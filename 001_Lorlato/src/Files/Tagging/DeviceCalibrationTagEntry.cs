/*
 * A tag that holds device calibration data together with the analog mode it was taken in.
 * Instances made by the public constructor, Update or ReviseAnalogMode all use one fixed Guid.
 * After the base tag fields it stores the mode, aligns to a 4-byte boundary, then writes the
 * calibration block padded to 4 bytes. Deserialize receives the base fields from its caller and
 * reads only this local part.
 */
using System;
using System.IO;
using System.Text;
using Lorlato.NaCl.Hardware.Neurofaces;
using static Lorlato.Files.Serdes;

namespace Lorlato.Files.Tagging {
  public class DeviceCalibrationTagEntry : TagEntry {

    #region Fields
    /// <summary>
    /// Built once from the UTF-8 bytes of mcGuidBaseString by ByteArrayExtensions.ToGuid.
    /// Declaration order does not matter here, because a const is a compile-time value.
    /// </summary>
    readonly static Guid msrCalibrationGuid = ByteArrayExtensions.ToGuid(Encoding.UTF8.GetBytes(mcGuidBaseString), 0, 0);
    const string mcGuidBaseString           = "Lorlato Calibration Data";

    public readonly AnalogMode                RunningAnalogMode;
    public readonly NeurofaceCalibrationData  Calibrations;


    /// <summary>
    /// Pairs blank calibration data with the mode cast from -1, revision 0, and no file or start
    /// position.
    /// </summary>
    public static DeviceCalibrationTagEntry GetBlankCalibrationTag() {
      return new DeviceCalibrationTagEntry(unchecked ((AnalogMode) (-1)), NeurofaceCalibrationData.GetBlankCalibrationData(), 0, null, -1);
    }

    #endregion

    #region Constructors
    
    public DeviceCalibrationTagEntry(AnalogMode                aRunningAnalogMode,
                                     NeurofaceCalibrationData  aCalibrations,
                                     int                       aRevisionNumber = 0,
                                     FileInfo                  aFileInfo = null,
                                     long                      aStart    = -1) : this(aRunningAnalogMode, aCalibrations, DateTime.Now, msrCalibrationGuid, aRevisionNumber, aFileInfo, aStart) { }

    private DeviceCalibrationTagEntry(AnalogMode                aRunningAnalogMode,
                                      NeurofaceCalibrationData  aCalibrations,
                                      DateTime                  aCreatedDate,
                                      Guid                      aGuid,
                                      int                       aRevisionNumber = 0,
                                      FileInfo                  aFileInfo = null,
                                      long                      aStart    = -1)
      : base(TagType.NeurofaceCalibration, aCreatedDate, aGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aCalibrations)) {
      RunningAnalogMode = aRunningAnalogMode;
      Calibrations = aCalibrations;
    }

    #endregion

    #region Size Properties
    private int LocalSize => SizeOfMembers(Calibrations);
    
    public override int Size => base.Size + LocalSize; 
    #endregion

    #region Size Members

    private static int SizeOfMembers(NeurofaceCalibrationData aCalibrations) {
      // Four bytes hold the mode byte and its padding: mode at 0, data from 4. The data size is
      // then rounded up to a 4-byte boundary.
      return 4 + ((aCalibrations.GetSize() + 3) & ~3);
    }

    #endregion

    /// <summary>
    /// Builds a new tag with the given data, the current mode, the current time and the shared
    /// Guid. It uses the default revision 0 and leaves file and start unset.
    /// </summary>
    public DeviceCalibrationTagEntry Update(NeurofaceCalibrationData aCalibration) {
      return new DeviceCalibrationTagEntry(RunningAnalogMode, aCalibration, DateTime.Now, msrCalibrationGuid);
    }

    /// <summary>
    /// Changes only the mode and keeps the creation date; revision, file and start take their
    /// defaults.
    /// </summary>
    public DeviceCalibrationTagEntry ReviseAnalogMode(AnalogMode aAnalogMode) {
      return new DeviceCalibrationTagEntry(aAnalogMode, Calibrations, CreationDate, msrCalibrationGuid);
    }

    public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
      return new DeviceCalibrationTagEntry(RunningAnalogMode,
                                           Calibrations,
                                           CreationDate,
                                           TagGuid,
                                           RevisionNumber,
                                           aSourceFile,
                                           aStart);
    }

    /// <summary>
    /// Keeps every field, start position included, and changes only the revision number.
    /// </summary>
    public override TagEntry CloneToRevision(int aRevision) {
      return new DeviceCalibrationTagEntry(RunningAnalogMode,
                                           Calibrations,
                                           CreationDate,
                                           TagGuid,
                                           aRevision,
                                           SourceFile,
                                           Start);
    }

    /// <summary>
    /// Compares the base fields, then the mode, the calibration data and finally the size,
    /// returning false at the first mismatch.
    /// </summary>
    public override bool Equals(object aObj) {
      DeviceCalibrationTagEntry tActual = aObj as DeviceCalibrationTagEntry;
      if (tActual.IsNull()) {
        return false;
      }
      if (!base.Equals(aObj)) {
        return false;
      }
      if (tActual.RunningAnalogMode != RunningAnalogMode) {
        return false;
      }
      if (!tActual.Calibrations.Equals(Calibrations)) {
        return false;
      }
      if (tActual.Size != Size) {
        return false;
      }
      return true;
    }
    
    public override unsafe void Serialize(byte[] aTarget, int aOffset = 0) {
      // First serialize base members
      base.Serialize(aTarget, aOffset);
      int iteratableOffset = base.Size + aOffset;
      VerifyCanActOn(aTarget, iteratableOffset, LocalSize);
      fixed (byte* fB = aTarget) {
        *(AnalogMode*)(fB + iteratableOffset) = RunningAnalogMode;
        iteratableOffset++;
        // Rounds the absolute array position up to a multiple of 4, not the position relative to
        // aOffset: a mode written at index 36 moves on to 37 and then to 40.
        iteratableOffset = (iteratableOffset + 3) & ~3;
        // The calibration block's Serialize returns its byte count, which moves the offset to the
        // end of the data.
        iteratableOffset += Calibrations.Serialize(aTarget, iteratableOffset);
        // The gap up to aOffset + Size, which is the entry's end, goes to AddPadding.
        AddPadding(iteratableOffset, aOffset + Size, fB);
      }
    }

    internal static unsafe DeviceCalibrationTagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber,
                                                                 byte[] aTarget, int aOffset = 0, int aRemainingLength = -1, FileInfo aSource = null, long aStart = -1) {
      int remainingSize = aRemainingLength;
      // A negative aRemainingLength means everything from aOffset to the end of the array belongs
      // to this tag.
      if (remainingSize < 0) {
        remainingSize = aTarget.Length - aOffset;
      }
      VerifyCanActOn(aTarget, aOffset, remainingSize);
      fixed (byte* fB = aTarget) {
        int iteratableOffset = aOffset;
        // The mode is read as one signed byte, so a stored 0xFF sign-extends to -1 when cast back
        // to AnalogMode.
        var analogMode       = (sbyte) aTarget[iteratableOffset];
        iteratableOffset++;
        // Uses the same alignment as Serialize: starting at 37, the mode byte moves the position
        // to 38 and alignment to 40, so with 100 bytes remaining the calibration data gets 97.
        iteratableOffset = (iteratableOffset + 3) & ~3;
        // The remaining length excludes the bytes consumed since aOffset.
        NeurofaceCalibrationData calibration = NeurofaceCalibrationData.Deserialize(aTarget, iteratableOffset, remainingSize - (iteratableOffset - aOffset));
        return new DeviceCalibrationTagEntry((AnalogMode)analogMode,
                                             calibration,
                                             aCreationDate,
                                             aGuid,
                                             aRevisionNumber,
                                             aSource,
                                             aStart);
      }
    }
  }
}
