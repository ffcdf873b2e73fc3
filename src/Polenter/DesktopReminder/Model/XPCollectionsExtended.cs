using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// An <see cref="XPCollection"/> for a List of <see cref="Note"/>
    /// </summary>
    public class NoteXpCollection : XPCollection<Note>
    {
        /// <summary>
        /// Creates a new note
        /// </summary>
        protected override object CreateAddNewInstance()
        {
            // Creating the note with this collection's Session keeps a grid-added entry in the
            // same unit of work as the loaded notes, so it is saved with them.
            var newNote = new Note(base.Session);

            return newNote;
        }
    }

    /// <summary>
    /// An <see cref="XPCollection"/> for a List of <see cref="Category"/>
    /// </summary>
    public class CategoryXPCollection : XPCollection<Category>
    {
        /// <summary>
        /// Creates a new category
        /// </summary>
        protected override object CreateAddNewInstance()
        {
            // Passing base.Session ties the new category to the collection's own session, as with
            // notes.
            var newCategory = new Category(base.Session);

            return newCategory;
        }
    }
}
