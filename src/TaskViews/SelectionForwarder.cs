/*
 * Republishes the selection's SelectedTasksChanged notifications as its own Changed event, with
 * itself as sender, so listeners stay attached while the underlying task selection is swapped.
 */
namespace TaskViews
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Windows.Forms;

    using DevExpress.Xpo;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraScheduler;

    using Polenter.DesktopReminder.Model;

    using TaskSelection;


    internal class SelectionForwarder
    {
        private ITaskSelection tasks;
        private EventHandler changed;

        public ITaskSelection TaskSelection
        {
            get
            {
			    return this.tasks;
            }
            set
            {
                // Assigning the same selection again returns early, which keeps the handler from
                // being subscribed twice.
                if (this.tasks == value)
                {
                    return;
                }

                // The old selection is unhooked so it no longer raises Changed after being
                // replaced.
                if (this.tasks != null)
                {
                    this.tasks.SelectedTasksChanged -= this.UpdateChangedEventHandler;
                }

                this.tasks = value;

                if (this.tasks != null)
                {
                    this.tasks.SelectedTasksChanged += this.UpdateChangedEventHandler;
                }
            }
        }

        public event EventHandler Changed
        {
            // Lock-free add: combine with the current list and publish only if the field still
            // holds the list that was read; if another thread changed it meanwhile, retry with the
            // new value.
            add
            {
                EventHandler w, comparand;

                w = this.changed;

                do
                {
                    comparand = w;

                    var sum = (EventHandler) Delegate.Combine(comparand, value);

                    w = Interlocked.CompareExchange(ref this.changed, sum, comparand);
                }
                while (w != comparand);
            }

            // Mirror of add using Delegate.Remove, with the same retry on a concurrent change.
            remove
            {
                EventHandler w, comparand;

                w = this.changed;

                do
                {
                    comparand = w;

                    var result = (EventHandler) Delegate.Remove(comparand, value);

                    w = Interlocked.CompareExchange(ref this.changed, result, comparand);
                }
                while (w != comparand);
            }
        }

        private void UpdateChangedEventHandler(object sender, EventArgs e)
        {
            this.OnChanged();
        }

        protected virtual void OnChanged()
        {
            // Copying the field to a local means a remove between the null check and the call
            // cannot leave a null delegate to invoke.
            var handler = this.changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
