using System;
using System.Collections.Generic;

namespace Polenter.DesktopReminder.Data
{
    /// <summary>
    /// The tasks of an older version's task file.
    /// </summary>
    [Serializable]
    public class TaskCollection : List<Task>
    {
    }
}
