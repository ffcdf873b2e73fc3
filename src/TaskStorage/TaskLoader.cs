/*
 * Reads every task from a separate Access database file and returns copies attached to the
 * caller's session. QueryTasks opens a temporary XPO data layer and session on the file, copies
 * each loaded Task, and disposes both before returning. A file that cannot be opened is rethrown
 * as an ImportException with a localized message naming the path.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using ImportErrors;
using Polenter.DesktopReminder.Properties;
using Synchronization2;
using TaskQueries;
using Task=Polenter.DesktopReminder.Model.Task;

namespace TaskStorage
{
    internal class TaskLoader : ITaskQuery
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskLoader(SyncManager syncManager)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Task> QueryTasks(string path, Session session)
        {
            string connectionString = AccessConnectionProvider.GetConnectionString(path);
            try
            {
                // AutoCreateOption.None means the file's schema is neither created nor altered.
                using (IDataLayer dataLayer = XpoDefault.GetDataLayer(connectionString, AutoCreateOption.None))
                {
                    using (var readSession = new Session(dataLayer))
                    {
                        XPCollection<Task> tasks = new XPCollection<Task>(readSession);
                        List<Task> result = new List<Task>();
                        foreach (Task task in tasks)
                        {
                            // Copies are needed because the loaded objects belong to readSession,
                            // which is disposed on return; each copy belongs to the caller's
                            // session.
                            var newTask = new Task(session);
                            newTask.CopyFrom(task, false);
                            result.Add(newTask);
                        }
                        return result;
                    }
                }
            }
            catch (UnableToOpenDatabaseException ex)
            {
                // The original exception is kept as the inner exception.
                string message = string.Format(Resources.Errors_FileXIsInvalid + "", path);
                throw new ImportException(message, ex);
            }
        }
    }
}
