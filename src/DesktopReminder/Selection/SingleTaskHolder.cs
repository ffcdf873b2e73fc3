/*
 * Event arguments pairing the sender with one task, which is set in the constructor and can be
 * replaced later; the getter returns whatever was last stored, null included.
 */
using Polenter.DesktopReminder.Model;
using DesktopReminder.Events;

namespace DesktopReminder.Selection
{
    internal class SingleTaskHolder : SenderEventArgs
    {
        private Task currentTask;

        public Task GetCurrentTask()
        {
            return currentTask;
        }

        public void SetCurrentTask(Task task)
        {
            currentTask = task;
        }

        public SingleTaskHolder(object sender, Task task)
            : base(sender)
        {
            SetCurrentTask(task);
        }
    }
}
