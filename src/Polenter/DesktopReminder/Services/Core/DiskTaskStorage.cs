using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Polenter.DesktopReminder.Data;

namespace Polenter.DesktopReminder.Services.Core
{
    /// <summary>
    /// The older version's task file: the serialized task collection. A file of another kind
    /// raises SerializationException.
    /// </summary>
    public class DiskTaskStorage : ITaskStorage
    {
        public TaskCollection LoadTasks(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (TaskCollection) new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
