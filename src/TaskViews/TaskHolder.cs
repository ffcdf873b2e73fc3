/*
 * Holds a single task given at construction, which GetTask reads back and SetTask can replace
 * later.
 */
using Polenter.DesktopReminder.Model;

namespace TaskViews {
    internal class TaskHolder : ct.ComponentBase {

        private Task task;

        public TaskHolder(object sender, Task task) : base(sender) {
            SetTask(task);
        }

        public Task GetTask() {
            return task;
        }

        public void SetTask(Task task) {
            this.task = task;
        }
    }
}
