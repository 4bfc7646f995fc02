/*
 * Sorts incoming tag entries by their TagType into per-type groups, each mapping a tag GUID to one
 * Tag object, and gives typed views over those groups. Every group shares one lock object (the
 * TagCollection instance), so a lock taken by any group blocks the others. Add dispatches each
 * entry to a group, where an entry whose GUID is already known updates that tag instead of
 * creating a new one. A Deleted entry is routed to whichever group already holds its GUID. Each
 * group's EntryAdded event is forwarded to the outer EntryAdded. The key-value group also keeps a
 * key-to-GUID index so its tags can be read and written as a string dictionary.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Lorlato.Files.Tagging
{
    public class TagCollection
    {
        #region Tag groups

        readonly SingleTypeTagCollection<WellTreatmentTagEntry> mrWellTags;

        readonly SingleTypeTagCollection<AnnotationTagEntry> mrAnnotationTags;

        readonly SingleTypeTagCollection<DataLossEventTagEntry> mrDataLossTags;

        readonly SingleTypeTagCollection<StimulationChannelGroupTagEntry> mrStimChannelGroupTags;

        readonly SingleTypeTagCollection<StimulationLedGroupTagEntry> mrStimLedGroupTags;

        readonly SingleTypeTagCollection<StimulationEventTagEntry> mrStimEventTags;

        readonly SingleTypeTagCollection<LeapInductionTagEntry> mrLeapInductionTags;

        readonly SingleTypeTagCollection<StimulationWaveformTagEntry> mrStimWaveformTags;

        readonly SingleTypeTagCollection<DeviceCalibrationTagEntry> mrCalibrationTags;

        readonly SingleTypeTagCollection<DoseTagEntry> mrDoseTags;

        readonly SingleTypeTagCollection<ViabilityImpedanceTagEntry> mrViabilityImpedanceTags;

        /// <summary>
        /// Serves three views at once: the key-value tag collection, the IStringTagDictionary and
        /// the read-only string dictionary.
        /// </summary>
        readonly StringDictonary mrStringDictionary;

        /// <summary>
        /// Receives dummy entries that are not of type Deleted, and any entry whose TagType has no
        /// dedicated group.
        /// </summary>
        readonly SingleTypeTagCollection<TagEntry> mrOtherTags;
        #endregion
        /// <summary>
        /// Every group receives SynchronizationObject, which is this instance, so all groups and
        /// the outer lock statements use one monitor.
        /// </summary>
        protected internal TagCollection(LorlatoFile aSourceFile)
        {
            mrWellTags = new SingleTypeTagCollection<WellTreatmentTagEntry>(aSourceFile, SynchronizationObject);
            mrAnnotationTags = new SingleTypeTagCollection<AnnotationTagEntry>(aSourceFile, SynchronizationObject);
            mrDataLossTags = new SingleTypeTagCollection<DataLossEventTagEntry>(aSourceFile, SynchronizationObject);
            mrStimChannelGroupTags = new SingleTypeTagCollection<StimulationChannelGroupTagEntry>(aSourceFile, SynchronizationObject);
            mrStimLedGroupTags = new SingleTypeTagCollection<StimulationLedGroupTagEntry>(aSourceFile, SynchronizationObject);
            mrStimEventTags = new SingleTypeTagCollection<StimulationEventTagEntry>(aSourceFile, SynchronizationObject);
            mrLeapInductionTags = new SingleTypeTagCollection<LeapInductionTagEntry>(aSourceFile, SynchronizationObject);
            mrStimWaveformTags = new SingleTypeTagCollection<StimulationWaveformTagEntry>(aSourceFile, SynchronizationObject);
            mrCalibrationTags = new SingleTypeTagCollection<DeviceCalibrationTagEntry>(aSourceFile, SynchronizationObject);
            mrDoseTags = new SingleTypeTagCollection<DoseTagEntry>(aSourceFile, SynchronizationObject);
            mrViabilityImpedanceTags = new SingleTypeTagCollection<ViabilityImpedanceTagEntry>(aSourceFile, SynchronizationObject);
            mrStringDictionary = new StringDictonary(aSourceFile, SynchronizationObject);
            mrOtherTags = new SingleTypeTagCollection<TagEntry>(aSourceFile, SynchronizationObject);

            // Each group's EntryAdded is forwarded through OnEntryAdded, so outer listeners see
            // additions and tag Modified notifications from every group.
            mrWellTags.EntryAdded += OnEntryAdded;
            mrAnnotationTags.EntryAdded += OnEntryAdded;
            mrDataLossTags.EntryAdded += OnEntryAdded;
            mrStimChannelGroupTags.EntryAdded += OnEntryAdded;
            mrStimLedGroupTags.EntryAdded += OnEntryAdded;
            mrStimEventTags.EntryAdded += OnEntryAdded;
            mrLeapInductionTags.EntryAdded += OnEntryAdded;
            mrStimWaveformTags.EntryAdded += OnEntryAdded;
            mrCalibrationTags.EntryAdded += OnEntryAdded;
            mrDoseTags.EntryAdded += OnEntryAdded;
            mrViabilityImpedanceTags.EntryAdded += OnEntryAdded;
            mrStringDictionary.EntryAdded += OnEntryAdded;
            mrOtherTags.EntryAdded += OnEntryAdded;
        }

        #region Tag collections

        public ICollection<Tag<WellTreatmentTagEntry>> WellTags => mrWellTags;

        public ICollection<Tag<AnnotationTagEntry>> AnnotationTags => mrAnnotationTags;

        public ICollection<Tag<DataLossEventTagEntry>> DataLossTags => mrDataLossTags;

        public ICollection<Tag<StimulationChannelGroupTagEntry>> StimChannelGroupTags => mrStimChannelGroupTags;

        public ICollection<Tag<StimulationLedGroupTagEntry>> StimLedGroupTags => mrStimLedGroupTags;

        public ICollection<Tag<StimulationEventTagEntry>> StimEventTags => mrStimEventTags;

        /// <summary>
        /// Picks the tag with the latest CreationDate, or null when the group is empty; OrderBy is
        /// stable, so among equal dates the last tag in dictionary enumeration order wins.
        /// </summary>
        public Tag<LeapInductionTagEntry> LeapInductionTag => mrLeapInductionTags.OrderBy(a => a.CreationDate).LastOrDefault();

        public ICollection<Tag<StimulationWaveformTagEntry>> StimWaveformTags => mrStimWaveformTags;

        /// <summary>
        /// Returns whichever calibration tag the group enumerates first, or null when there is
        /// none.
        /// </summary>
        public Tag<DeviceCalibrationTagEntry> CalibrationTag => mrCalibrationTags.FirstOrDefault();

        public ICollection<Tag<DoseTagEntry>> DoseTags => mrDoseTags;

        public ICollection<Tag<ViabilityImpedanceTagEntry>> ViabilityImpedanceTags => mrViabilityImpedanceTags;

        public ICollection<Tag<KeyValuePairTagEntry>> DictonaryKeyValuePairs => mrStringDictionary;

        public IStringTagDictionary Strings => mrStringDictionary;

        public IReadOnlyDictionary<string, string> ReadOnlyStrings => mrStringDictionary;

        public ICollection<Tag<TagEntry>> OtherTags => mrOtherTags;

        /// <summary>
        /// Lazy: annotations are yielded before doses, and each group takes its snapshot only when
        /// the caller's enumeration reaches it.
        /// </summary>
        public IEnumerable<Tag> UserEventTags => mrAnnotationTags.Concat(mrDoseTags.Cast<Tag>());

        #endregion

        /// <summary>
        /// Raised for each entry added to any group and for each Modified notification from a tag
        /// already held.
        /// </summary>
        public event Action<Entry> EntryAdded;

        public IEnumerable<EntryRecord> AllEntries
        {
            get
            {
                lock(SynchronizationObject)
                {
                    // Concat is lazy, so the lock here covers only building the query. The groups
                    // are read when the caller enumerates, and each one snapshots its tags under
                    // the shared lock at that point. The order of groups in the result is fixed by
                    // this chain.
                    return mrWellTags.AllEntryRecords
                        .Concat(mrAnnotationTags.AllEntryRecords)
                        .Concat(mrDataLossTags.AllEntryRecords)
                        .Concat(mrOtherTags.AllEntryRecords)
                        .Concat(mrStimChannelGroupTags.AllEntryRecords)
                        .Concat(mrStimLedGroupTags.AllEntryRecords)
                        .Concat(mrStimEventTags.AllEntryRecords)
                        .Concat(mrLeapInductionTags.AllEntryRecords)
                        .Concat(mrStimWaveformTags.AllEntryRecords)
                        .Concat(mrCalibrationTags.AllEntryRecords)
                        .Concat(mrStringDictionary.AllEntryRecords)
                        .Concat(mrDoseTags.AllEntryRecords)
                        .Concat(mrViabilityImpedanceTags.AllEntryRecords);
                }
            }
        }

        public IEnumerable<Tag> AllTags
        {
            get
            {
                lock (SynchronizationObject)
                {
                    // Concat<Tag> widens the first sequence to IEnumerable<Tag>, which lets the
                    // other Tag<T> sequences be appended through IEnumerable covariance; as with
                    // AllEntries, nothing is read until the result is enumerated.
                    return mrWellTags
                        .Concat<Tag>(mrAnnotationTags)
                        .Concat(mrDataLossTags)
                        .Concat(mrOtherTags)
                        .Concat(mrStimChannelGroupTags)
                        .Concat(mrStimLedGroupTags)
                        .Concat(mrStimEventTags)
                        .Concat(mrLeapInductionTags)
                        .Concat(mrStimWaveformTags)
                        .Concat(mrCalibrationTags)
                        .Concat(mrStringDictionary)
                        .Concat(mrDoseTags)
                        .Concat(mrViabilityImpedanceTags);
                }
            }
        }

        /// <summary>
        /// The null check skips the call when nobody has subscribed.
        /// </summary>
        void OnEntryAdded(Entry aEntry)
        {
            if (EntryAdded.IsNotNull()) EntryAdded(aEntry);
        }

        /// <summary>
        /// Searches the groups in a fixed order and returns the first tag with this GUID, or null
        /// if no group holds it. Contains and the indexer are separate locked calls.
        /// </summary>
        public Tag TryGetTagByGuid(Guid aTagGuid)
        {
            if (mrAnnotationTags.Contains(aTagGuid)) return mrAnnotationTags[aTagGuid];
            if (mrDataLossTags.Contains(aTagGuid)) return mrDataLossTags[aTagGuid];
            if (mrWellTags.Contains(aTagGuid)) return mrWellTags[aTagGuid];
            if (mrStimChannelGroupTags.Contains(aTagGuid)) return mrStimChannelGroupTags[aTagGuid];
            if (mrStimLedGroupTags.Contains(aTagGuid)) return mrStimLedGroupTags[aTagGuid];
            if (mrStimEventTags.Contains(aTagGuid)) return mrStimEventTags[aTagGuid];
            if (mrLeapInductionTags.Contains(aTagGuid)) return mrLeapInductionTags[aTagGuid];
            if (mrStimWaveformTags.Contains(aTagGuid)) return mrStimWaveformTags[aTagGuid];
            // The calibration group is matched only against the single tag CalibrationTag returns,
            // not by a GUID lookup in the group.
            if (CalibrationTag.IsNotNull() && CalibrationTag.TagGuid == aTagGuid) return CalibrationTag;
            if (mrDoseTags.Contains(aTagGuid)) return mrDoseTags[aTagGuid];
            if (mrViabilityImpedanceTags.Contains(aTagGuid)) return mrViabilityImpedanceTags[aTagGuid];
            if (mrStringDictionary.Contains(aTagGuid)) return mrStringDictionary[aTagGuid];
            if (mrOtherTags.Contains(aTagGuid)) return mrOtherTags[aTagGuid];
            return null;
        }

        /// <summary>
        /// Returns the Tag that now holds the entry, or null for a deletion whose GUID matches no
        /// tag.
        /// </summary>
        public Tag Add(TagEntry aNewTag)
        {
            // A dummy entry goes to OtherTags whatever its Type claims, unless it is a deletion,
            // which falls through to the Deleted case below.
            if (aNewTag is TagEntry.DummyTagEntry && aNewTag.Type != TagType.Deleted) return mrOtherTags.Add(aNewTag);
            // Each cast assumes the entry's runtime class matches its TagType; a mismatch throws
            // InvalidCastException before anything is stored.
            switch (aNewTag.Type)
            {
                case TagType.WellTreatment:
                    return mrWellTags.Add((WellTreatmentTagEntry)aNewTag);
                case TagType.UserAnnotation:
                    return mrAnnotationTags.Add((AnnotationTagEntry)aNewTag);
                case TagType.DataLossEvent:
                    return mrDataLossTags.Add((DataLossEventTagEntry)aNewTag);
                case TagType.StimulationChannelGroup:
                    return mrStimChannelGroupTags.Add((StimulationChannelGroupTagEntry)aNewTag);
                case TagType.StimulationLedGroup:
                    return mrStimLedGroupTags.Add((StimulationLedGroupTagEntry)aNewTag);
                case TagType.StimulationEvent:
                    return mrStimEventTags.Add((StimulationEventTagEntry)aNewTag);
                case TagType.LeapInductionEvent:
                    return mrLeapInductionTags.Add((LeapInductionTagEntry)aNewTag);
                case TagType.StimulationWaveform:
                    return mrStimWaveformTags.Add((StimulationWaveformTagEntry)aNewTag);
                case TagType.NeurofaceCalibration:
                    return mrCalibrationTags.Add((DeviceCalibrationTagEntry)aNewTag);
                case TagType.DoseEvent:
                    return mrDoseTags.Add((DoseTagEntry)aNewTag);
                case TagType.ViabilityImpedanceEvent:
                    return mrViabilityImpedanceTags.Add((ViabilityImpedanceTagEntry)aNewTag);
                case TagType.StringDictonaryKeyValuePair:
                    return mrStringDictionary.Add((KeyValuePairTagEntry)aNewTag);
                case TagType.Deleted:
                    // The deletion entry is handed to the existing tag rather than stored in a
                    // group, so it reaches listeners only through that tag's own notifications.
                    Tag lTagToDelete = TryGetTagByGuid(aNewTag.TagGuid);
                    if (lTagToDelete.IsNotNull()) lTagToDelete.Delete(aNewTag);
                    else return null;
                    return lTagToDelete;
                // Unknown tag types are kept in OtherTags rather than rejected.
                default:
                    return mrOtherTags.Add(aNewTag);
            }
        }

        /// <summary>
        /// Entries are applied in sequence order, so a deletion that comes before the entry it
        /// targets finds no tag and is dropped. The returned tags are discarded.
        /// </summary>
        public void AddRange(IEnumerable<TagEntry> aNewTags)
        {
            foreach (var tag in aNewTags)
                Add(tag);
        }

        /// <summary>
        /// Because this is the instance itself, outside code that locks the TagCollection holds the
        /// same monitor as every group.
        /// </summary>
        public object SynchronizationObject => this;

        #region Collection types

        /// <summary>
        /// Holds one Tag per GUID for entries of a single type; every read and write of TagBag is
        /// done under the shared lock.
        /// </summary>
        protected internal class SingleTypeTagCollection<tTag>: ICollection<Tag<tTag>> where tTag : TagEntry
        {
            protected readonly LorlatoFile SourceFile;
            public event Action<Entry> EntryAdded;
            #region Construction and synchronization

            public SingleTypeTagCollection(LorlatoFile aSource, object aLock)
            {
                SourceFile = aSource;
                SynchronizationObject = aLock;
            }

            public object SynchronizationObject { get; }

            #endregion

            #region public methods

            /// <summary>
            /// The key is the entry's TagGuid, and each Tag collects every entry added under that
            /// GUID, as the nested loops in AllEntries show.
            /// </summary>
            protected readonly Dictionary<Guid, Tag<tTag>> TagBag = new Dictionary<Guid, Tag<tTag>>();

            /// <summary>
            /// Throws KeyNotFoundException when the GUID is absent; callers use Contains or
            /// TryGetTag first.
            /// </summary>
            public Tag<tTag> this[Guid aGuid]
            {
                get
                {
                    lock (SynchronizationObject) return TagBag[aGuid];
                }
            }

            public IEnumerator<Tag<tTag>> GetEnumerator()
            {
                // Enumerates a copy of the tags taken under the lock.
                lock (SynchronizationObject)
                    return TagBag.Values.ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Only the tag's Head entry is added, so earlier revisions of aTag are not carried
            /// over.
            /// </summary>
            public void Add(Tag<tTag> aTag)
            {
                Add((tTag)aTag.Head);
            }

            /// <summary>
            /// An entry with a known GUID updates the existing tag. Otherwise a new Tag is created,
            /// stored and its Modified event is hooked. In both cases EntryAdded is raised while
            /// the lock is still held, so handlers run under it. Example: adding two entries with
            /// the same GUID leaves Count at 1 but raises EntryAdded twice.
            /// </summary>
            public Tag Add(tTag aTagEntry)
            {
                lock (SynchronizationObject)
                {
                    var lTagGuid = aTagEntry.TagGuid;
                    var lTag = TryGetTag(lTagGuid);
                    if (lTag.IsNotNull())
                        lTag.Update(aTagEntry);
                    else
                    {
                        lTag = new Tag<tTag>(aTagEntry, SourceFile);
                        TagBag.Add(lTagGuid, lTag);
                        lTag.Modified += OnEntryAdded;
                    }
                    OnEntryAdded(aTagEntry);
                    return lTag;
                }
            }

            /// <summary>
            /// Virtual so the key-value group can clear its key index in the same locked step.
            /// </summary>
            public virtual void Clear()
            {
                lock (SynchronizationObject)
                {
                    TagBag.Clear();
                }
            }

            /// <summary>
            /// Matches by GUID, not by reference, so a different Tag object with the same GUID
            /// counts as contained.
            /// </summary>
            public bool Contains(Tag<tTag> aItem)
            {
                return Contains(aItem.TagGuid);
            }

            public bool Contains(Guid aTagGuid)
            {
                lock (SynchronizationObject)
                {
                    return TagBag.Keys.Contains(aTagGuid);
                }
            }

            /// <summary>
            /// Returns null rather than throwing when the GUID is absent; Add relies on this to
            /// choose between update and create.
            /// </summary>
            protected Tag<tTag> TryGetTag(Guid aTagGuid)
            {
                lock (SynchronizationObject)
                {
                    if (TagBag.TryGetValue(aTagGuid, out Tag<tTag> lFoundTag))
                        return lFoundTag;
                }
                return null;
            }

            public void CopyTo(Tag<tTag>[] aArray, int aArrayIndex)
            {
                lock (SynchronizationObject)
                {
                    TagBag.Values.CopyTo(aArray, aArrayIndex);
                }
            }

            /// <summary>
            /// Removes by GUID only and raises no event; returns false when the GUID was not
            /// present.
            /// </summary>
            public bool Remove(Tag<tTag> aItem)
            {
                lock (SynchronizationObject)
                {
                    return TagBag.Remove(aItem.TagGuid);
                }
            }

            /// <summary>
            /// Skips tags marked deleted and casts each remaining Head to tTag. The query is lazy,
            /// so the lock only covers its construction, and the snapshot is taken by GetEnumerator
            /// when the caller enumerates.
            /// </summary>
            public IEnumerable<tTag> Heads
            {
                get
                {
                    lock (SynchronizationObject)
                    {
                        return this.Where(aTag => !aTag.IsDeleted).Select(aTag => (tTag)aTag.Head);
                    }
                }
            }

            /// <summary>
            /// Yields every revision of every tag, deleted ones included, from a copy of the tags
            /// taken under the lock.
            /// </summary>
            public IEnumerable<TagEntry> AllEntries
            {
                get
                {
                    foreach (var lTag in this)
                        foreach (TagEntry eEntry in lTag)
                        {
                            // Assumes every revision stored in a tag of this group is a tTag.
                            var lEntry = (tTag)eEntry;
                            yield return lEntry;
                        }
                }
            }

            /// <summary>
            /// Every revision of every tag as stored records, deleted ones included, read from a
            /// copy of the tags taken under the lock.
            /// </summary>
            internal IEnumerable<EntryRecord> AllEntryRecords
            {
                get
                {
                    foreach (var lTag in this)
                        foreach (TagEntry eEntry in lTag)
                        {
                            var lEntry = (tTag)eEntry;
                            yield return lEntry.EntryRecord;
                        }
                }
            }

            /// <summary>
            /// Counts distinct GUIDs, deleted tags included, since deletion does not remove a tag
            /// from TagBag.
            /// </summary>
            public int Count
            {
                get
                {
                    lock (SynchronizationObject)
                        return TagBag.Count;
                }
            }

            public bool IsReadOnly => false;

            #endregion

            /// <summary>
            /// Carries both newly added entries and the Modified notifications of tags already
            /// held.
            /// </summary>
            void OnEntryAdded(Entry aEntry)
            {
                if (EntryAdded.IsNotNull()) EntryAdded(aEntry);
            }
        }

        /// <summary>
        /// Adds a key-to-GUID index to the key-value group so string keys resolve to tags. Inside
        /// this class, mrStringDictionary refers to its private index, not to the outer field of
        /// the same name.
        /// </summary>
        class StringDictonary: SingleTypeTagCollection<KeyValuePairTagEntry>, IStringTagDictionary, IReadOnlyDictionary<string, string>
        {
            public StringDictonary(LorlatoFile aSource, object aLock) : base(aSource, aLock)
            {
                // Subscribed in the constructor, before TagCollection attaches its forwarder, so
                // the index is updated before outer listeners see the entry. Because the base Add
                // raises the event under the lock, the index is current when Add returns.
                EntryAdded += OnEntryAdded;
            }

            /// <summary>
            /// Keeps the key index in step with the tags. For a deleted entry, the revision just
            /// before it supplies the key to drop. Example: a tag created for key "mode" at
            /// revision 0 and deleted at revision 1 reads revision 0, finds "mode" and removes it.
            /// For a key-value entry, TryAdd keeps the first GUID registered for a key, so a later
            /// tag with the same key but another GUID does not replace it.
            /// </summary>
            void OnEntryAdded(Entry aEntry)
            {
                if(!(aEntry is TagEntry lTag))
                    return;
                if(lTag.IsDeleted)
                {
                    var lDeletedTag = this[lTag.TagGuid][lTag.RevisionNumber - 1] as KeyValuePairTagEntry;
                    if(lDeletedTag.IsNull()) return;
                    mrStringDictionary.TryRemove(lDeletedTag.Key, out Guid _);
                }
                if(!(lTag is KeyValuePairTagEntry lStringTag))
                    return;
                mrStringDictionary.TryAdd(lStringTag.Key, lStringTag.TagGuid);
            }
            #region IReadOnlyDictionary

            IReadOnlyDictionary<string, string> StringDictionary => Heads.ToDictionary(aTag => aTag.Key, aTag => aTag.Value);

            /// <summary>
            /// Hides the base enumerator so dictionary consumers see key-value pairs of non-deleted
            /// heads, converted through KeyValuePairTagEntry's explicit conversion.
            /// </summary>
            public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
            {
                return Heads.Select(aTag => (KeyValuePair<string, string>)aTag).GetEnumerator();
            }

            /// <summary>
            /// Routes to Add(key, value), so adding an existing key overwrites its value instead of
            /// failing.
            /// </summary>
            void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> aItem)
            {
                Add(aItem.Key, aItem.Value);
            }

            /// <summary>
            /// Resolves the key through the index, then compares the whole pair with the tag's
            /// current head. Example: if "mode" maps to a tag whose head value is "fast",
            /// ("mode","fast") returns true and ("mode","slow") returns false.
            /// </summary>
            public bool Contains(KeyValuePair<string, string> aItem)
            {
                if (!mrStringDictionary.TryGetValue(aItem.Key, out var lSearchedTagGuid)) return false;
                KeyValuePairTagEntry lTag = null;
                if (base.Contains(lSearchedTagGuid))
                {
                    lTag = this[lSearchedTagGuid].Head as KeyValuePairTagEntry;
                }
                if (lTag.IsNull()) return false;
                return aItem.Equals((KeyValuePair<string, string>)lTag);
            }

            /// <summary>
            /// The array is built from the heads first, so the copy reflects one snapshot.
            /// </summary>
            public void CopyTo(KeyValuePair<string, string>[] aArray, int aOffset)
            {
                Heads.Select(aTag => (KeyValuePair<string, string>)aTag).ToArray().CopyTo(aArray, aOffset);
            }

            /// <summary>
            /// Removes the key only when both the key and the value match the current entry.
            /// </summary>
            bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> aItem)
            {
                return Contains(aItem) && Remove(aItem.Key);
            }

            public bool ContainsKey(string aKey)
            {
                return mrStringDictionary.ContainsKey(aKey);
            }

            /// <summary>
            /// An existing key reuses its GUID, so the new entry updates the same tag. An unknown
            /// key gets a fresh GUID and therefore a new tag.
            /// </summary>
            public void Add(string aKey, string aValue)
            {
                var lKey = ContainsKey(aKey) ? mrStringDictionary[aKey] : Guid.NewGuid(); //Overwrite
                Add(new KeyValuePairTagEntry(aKey, aValue, lKey, 0, SourceFile.FileInfo, 0));
            }

            /// <summary>
            /// Only marks the tag deleted; the key leaves the index when OnEntryAdded later
            /// receives a deleted entry for that tag.
            /// </summary>
            public bool Remove(string aKey)
            {
                if(!mrStringDictionary.ContainsKey(aKey)) return false;
                this[mrStringDictionary[aKey]].Delete();
                return true;
            }

            /// <summary>
            /// Reads through the string indexer, which yields null when the current head is not a
            /// key-value entry, so true can come with a null value.
            /// </summary>
            public bool TryGetValue(string aKey, out string aValue)
            {
                var lContainsKey = ContainsKey(aKey);
                aValue = lContainsKey ? this[aKey] : null;
                return lContainsKey;
            }

            /// <summary>
            /// Same as the two-argument overload, but substitutes aDefault when the key is absent.
            /// </summary>
            public bool TryGetValue(string aKey, out string aValue, string aDefault)
            {
                bool lContainsKey = TryGetValue(aKey, out aValue);
                aValue = lContainsKey ? aValue : aDefault;
                return lContainsKey;
            }

            /// <summary>
            /// Maps each key to the GUID of the tag that holds it; it is written only by
            /// OnEntryAdded and Clear.
            /// </summary>
            private readonly ConcurrentDictionary<string, Guid> mrStringDictionary = new ConcurrentDictionary<string, Guid>();

            /// <summary>
            /// The getter throws KeyNotFoundException for an unknown key because it reads the index
            /// directly; the setter overwrites through Add.
            /// </summary>
            public string this[string aKey]
            {
                get
                {
                    var aTag = this[mrStringDictionary[aKey]].Head as KeyValuePairTagEntry;
                    if (aTag.IsNull()) return null;
                    return aTag.Value;
                }
                set { Add(aKey, value); }
            }

            /// <summary>
            /// The explicit interface members return list copies, so later changes to the
            /// dictionary do not show through them.
            /// </summary>
            ICollection<string> IDictionary<string, string>.Keys => Keys.ToList();

            ICollection<string> IDictionary<string, string>.Values => Values.ToList();

            /// <summary>
            /// Keys come from the index and Values from the tag heads, so their orders are not
            /// guaranteed to line up.
            /// </summary>
            public IEnumerable<string> Keys => mrStringDictionary.Keys;

            public IEnumerable<string> Values => Heads.Select(aTag => aTag.Value);

            #endregion

            /// <summary>
            /// Hides the base Count, which counts tags including deleted ones; this counts keys
            /// currently in the index.
            /// </summary>
            public int Count => mrStringDictionary.Count;

            /// <summary>
            /// Clears tags and index under the lock in one step, so readers never see one cleared
            /// without the other.
            /// </summary>
            public override void Clear()
            {
                lock (SynchronizationObject)
                {
                    base.Clear();
                    mrStringDictionary.Clear();
                }
            }
        }
        #endregion

    }
}
