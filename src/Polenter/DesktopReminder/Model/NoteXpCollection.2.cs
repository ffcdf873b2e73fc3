/*
 * An XPO collection of Note whose add-new path builds each new item in the collection's own
 * Session.
 */
using System.Runtime.CompilerServices;
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
	public class NoteXpCollection : XPCollection<Note>
	{
		protected override object CreateAddNewInstance()
		{
			var result = new Note(Session);
			return result;
		}
	}
}
