/*
 * Persists a category with an integer id, a display name and a colour held as an int. Every setter
 * goes through SetPropertyValue, so the XPO session sees each change.
 */
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    public class Category : DevExpress.Xpo.XPCustomObject
    {
        private int id;
        private string displayName;
        private int color;

        /// <summary>
        /// Key(false) means the key is not generated automatically, so the caller must assign Id
        /// before saving.
        /// </summary>
        [DevExpress.Xpo.Key(false)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                SetPropertyValue<int>("Id", ref id, value);
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                SetPropertyValue<string>("DisplayName", ref displayName, value);
            }
        }

        public int Color
        {
            get
            {
                return color;
            }
            set
            {
                SetPropertyValue<int>("Color", ref color, value);
            }
        }
    }
}
