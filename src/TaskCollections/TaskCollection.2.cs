/*
 * Holds the tasks for a component, built from a sequence with repeats removed while keeping
 * first-occurrence order.
 */
using System.Collections.Generic;
using Polenter.DesktopReminder.Model;

namespace TaskCollections {
    internal class TaskCollection : ct.ComponentBase {

        private Task[] tasks;

        public TaskCollection(object sender, IEnumerable<Task> tasks)
            : base(sender) {
            List<Task> uniqueTasks = new List<Task>();

            // Sicherstellen, dass keine Duplikate zurück gegeben werden.
            foreach (var task in tasks) {
                // Duplicates are judged by the Task's Equals. Each Contains scans the list, so the
                // work grows quadratically with the count.
                if (uniqueTasks.Contains(task) == false) {
                    uniqueTasks.Add(task);
                }
            }

            SetTasks(uniqueTasks.ToArray());
        }

        public Task[] GetTasks() {
            return tasks;
        }

        /// <summary>
        /// The array replaces the stored one as is, without removing duplicates.
        /// </summary>
        public void SetTasks(Task[] tasks) {
            this.tasks = tasks;
        }
    }
}
