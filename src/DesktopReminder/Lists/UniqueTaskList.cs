/*
 * Event arguments carrying the sender plus the given tasks with duplicates dropped; the array is
 * built once in the constructor and can later be replaced through the setter.
 */
using System;
using System.Collections.Generic;
using Polenter.DesktopReminder.Model;
using System.Collections;
using DesktopReminder.Events;


namespace DesktopReminder.Lists
{
    internal class UniqueTaskList : SenderEventArgs
    {
        private Task[] uniqueTasks;

        public Task[] GetUniqueTasks()
        {
            return uniqueTasks;
        }

        public void SetUniqueTasks(Task[] tasks)
        {
            uniqueTasks = tasks;
        }

        public UniqueTaskList(object sender, IEnumerable<Task> tasks)
            : base(sender)
        {
            List<Task> temp = new List<Task>();
            foreach (Task task in tasks)
            {
                // Contains compares with Task equality and keeps first occurrences in input order,
                // so A, B, A gives A, B.
                if (!temp.Contains(task))
                    temp.Add(task);
            }
            this.SetUniqueTasks(temp.ToArray());
        }
    }
}
