/*
 * Event data carrying a group of tasks, copied into an array at construction so later changes to
 * the source sequence don't show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Polenter.DesktopReminder.Model;

namespace App.Tasks.Events
{
    internal class TasksEventArgs : EventArgs
    {
        private Task[] tasks;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TasksEventArgs(IEnumerable<Task> tasks)
        {
            // A null sequence is rejected up front, and the string passed here is the exception's
            // parameter name.
            if (tasks == null)
            {
                throw new ArgumentNullException("ReloadEventArgs_ctor_param_tasks_may_not_be_null");
            }
            // Distinct uses Task's own equality, so a sequence a, b, a becomes two entries.
            Tasks = tasks.Distinct().ToArray();
        }

        public Task[] Tasks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return tasks; }
            [MethodImpl(MethodImplOptions.NoInlining)]private set { tasks = value; }
        }
    }
}
