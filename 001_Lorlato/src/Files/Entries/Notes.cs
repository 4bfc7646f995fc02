/*
 * Holds one revision of a recording's notes as a fixed 600-character buffer split into
 * investigator, recording name and description fields, plus a revision number and date. Fields are
 * read and written through the offsets and lengths in NotesFieldExtensions, and each effective
 * change raises Changed. ReviseFrom makes a new revision by copying the text into a new instance
 * with the next revision number. Serialize and Deserialize use a 618-byte layout of ASCII text, a
 * 32-bit revision and a date, or a legacy form holding only the 600 text bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace Lorlato.Files.Entries
{
    public class Notes : IComparable
    {
        #region publicInstancenVars
        /// <summary>
        /// Equals the sum of the three field lengths (50 + 50 + 500), so the fields cover the
        /// buffer exactly.
        /// </summary>
        const uint mcStringLength = 600;

        public readonly UInt32 RevisionNumber;
        public readonly DateTime RevisionDate;

        #endregion

        #region Constructors
        private Notes(string aNotes = "")
            : this(aNotes, DateTimeSerialization.Now)
        {

        }

        private Notes(string aNotes, DateTime aOriginDate)
            : this(aNotes, Notes.OriginalRevision, aOriginDate)
        {

        }

        /// <summary>
        /// Backing store for all fields; unused characters stay '\0', which GetField strips.
        /// </summary>
        private readonly Char[] mrNotes = new char[Notes.mcStringLength];
        private Notes(string aNotes, UInt32 aRevisionNumber, DateTime aRevisionDate)
        {
            Text = aNotes;
            RevisionNumber = aRevisionNumber;
            RevisionDate = aRevisionDate;
        }

        internal Notes(DateTime aRevisionDate, string aInvestigator, string aRecordingName, string aDescription)
            : this(aRevisionDate, Tuple.Create(NotesField.Investigator, aInvestigator),
                  Tuple.Create(NotesField.RecordingName, aRecordingName),
                  Tuple.Create(NotesField.Description, aDescription))
        {

        }

        public Notes(string aInvestigator, string aRecordingName, string aDescription)
            : this(Tuple.Create(NotesField.Investigator, aInvestigator),
                  Tuple.Create(NotesField.RecordingName, aRecordingName),
                  Tuple.Create(NotesField.Description, aDescription))
        {

        }

        public Notes(params Tuple<NotesField, string>[] aValues)
            : this(DateTimeSerialization.Now, aValues)
        {

        }

        /// <summary>
        /// Starts from an empty text and applies each field in order, so a later tuple for the same
        /// field wins; the notes carry aRevisionDate.
        /// </summary>
        internal Notes(DateTime aRevisionDate, params Tuple<NotesField, string>[] aValues)
            : this("", aRevisionDate)
        {
            foreach (var item in aValues)
            {
                SetField(item.Item1, item.Item2);
            }
        }
        #endregion

        #region Events
        public event NotesEventArgs.Handler Changed;
        #endregion

        #region Properties

        public string Investigator => GetField(NotesField.Investigator);

        public string RecordingName => GetField(NotesField.RecordingName);

        public string Description => GetField(NotesField.Description);

        public bool IsReadOnly { get; }

        private String Text
        {
            get
            {
                return new string(mrNotes);
            }
            // Clears the whole buffer before copying, so a shorter value never leaves characters
            // of the old one behind; values over 600 characters throw ArgumentException.
            set
            {
                if (value == null)
                {
                    value = String.Empty;
                }
                if (value.Length > mcStringLength)
                {
                    throw new ArgumentException();
                }
                for (int i = 0; i < mrNotes.Length; i++)
                {
                    mrNotes[i] = '\0';
                }
                if (!String.IsNullOrEmpty(value))
                {
                    value.ToCharArray().CopyTo(mrNotes, 0);
                }

            }

        }
        #endregion


        #region Serialization
        internal const int MaxInvestigatorChar = 50;
        internal const int MaxRecordingNameChar = 50;
        internal const int MaxDescriptionIdChar = 500;
        internal const uint UnknownRevison = UInt32.MaxValue;
        internal const uint OriginalRevision = 0;
        /// <summary>
        /// Layout: the 600 text bytes come first, the revision number takes four bytes at offset
        /// 600, and the serialized date starts at offset 604.
        /// </summary>
        public const int Size = 618;

        public unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, Size);
            long lOffset;
            using (var lMemoryStream = new MemoryStream(aTarget))
            {
                lMemoryStream.Seek(aOffset, SeekOrigin.Begin);
                // ASCII writes one byte per character, so the 600-character buffer, including its
                // '\0' padding, fills exactly the text area.
                var lStreamWriter = new StreamWriter(lMemoryStream, Encoding.ASCII);

                lStreamWriter.Write(this.Text);
                lStreamWriter.Flush();
                // Closing the writer flushes the text into aTarget before the revision and date
                // are written after it.
                lStreamWriter.Close();

            }

            lOffset = aOffset + mcStringLength;

            // Pins the buffer so the revision can be stored through a pointer at aOffset + 600.
            fixed (byte* dataPtr = &aTarget[0])
            {
                *(int*)(dataPtr + lOffset) = (int)RevisionNumber;

                lOffset = lOffset + sizeof(int);
            }

            DateTimeSerialization.SerializeDateTime(RevisionDate).CopyTo(aTarget, lOffset);
        }

        public unsafe static Notes Deserialize(byte[] aTarget, int aOffset = 0, bool aAsLegacy = false)
        {
            // The legacy form only needs the 600 text bytes; the current form needs the full 618.
            Serdes.VerifyCanActOn(aTarget, aOffset, aAsLegacy ? (int)Notes.mcStringLength : Notes.Size);
            UInt32 lRevision;
            DateTime lRevisionDate;
            fixed (byte* lTargetptr = &aTarget[0])
            {
                long lOffset = aOffset;
                var lStringptr = lTargetptr + lOffset;



                // Reads the 600 text bytes as ASCII; '\0' padding stays in the string and refills
                // the character buffer as it was.
                String lString = new string((sbyte*)lStringptr, 0, 600, Encoding.ASCII);
                if (aAsLegacy)
                {
                    // Legacy records carry no revision data, so they read as the original revision
                    // dated DateTime.MinValue.
                    lRevision = Notes.OriginalRevision;
                    lRevisionDate = DateTime.MinValue;
                }
                else
                {


                    lOffset = lOffset + mcStringLength;

                    lRevision = *(uint*)(lTargetptr + lOffset);
                    lOffset = lOffset + sizeof(uint);
                    lRevisionDate = DateTimeSerialization.DeserializeDateTime(aTarget, (int)lOffset);


                }
                return new Notes(lString, lRevision, lRevisionDate);
            }

        }

        public Notes Clone()
        {
            // Copies text, revision and date, but the clone starts with no Changed subscribers.
            return new Notes(Text, RevisionNumber, RevisionDate);
        }

        public Notes ReviseFrom(string aInvestigator, string aRecordingName, string aDescription)
        {
            return ReviseFrom(Tuple.Create(NotesField.Investigator, aInvestigator),
                  Tuple.Create(NotesField.RecordingName, aRecordingName),
                  Tuple.Create(NotesField.Description, aDescription));
        }

        public Notes ReviseFrom(params Tuple<NotesField, string>[] aChanges)
        {
            // The revision is built on a copy carrying the next number, dated now; for example,
            // revision 3 yields 4.
            var lReviewedNotes = new Notes(Text, RevisionNumber + 1, DateTimeSerialization.Now);
            foreach (var item in aChanges)
            {
                lReviewedNotes.SetField(item.Item1, item.Item2);
            }
            // If the changes leave the text identical, the current instance is returned and no new
            // revision is produced.
            return lReviewedNotes.NotesEqual(this) ? this : lReviewedNotes;
        }

        /// <summary>
        /// Compares the text buffer only, ignoring revision and date.
        /// </summary>
        private bool NotesEqual(Notes aToComare)
        {
            return Text.Equals(aToComare.Text);
        }

        public override bool Equals(object aObj)
        {
            Notes lOtherNotes = aObj as Notes;

            if (lOtherNotes == null) { return false; }
            // Equality needs identical text, revision number and revision date.
            if (NotesEqual(lOtherNotes))
            {
                return RevisionNumber.Equals(lOtherNotes.RevisionNumber)
                    ? RevisionDate.Equals(lOtherNotes.RevisionDate)
                    : false;
            }
            return false;
        }

        public string GetField(NotesField aField)
        {
            // Cuts the field's slice from the buffer, drops '\0' padding and trims whitespace, so
            // an unset field reads as an empty string.
            return new string(mrNotes, aField.GetOffset(), aField.GetMaxLength()).Replace("\0", String.Empty).Trim();
        }

        private void OnChanged(NotesEventArgs aEventArgs)
        {
            if (aEventArgs == null)
            {
                throw new ArgumentNullException(nameof(aEventArgs));
            }
            this.Changed?.Invoke(this, aEventArgs);
        }

        public void SetField(NotesField aField, string aValue)
        {

            if (ObjectExtensions.IsNull(aValue))
            {
                aValue = String.Empty;
            }
            if (IsReadOnly)
            {
                throw new InvalidOperationException("This Field is Read-only");
            }
            // Values longer than the field are cut to its maximum length rather than rejected; for
            // example, a 70-character investigator keeps its first 50.
            var aValueToSet = aValue.Substring(0, Math.Min(aValue.Length, aField.GetMaxLength()));
            if (!ValidateField(aField, aValueToSet))
            {
                throw new ArgumentOutOfRangeException();
            }
            var lCurrentValue = GetField(aField);
            // Nothing is written and no Changed event is raised when the cut value equals the
            // stored one as read back by GetField.
            if (lCurrentValue == aValueToSet) { return; }

            // Padding with '\0' to the full field length overwrites any longer previous value,
            // within this field only.
            aValueToSet.PadRight(aField.GetMaxLength(), '\0').ToCharArray().CopyTo(mrNotes, aField.GetOffset());
            OnChanged(new NotesEventArgs(aField, lCurrentValue, aValueToSet));
            return;
        }

        public static bool ValidateField(NotesField aField, String aValue)
        {
            return aValue.Length <= aField.GetMaxLength();
        }
        #endregion

        /// <summary>
        /// Orders by revision number alone; aObj must be a Notes, or the cast throws.
        /// </summary>
        public int CompareTo(object aObj)
        {
            return this.RevisionNumber.CompareTo(((Notes)aObj).RevisionNumber);
        }
    }
}
