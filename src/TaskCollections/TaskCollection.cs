/*
 * An XPO collection of Task objects that creates new items in its own session, refreshes each
 * task's context from a given time, and reloads from the data store while carrying per-task values
 * across the reload. Reload raises Reloading first and ReloadCompleted afterwards, the latter even
 * if the reload throws.
 */
namespace TaskCollections {
    using DevExpress.Xpo;
    using System;
    using System.Linq;

    internal class TaskCollection : XPCollection<Polenter.DesktopReminder.Model.Task> {
        protected override object CreateAddNewInstance() {
            Polenter.DesktopReminder.Model.Task task = new Polenter.DesktopReminder.Model.Task((DevExpress.Xpo.Session) base.Session);
            return task;
        }

        public void UpdateContexts(DateTime now) {
            foreach (Polenter.DesktopReminder.Model.Task task in this) {
                task.UpdateContext(now);
            }
        }

        public override void Reload() {
            // When ch.lf.myj(600) returns false, nothing is reloaded and neither event is raised.
            if (!ch.lf.myj(600)) {
                return;
            }
            this.OnReloading();
            try {
                // Values are captured from every task before base.Reload replaces the items, so
                // they can be handed back afterwards.
                bq.lb[] lbArray = this.Select(task => task.pb()).ToArray();
                base.Reload();
                foreach (Polenter.DesktopReminder.Model.Task task in this) {
                    // Reloaded tasks are matched to captured values by Id; tasks with no match
                    // keep their freshly loaded state.
                    bq.lb local = lbArray.FirstOrDefault(item => ((Polenter.DesktopReminder.Model.Task) item.mvt()).Id == task.Id);
                    if (local != null) {
                        task.pc(local);
                    }
                }
            } finally {
                // Runs in finally so listeners always hear completion after Reloading fired.
                this.OnReloadCompleted();
            }
        }

        public event EventHandler Reloading;

        protected virtual void OnReloading() {
            EventHandler reloading = this.Reloading;
            if (reloading != null) {
                reloading(this, EventArgs.Empty);
            }
        }

        public event EventHandler ReloadCompleted;

        protected virtual void OnReloadCompleted() {
            EventHandler reloadCompleted = this.ReloadCompleted;
            if (reloadCompleted != null) {
                reloadCompleted(this, EventArgs.Empty);
            }
        }
    }
}
