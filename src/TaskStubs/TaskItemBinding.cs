using Polenter.DesktopReminder.Model;

namespace TaskStubs {
    /// <summary>
    /// Holds a single task.
    /// </summary>
    internal class TaskItemBinding : TaskBindingBase {
        /// <summary>
        /// Null until assigned; binding code should expect no task.
        /// </summary>
        public Task CurrentTask { get; set; }
    }
}
