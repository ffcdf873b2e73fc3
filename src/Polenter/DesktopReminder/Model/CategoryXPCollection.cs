/*
 * XPO collection of categories whose add-new hook creates each new Category in the collection's
 * own Session.
 */
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    public class CategoryXPCollection : XPCollection<Category>
    {
        public CategoryXPCollection(Session session)
            : base(session)
        {
        }

        protected override object CreateAddNewInstance()
        {
            var category = new Category(Session);
            return category;
        }
    }
}
