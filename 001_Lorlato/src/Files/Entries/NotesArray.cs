/*
 * A file entry that keeps the revision history of the notes, ordered by revision so the last
 * element is the current head. Update appends a revision derived from the head. Serialize writes
 * each notes record back to back in 618-byte slots. WriteNotesInPlace trims the list to what the
 * entry's current block holds and hands the older revisions back to the caller. All access to the
 * list takes a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorlato.Files.Entries
{
    public class NotesArray : Entry
    {
        readonly List<Notes> mrNotesArray = new List<Notes>();

        #region Constructor

        public NotesArray(Notes[] aNotes, FileInfo aSourceFile = null, long aStart = -1)
            : base(aSourceFile, aStart, new EntryRecord(EntryRecordID.NotesArray, aNotes.Length * Notes.Size))
        {
            mrNotesArray = new List<Notes>(aNotes);
            // Sorting uses Notes.CompareTo, so revisions end up in ascending order and HeadNotes
            // is the highest one.
            mrNotesArray.Sort();
        }

        #endregion

        /// <summary>
        /// The number of 618-byte slots in the entry's current block length; for example, a length
        /// of 1236 gives 2.
        /// </summary>
        public int CurrentFileDataBlockEntryCapcity => (int)Length / Notes.Size;

        public long Size
        {
            get
            {
                lock (mrNotesArray)
                {
                    return mrNotesArray.Count * Notes.Size;
                }
            }
        }

        public Notes HeadNotes
        {
            get
            {
                lock (mrNotesArray)
                {
                    // Throws ArgumentOutOfRangeException when the list is empty.
                    return mrNotesArray[mrNotesArray.Count - 1];
                }
            }
        }

        public void Update(string aInvestigator, string aExperimentId, string aDescription)
        {
            Update(
                Tuple.Create(NotesField.Investigator, aInvestigator),
                Tuple.Create(NotesField.RecordingName, aExperimentId),
                Tuple.Create(NotesField.Description, aDescription));
        }

        public Notes Update(params Tuple<NotesField, string>[] aChanges)
        {
            // HeadNotes takes the same lock again on this thread, which Monitor allows.
            lock (mrNotesArray)
            {

                var lNotes = HeadNotes.ReviseFrom(aChanges);
                mrNotesArray.Add(lNotes);
                return lNotes;
            }
        }

        public Notes[] WriteNotesInPlace(LorlatoFile aFile)
        {
            lock (mrNotesArray)
            {
                int lCurrentCapacity = CurrentFileDataBlockEntryCapcity;
                // The surplus of notes over slots; for example, 5 notes with capacity 2 gives 3.
                // The count must be at least the capacity for RemoveRange to accept this value.
                int lCountPreviousToCapacity = mrNotesArray.Count - lCurrentCapacity;

                // The oldest revisions are returned to the caller and removed, leaving the newest
                // ones that fit in the block.
                var lNotesToWrite = mrNotesArray.Take(lCountPreviousToCapacity).ToArray();
                mrNotesArray.RemoveRange(0, lCountPreviousToCapacity);
                // Rewrites this entry in the file with the trimmed list.
                aFile.ReplaceEntry(this, this);
                return lNotesToWrite;

            }
        }

        public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart)
        {
            lock (mrNotesArray)
            {
                return new NotesArray(mrNotesArray.ToArray(), aSourceFile, aStart);
            }
        }

        #region Serlization

        public override void Serialize(byte[] aTarget, int aOffset = 0)
        {
            lock (mrNotesArray)
            {
                Serdes.VerifyCanActOn(aTarget, aOffset, this.Size);
                var lCount = mrNotesArray.Count;
                for (int i = 0; i < lCount; i++)
                {
                    mrNotesArray[i].Serialize(aTarget, aOffset + (Notes.Size * i));
                }
            }
        }

        public static NotesArray Deserialize(int aSize, byte[] aTarget, int aOffset = 0, FileInfo aSourceFile = null, long aStart = -1)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, aSize);
            Notes[] lNotes;
            // A size of 50 * 12 = 600 bytes matches a lone legacy text block with no revision
            // data.
            if (aSize == Notes.MaxRecordingNameChar * 12)
            {
                lNotes = new[] { Notes.Deserialize(aTarget, aOffset, true) };
            }
            else if ((aSize % Notes.Size) == 0)
            {
                // Any exact multiple of 618 holds that many current-format records laid out back
                // to back.
                int lCount = aSize / Notes.Size;
                lNotes = new Notes[lCount];
                for (int i = 0; i < lCount; i++)
                {
                    lNotes[i] = Notes.Deserialize(aTarget, aOffset + (Notes.Size * i), false);
                }
            }
            else
            {
                throw new ArgumentException("Invalid length");
            }
            return new NotesArray(lNotes, aSourceFile, aStart);
        }

        #endregion
    }
}
