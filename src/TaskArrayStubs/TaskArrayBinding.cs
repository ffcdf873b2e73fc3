using Polenter.DesktopReminder.Model;

namespace TaskArrayStubs {
    /// <summary>
    /// Holds a set of tasks.
    /// </summary>
    internal class TaskArrayBinding : TaskBindingBase {
        /// <summary>
        /// Null until assigned; an empty array means no tasks.
        /// </summary>
        public Task[] Tasks { get; set; }
    }
}
