/*
 * Detects whether stored data was modified elsewhere by keeping a revision stamp in one
 * SystemObject record and comparing it with the stamp this instance last read or wrote. Load reads
 * the stored stamp, Update writes a new one taken from the clock, and HasChanged compares the
 * stored stamp with the remembered one; before Load or Update the remembered stamp is 0.
 */
namespace Persistence
{
    using System.Linq;

    using DevExpress.Xpo;

    using Polenter.DesktopReminder.Model;

    using DateProviders;


    internal class ModificationTracker
    {
        private IDateSource clock;

        private long revision;


        public IDateSource Clock
        {
            get
            {
                return clock;
            }
            set
            {
                clock = value;
            }
        }


        public long LastSeenStamp
        {
            get
            {
                return revision;
            }
            private set
            {
                revision = value;
            }
        }


        /// <summary>
        /// Uses the first SystemObject the session returns, or creates one in the session when none
        /// exists, so the stamp lives in a single record.
        /// </summary>
        private SystemObject GetSystemObject(Session session)
        {
            var systemObjects = new XPCollection<SystemObject>(session);
            SystemObject systemObject = systemObjects.FirstOrDefault();
            if (systemObject == null)
            {
                systemObject = new SystemObject(session);
            }

            return systemObject;
        }


        private void UpdateSystemObjectRevision(Session session, long revisionId)
        {
            // The nested unit of work holds the write apart until CommitChanges hands it to the
            // parent session.
            using (NestedUnitOfWork nestedUoW = session.BeginNestedUnitOfWork())
            {
                SystemObject systemObject = GetSystemObject(nestedUoW);
                systemObject.LastModified = revisionId;
                nestedUoW.CommitChanges();
            }
        }


        private long GetCurrentRevisionId()
        {
            if (Clock != null)
            {
                // The stamp is the tick count of the clock's last check; without a clock it falls
                // back to 0.
                return Clock.GetLastCheck().Ticks;
            }
            return 0;
        }


        private long GetRevisionIdFromDB(Session session)
        {
            var systemObject = GetSystemObject(session);
            return systemObject.LastModified;
        }


        public void Load(Session session)
        {
            LastSeenStamp = GetRevisionIdFromDB(session);
        }


        public void Update(Session session)
        {
            LastSeenStamp = GetCurrentRevisionId();
            UpdateSystemObjectRevision(session, LastSeenStamp);
        }


        public bool HasChanged(Session session)
        {
            long revisionfromDB = GetRevisionIdFromDB(session);
            return (revisionfromDB != LastSeenStamp);
        }
    }
}
