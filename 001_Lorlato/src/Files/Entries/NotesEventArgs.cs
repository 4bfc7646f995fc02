/*
 * Carries the field changed on a Notes instance with its old and new values, and defines the
 * handler delegate used by the Changed event.
 */
using System;

namespace Lorlato.Files.Entries
{
    public class NotesEventArgs : EventArgs
    {
        public readonly NotesField Field;
        public readonly string OldValue;
        public readonly string NewValue;

        internal NotesEventArgs(NotesField aField, string aOldValue, string aNewValue)
        {
            OldValue = aOldValue;
            NewValue = aNewValue;
            // Undefined field values are rejected with a plain Exception after the values are
            // stored.
            if (!Enum.IsDefined(typeof(NotesField), aField))
            {
                throw new Exception(String.Format("Argument NotDefined  {0}", aField));
            }
            Field = aField;
        }

        public delegate void Handler(object aSender, NotesEventArgs aEventArgs);
    }
}
