/*
 * Finds the highest Category id in an XPO session, and counts objects marked as deleted too.
 */
using DevExpress.Xpo;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Domain
{
  internal static class CategoryStore
  {
    public static int GetMaxCategoryId(Session s)
    {
      var col = new XPCollection<Category>(s);
      col.SelectDeleted = true;
      // With no categories at all, -1 is returned.
      int i = -1;

      foreach (Category item in col)
        if (item.Id > i)
          i = item.Id;
      return i;
    }
  }
}
