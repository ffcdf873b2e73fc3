/*
 * An XPO collection of Category whose add-new path builds each new item in the collection's own
 * Session.
 */
using System.Runtime.CompilerServices;
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
	public class CategoryXPCollection : XPCollection<Category>
	{
		protected override object CreateAddNewInstance()
		{
			var result = new Category(Session);
			return result;
		}
	}
}
