/*
 * Holds Task objects loaded through an XPO session and keeps each task's context across a reload
 * from the data store. Reload snapshots every loaded task's context, reloads, then hands each
 * snapshot back to the reloaded task with the same Id. Loading is raised before this work and
 * Loaded after it. UpdateContexts pushes a given time into each currently loaded task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Model;
using TaskSnapshots;

namespace App.Tasks.Collections
{
    internal class TaskCollection2 : XPCollection<Task>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskCollection2(Session c)
            : base(c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override object CreateAddNewInstance()
        {
            // Items added through the add-new path get a Task bound to this collection's Session,
            // not a separate one.
            var newTask = new Task(Session);
            return newTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateContexts(DateTime e)
        {
            foreach (Task task in this)
            {
                task.UpdateContext(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reload()
        {
            TaskSnapshot taskContext = null;
            RaiseLoading();
            try
            {
                // Snapshots must be taken before base.Reload replaces the items, and ToArray
                // forces that now rather than lazily after the reload.
                var oldItemsWithContext = this.Select(GetSnapshot).ToArray();
                base.Reload();

                var enumerator = ((IEnumerable<Task>)this).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var task = enumerator.Current;
                        // Matching is by Id, and the first matching snapshot wins; a reloaded task
                        // with no earlier counterpart keeps the context it was loaded with.
                        taskContext = oldItemsWithContext.FirstOrDefault(c => c.GetCurrentTask().Id == task.Id);
                        if (taskContext != null)
                        {
                            task.SetContext(taskContext);
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }

            }
            finally
            {
                // Running this in finally means listeners that saw Loading still receive Loaded
                // when the reload throws.
                RaiseLoaded();
            }
        }

        public event EventHandler Loading;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RaiseLoading()
        {
            EventHandler eventHandler = Loading;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        public event EventHandler Loaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RaiseLoaded()
        {
            EventHandler eventHandler = Loaded;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TaskSnapshot GetSnapshot(Task task)
        {
            return task.GetContext();
        }
    }
}
