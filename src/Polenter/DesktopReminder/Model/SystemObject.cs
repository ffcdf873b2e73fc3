/*
 * Stores a lightweight XPO record with an integer key that XPO generates and a long LastModified
 * value. It has both a parameterless constructor and a session-based constructor.
 */
namespace Polenter.DesktopReminder.Model
{
    using DevExpress.Xpo;

    public class SystemObject : XPLiteObject
    {
        /// <summary>
        /// Without a session argument, XPO uses its default session.
        /// </summary>
        public SystemObject()
        {
        }

        public SystemObject(Session session) : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        private int id;
        /// <summary>
        /// AutoGenerate is on, so Id stays 0 until XPO assigns a key on the first save.
        /// </summary>
        [Key(AutoGenerate = true)]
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

        private long lastModified;

        public long LastModified
        {
            get
            {
                return this.lastModified;
            }

            set
            {
                SetPropertyValue("LastModified", ref this.lastModified, value);
            }
        }
    }
}
