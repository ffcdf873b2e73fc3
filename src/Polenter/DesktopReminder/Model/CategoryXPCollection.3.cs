using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace Polenter.DesktopReminder.Model {
    /// <summary>
    /// collection class just override method that creates new instance of Category element
    /// </summary>
    public class CategoryXPCollection : XPCollection<Category> {
        /// <summary>
        /// New rows added through data binding are created in this collection's own session, so
        /// they are saved and queried together with the loaded categories.
        /// </summary>
        protected override object CreateAddNewInstance() {
            return new Category((Session)this.Session);
        }
    }
}
