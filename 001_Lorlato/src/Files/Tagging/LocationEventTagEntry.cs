/*
 * An event tag tied to one electrode position. It adds four bytes after the event fields: the
 * position's hash code, written as an int. Deserialize splits that int back into a well from the
 * low 16 bits and an electrode from the high 16 bits. It then passes the remaining bytes to
 * AnnotationTagEntry for the annotation tag types and returns null for any other type.
 */
using System;
using Lorlato.NaCl.Electrodes;
using System.IO;

namespace Lorlato.Files.Tagging
{

    public abstract class LocationEventTagEntry : EventTagEntry
    {
        public readonly ElectrodePosition Location;
        /// <summary>
        /// Four bytes, holding the int hash of Location.
        /// </summary>
        private const int mcLocalSize = sizeof(int);  // For this one

        public override int Size => TotalLocalSize;

        private int TotalLocalSize => base.Size + mcLocalSize;

        /// <summary>
        /// Adds this level's four bytes to the child's size before passing it up, so each ancestor
        /// sees the total size of the levels below it.
        /// </summary>
        protected internal LocationEventTagEntry(ElectrodePosition aLocation, double aSamplingFrequency, long aEventTimeSample, long aDuration, TagType aType, DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber, int aChildTagSize, FileInfo aFileInfo = null, long aStart = 0L)
            : base(aSamplingFrequency, aEventTimeSample, aDuration, aType, aCreatedDate, aTagGuid, aRevisionNumber, aChildTagSize + mcLocalSize, aFileInfo, aStart)
        {
            Location = aLocation;
        }

        public override bool Equals(object aObj)
        {
            var other = aObj as LocationEventTagEntry;
            if (other.IsNull())
                return false;
            // Locations are compared with their own Equals after the event-level checks pass.
            return base.Equals(aObj) && other.Location.Equals(Location);
        }

        public override string ToString()
            => $"{base.ToString()}, Location: {Location}";

        #region Serialization

        public override unsafe void Serialize(byte[] aTarget, int aOffset = 0)
        {
            base.Serialize(aTarget, aOffset);
            // This level follows the ancestor fields.
            var xOffset = aOffset + base.Size;
            Serdes.VerifyCanActOn(aTarget, xOffset, mcLocalSize);

            fixed (byte* bufferPointer = aTarget)
            {
                #region Xsum
                *(int*)(bufferPointer + xOffset)
                    = Location.GetHashCode();
                xOffset += sizeof(int);
                #endregion
                // Pads up to aOffset + TotalLocalSize.
                TagEntry.AddPadding(xOffset, aOffset + TotalLocalSize, bufferPointer);
            }
        }
        /// <summary>
        /// Enables the use of Abstract Factory pattern to deserialize any type of event into one Tag
        /// </summary>
        internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid,
        int aRevisionNumber, double aFrequency, long aEventTimeSample, long aDuration, byte[] aTarget, int aOffset = 0, FileInfo aSource = null, long aStart = -1L)
        {
            Serdes.VerifyCanActOn(aTarget, aOffset, mcLocalSize);
            fixed (byte* bufferPointer = aTarget)
            {
                int lOffset = aOffset;
                int lLocationHash = *((int*)(bufferPointer + lOffset));
                lOffset += sizeof(int);

                // For example, a stored value of 0x00050003 gives a well built from 3 and an
                // electrode built from 5.
                var wells = new WellCoordinates((ushort) lLocationHash);
                var electrode = new ElectrodeCoordinates((ushort) (lLocationHash >> 16));
                var location = new ElectrodePosition(wells, electrode);

                // Only the two annotation types go on, with lOffset already past the four bytes so
                // the annotation reader starts at its own data.
                switch (aType)
                {
                    case TagType.UserAnnotation:
                    case TagType.SystemAnnotation:
                        return AnnotationTagEntry.Deserialize(aType, aCreationDate, aGuid, aRevisionNumber, aFrequency, aEventTimeSample, aDuration, location, aTarget, lOffset, aSource, aStart);
                };
                // Any other tag type gives null.
                return null;
            }

        }
            #endregion
        }
    }
