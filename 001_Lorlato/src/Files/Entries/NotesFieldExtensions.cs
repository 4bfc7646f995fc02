/*
 * Maps each notes field to its offset and maximum length within the 600-character notes buffer.
 * Both lookups reject values not defined in the enum with ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace Lorlato.Files.Entries
{
    public static class NotesFieldExtensions
    {
        private static readonly Dictionary<NotesField, Bounds> msrFields;

        static NotesFieldExtensions()
        {
            msrFields = new Dictionary<NotesField, Bounds>();
            // The investigator occupies characters 0 to 49, the recording name 50 to 99 and the
            // description 100 to 599, with no gaps or overlap.
            msrFields.Add(NotesField.Investigator, new Bounds(0, 50));
            msrFields.Add(NotesField.RecordingName, new Bounds(50, 50));
            msrFields.Add(NotesField.Description, new Bounds(100, 500));
        }

        public static int GetOffset(this NotesField aField)
        {
            if (!Enum.IsDefined(typeof(NotesField), aField))
            {
                throw new ArgumentException();
            }
            return msrFields[aField].Offset;
        }

        public static int GetMaxLength(this NotesField aField)
        {
            if (!Enum.IsDefined(typeof(NotesField), aField))
            {
                throw new ArgumentException();
            }
            return msrFields[aField].MaxLength;
        }

        private class Bounds
        {
            internal readonly int Offset;
            public readonly int MaxLength;

            internal Bounds(int aOffset, int aMaxLength)
            {
                Offset = aOffset;
                MaxLength = aMaxLength;
            }
        }
    }
}
