using System.Collections.Generic;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Model;

namespace TaskQueries
{
    /// <summary>
    /// Reads the tasks of a file for import.
    /// </summary>
    internal interface ITaskQuery
    {
        List<Task> QueryTasks(string fileName, Session session);
    }
}
