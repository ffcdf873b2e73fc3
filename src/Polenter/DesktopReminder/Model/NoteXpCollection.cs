/*
 * XPO collection of notes whose add-new hook creates each new Note in the collection's own
 * Session.
 */
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    public class NoteXpCollection : XPCollection<Note>
    {
        public NoteXpCollection(Session session)
            : base(session)
        {
        }

        protected override object CreateAddNewInstance()
        {
            var note = new Note(Session);
            return note;
        }
    }
}
