using System;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Model;

namespace TaskCollectionStubs {
    /// <summary>
    /// This is collection.
    /// It derives from XPCollection<T> so it supports databind and XPO feautures.
    /// It overrides method: CreateAddNewInstance.
    /// </summary>
    class TaskXPCollection : XPCollection<Task> {

        /// <summary>
        /// Items added through binding are built in the collection's session, so the new task is
        /// persisted alongside the tasks already loaded here.
        /// </summary>
        protected override object CreateAddNewInstance() {
            return new Task((Session)this.Session);
        }

        /// <summary>
        /// This methods deletes all tasks which are before time.
        /// In this version it deletes all historical objects.
        /// </summary>
        /// <param name="deleteYoungerThen"></param>
        public void ReloadForDate(DateTime deleteYoungerThen) {
            // Deletes every task currently held by this collection through its session, whatever
            // date is passed.
            Session.Delete(this);
        }
    }
}
