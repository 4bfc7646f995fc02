/*
 * Tracks the revision history of one tag, identified by its GUID and creation date. A file-backed
 * tag maps revision numbers to entry indexes in a LorlatoFile, and it reads Head by looking up the
 * index stored for HeadRevisionNumber. A tag without a file keeps a single in-memory entry
 * instead. Update, Delete and Restore store a new entry, which for file-backed tags also moves the
 * head revision forward, and then raise Modified. Tag<tTag> stores the first entry at revision 0
 * and restricts updates to entries of its type or deleted entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Lorlato.Files.Tagging {
	public abstract class Tag {
		public readonly DateTime CreationDate;
		public readonly Guid TagGuid;

		protected int HeadRevisionNumber;

		protected readonly LorlatoFile mrBackingFile;
		/// <summary>
		/// Maps a revision number to the index of its entry in the backing file; without a file it
		/// holds only 0 → -1.
		/// </summary>
		protected readonly Dictionary<int, int> mrTagHistory;

		TagEntry mNonFileBackedTagEntry;
		const string mcBadRevisionNumberError = "This tag's history does not contain a revision matching the given number.";

		public abstract void Update(TagEntry aNewRevision);
		public event Action<TagEntry> Modified;

		internal Tag(TagEntry aNewTag, LorlatoFile aSource = null) {
			this.CreationDate = aNewTag.CreationDate;
			this.TagGuid = aNewTag.TagGuid;

			this.mrTagHistory = new Dictionary<int, int>();
			this.HeadRevisionNumber = 0;

			this.mrBackingFile = aSource;
		}

		public TagEntry Head {
			// A file-backed head is resolved through the history on every read, so it reflects
			// whatever index the current head revision maps to.
			get => mrBackingFile.IsNotNull() ? (TagEntry)mrBackingFile.GetEntryAtIndex(mrTagHistory[this.HeadRevisionNumber]) : mNonFileBackedTagEntry;
			protected set {
				if(mrBackingFile.IsNotNull()) {
					throw new NotSupportedException("Cannot set the Head tag for a file-backed tag.");
				}

				mNonFileBackedTagEntry = value;
			}
		}

		// Used internally by the file when loaded from an LorlatoFile and should not be used externally
		internal void Delete(TagEntry aDeletedTag) {
			if(mrBackingFile.IsNotNull()) {
				this.mrTagHistory.Add(++this.HeadRevisionNumber, mrBackingFile.IndexOf(aDeletedTag));
			} else {
				mNonFileBackedTagEntry = aDeletedTag.CloneToRevision(0);
			}
			OnModified(this.Head);
		}

		// Intended for external use
		public void Delete() {
			if(mrBackingFile.IsNotNull()) {
				// Appends the current head's deleted form and records its file index under the
				// next revision number.
				var deleted = (TagEntry)mrBackingFile.Append(this.Head.DeletedTagEntry);
				this.mrTagHistory.Add(++this.HeadRevisionNumber, mrBackingFile.IndexOf(deleted));
			} else {
				mNonFileBackedTagEntry = this.Head.DeletedTagEntry;
			}
			OnModified(this.Head);
		}

		public void Restore() {
			// Should not restore an un-deleted tag or a tag without a backing file
			if(mrBackingFile.IsNull() || this.IsDeleted == false) {
				return;
			}

			// Most recent successfully deleted entry
			TagEntry deleted = this.Head;
			int idx = this.mrTagHistory[this.HeadRevisionNumber];

			// Walks revisions from newest to oldest and stops at the first stored entry that is
			// not deleted. For example, with 0→5 (live) and 1→9 (deleted), key 1 gives a deleted
			// entry, key 0 gives index 5, and the loop breaks. That entry is then cloned as
			// revision 2.
			foreach(int key in this.mrTagHistory.Keys.OrderByDescending(aValue => aValue)) {
				idx = this.mrTagHistory[key];

				// Negative indexes have no stored entry and are skipped.
				if(idx >= 0) {
					deleted = (TagEntry)this.mrBackingFile.GetEntryAtIndex(idx);

					if(!deleted.IsDeleted) {
						break;
					}
				}
			}

			// Could not find an entry in this tag's revision history that was non-deleted.
			if(deleted.IsDeleted) {
				return;
			}

			// Restoring appends a new revision copied from the live entry, instead of moving the
			// head back, so the history keeps growing.
			TagEntry revisedDeleted = deleted.CloneToRevision(++this.HeadRevisionNumber);
			var revised = (TagEntry)mrBackingFile.Append(revisedDeleted, false);
			mrTagHistory.Add(this.HeadRevisionNumber, mrBackingFile.IndexOf(revised));
			OnModified(this.Head);
		}

		public bool IsDeleted => this.Head.IsDeleted;
		public bool IsReadOnly => mrBackingFile.IsNotNull() && !mrBackingFile.IsWritable;
		public DateTime LastModifiedDate => this.Head.CreationDate;

		protected void OnModified(TagEntry aTag) {
			if(Modified.IsNotNull()) {
				Modified.Invoke(aTag);
			}
		}

		public TagEntry this[int aRevisionNumber] {
			get {
				if(mrBackingFile.IsNull()) {
					// Revision lookup needs a backing file; in-memory tags have no indexed
					// history.
					throw new NullReferenceException("No backing file for tag.");
				} else if(!mrTagHistory.ContainsKey(aRevisionNumber)) {
					throw new ArgumentOutOfRangeException("aRevisionNumber", mcBadRevisionNumberError);
				} else {
					return (TagEntry)mrBackingFile.GetEntryAtIndex(mrTagHistory[aRevisionNumber]);
				}
			}
		}

		public IEnumerator<TagEntry> GetEnumerator() {
			if(mrBackingFile.IsNull()) {
				// In-memory tags enumerate as empty even though they have a Head.
				return new LinkedList<TagEntry>().GetEnumerator();
			} else {
				return new TagEnumerator(mrTagHistory.Values.GetEnumerator(), mrBackingFile);
			}
		}

		public override string ToString() {
			return this.Head.ToString();
		}

		/// <summary>
		/// Maps file indexes to entries lazily, reading each entry from the file only when Current
		/// is read.
		/// </summary>
		class TagEnumerator : IEnumerator<TagEntry> {
			public TagEnumerator(IEnumerator<int> aIndexes, LorlatoFile aSourceFile) {
				mrIndexes = aIndexes;
				mrSourceFile = aSourceFile;
			}

			public void Dispose() {
				mrIndexes.Dispose();
			}

			public bool MoveNext() {
				return mrIndexes.MoveNext();
			}

			public void Reset() {
				mrIndexes.Reset();
			}

			public TagEntry Current => (TagEntry)mrSourceFile.GetEntryAtIndex(mrIndexes.Current);

			object IEnumerator.Current => Current;

			readonly IEnumerator<int> mrIndexes;
			readonly LorlatoFile mrSourceFile;
		}
	}

	public class Tag<tTag> : Tag, IEnumerable<TagEntry> where tTag : TagEntry {
		const string mcInitialTagIsDeletedError = "Tag<tTag> objects should not be initialized with deleted TagEntries!";
		public Tag(tTag aNewTag) : this(aNewTag, null) {
		}

		internal Tag(tTag aNewTag, LorlatoFile aSource) : base(aNewTag, aSource) {
			// Will match revision number automatically
			tTag copyTag = (tTag)aNewTag.CloneToRevision(HeadRevisionNumber);

			if(mrBackingFile.IsNull()) {
				mrTagHistory.Add(this.HeadRevisionNumber, -1);
				this.Head = copyTag;
			} else {
				// An entry already in the file is recorded as it is; otherwise the revision-0 copy
				// is appended and its index used.
				tTag storedTag = (mrBackingFile.IndexOf(aNewTag) == -1)
					? (tTag)mrBackingFile.Append(copyTag)
					: aNewTag;
				mrTagHistory.Add(this.HeadRevisionNumber, mrBackingFile.IndexOf(storedTag));
			}
		}

		public override void Update(TagEntry aNewRevision) {
			if(!this.TagGuid.Equals(aNewRevision.TagGuid)) {
				throw new ArgumentException("Updated tag GUID does not match current tag GUID!");
			}

			if(!(aNewRevision is tTag) && !aNewRevision.IsDeleted) {
				throw new ArgumentException($"aNewRevision tag must to be of type {typeof(tTag)} or Deleted!");
			}

			// In-memory tags keep revision 0 and replace the head, while file-backed tags take the
			// next number.
			this.HeadRevisionNumber = mrBackingFile.IsNull() ? 0 : (this.HeadRevisionNumber + 1);
			if(mrBackingFile.IsNotNull()) {
				// An entry already present in the file keeps its own revision number rather than
				// being re-cloned to the new one.
				Entry storedTag = mrBackingFile.IndexOf(aNewRevision) == -1 ? mrBackingFile.Append(aNewRevision.CloneToRevision(HeadRevisionNumber)) : aNewRevision;
				mrTagHistory.Add(this.HeadRevisionNumber, mrBackingFile.IndexOf(storedTag));
			} else {
				this.Head = aNewRevision.CloneToRevision(HeadRevisionNumber);
			}

			// Listeners receive the argument as passed, not the stored or cloned copy.
			OnModified(aNewRevision);
		}

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
