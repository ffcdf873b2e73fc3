/*
 * Stores a category record through XPO with a caller-assigned integer key, a display name and an
 * integer color. Each setter goes through SetPropertyValue, so the session is told about the
 * change and can track it.
 */
namespace Polenter.DesktopReminder.Model
{
    using System.Drawing;

    using DevExpress.Xpo;

    public class Category : XPCustomObject
    {
        public Category(Session session)
            : base(session)
        {
        }

        private int id;

        /// <summary>
        /// AutoGenerate is off, so the caller must assign a distinct Id before saving; XPO will not
        /// produce one.
        /// </summary>
        [Key(AutoGenerate = false)]
        public int Id
        {
            get
            {
                return this.id;
            }

            set
            {
                SetPropertyValue("Id", ref this.id, value);
            }
        }

        private string name;

        /// <summary>
        /// The persisted property name passed to SetPropertyValue is "DisplayName", not the name of
        /// the backing field.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.name;
            }

            set
            {
                this.SetPropertyValue("DisplayName", ref this.name, value);
            }
        }

        private int color;

        public int Color
        {
            get
            {
                return this.color;
            }

            set
            {
                this.SetPropertyValue("Color", ref this.color, value);
            }
        }
    }
}
