/*
 * Walks the owner control's task grid row by row and yields each row object that is a Task,
 * skipping any other row. It is a hand-written iterator whose integer state drives both
 * GetEnumerator and MoveNext. The grid is read on every step rather than copied, so the row count
 * and row contents are taken live as enumeration goes on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Design.TaskList
{
    public partial class TasksXtraUserControl : DevExpress.XtraEditors.XtraUserControl, ITaskListView, ITaskSource, ITaskEditor
    {
        /// <summary>
        /// Acts as both the sequence and its enumerator, so one instance can be handed out directly
        /// when it has not yet been used.
        /// </summary>
        private sealed class TaskIterator : IEnumerable<Task>, IEnumerator<Task>
        {
            /// <summary>
            /// 0 means not started and 1 means positioned on a task. MoveNext sets -1 while it
            /// searches, so an exhausted iterator keeps returning false. Only -2 lets GetEnumerator
            /// hand out this same instance.
            /// </summary>
            private int state;
            private readonly int initialThreadId;
            internal TasksXtraUserControl owner;
            private int index;
            private Task current;

            public TaskIterator(int state)
            {
                this.state = state;
                initialThreadId = Thread.CurrentThread.ManagedThreadId;
            }

            IEnumerator<Task> IEnumerable<Task>.GetEnumerator()
            {
                TaskIterator iterator;
                // Reuse is allowed only on the creating thread and only while still unused, so two
                // enumerations never share an index.
                if (Thread.CurrentThread.ManagedThreadId == initialThreadId && state == -2)
                {
                    state = 0;
                    iterator = this;
                }
                else
                {
                    // A fresh copy keeps the same owner so it walks the same grid.
                    iterator = new TaskIterator(0);
                    iterator.owner = owner;
                }
                return iterator;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<Task>)this).GetEnumerator();
            }

            bool IEnumerator.MoveNext()
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        index = 0;
                        break;
                    case 1:
                        state = -1;
                        // Moving past the task returned last time stops it from being yielded
                        // again.
                        index++;
                        break;
                    default:
                        return false;
                }

                // RowCount is re-read on each pass, so rows added or removed during enumeration
                // change where it stops.
                for (; index < owner.tasksGridView.RowCount; index++)
                {
                    Task task = owner.tasksGridView.GetRow(index) as Task;
                    // For example, with a Task at rows 0 and 2 and a non-Task row at 1, the
                    // iterator yields row 0, skips row 1 and then yields row 2.
                    if (task == null)
                    {
                        continue;
                    }
                    current = task;
                    state = 1;
                    return true;
                }
                return false;
            }

            Task IEnumerator<Task>.Current
            {
                get
                {
                    return current;
                }
            }

            void IEnumerator.Reset()
            {
                // Restarting requires a new enumerator from GetEnumerator.
                throw new System.NotSupportedException();
            }

            void System.IDisposable.Dispose()
            {
            }

            object IEnumerator.Current
            {
                get
                {
                    return current;
                }
            }
        }
    }
}
