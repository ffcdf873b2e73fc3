/*
 * Defines a persisted category with an integer key, a display name and a colour, whose setters go
 * through XPO so that changes are tracked for saving.
 */
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    public class Category : XPCustomObject
    {
        private int id;
        private string displayName;
        private int color;

        [Key(false)]
        public int Id
        {
            get { return id; }
            set { SetPropertyValue("Id", ref id, value); }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { SetPropertyValue("DisplayName", ref displayName, value); }
        }

        public int Color
        {
            get { return color; }
            set { SetPropertyValue("Color", ref color, value); }
        }
    }
}
