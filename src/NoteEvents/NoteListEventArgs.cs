/*
 * Event data wrapping an array of notes. The constructor turns null into an empty array, so
 * handlers can loop without a null check.
 */
using System;
using Polenter.DesktopReminder.Model;

namespace NoteEvents {
    internal class NoteListEventArgs : EventArgs {
        Note[] noteList;

        public NoteListEventArgs(Note[] notes) {
            Notes = notes ?? new Note[] { };
        }
        public Note[] Notes {
            get { return noteList; }
            set { this.noteList = value; }
        }
    }
}
