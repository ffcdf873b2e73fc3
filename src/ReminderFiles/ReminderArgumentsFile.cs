/*
 * Saves a string array as lines of a UTF-8 file in the system temp directory and reads it back,
 * with every method resolving the same path through GetArgumentsFilePath.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace ReminderFiles
{
    class ReminderArgumentsFile
    {
        private const string ArgumentsFileName = "~DesktopReminderArguments.tmp";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveArguments(string[] arguments)
        {
            if (arguments == null)
            {
                throw new System.ArgumentNullException(Resources3.StringTable.MdSjGGxXpi(328));
            }

            string path = GetArgumentsFilePath();
            // Overwrites any earlier file, one argument per line; an argument containing a line
            // break would be read back as several entries.
            File.WriteAllLines(path, arguments, Encoding.UTF8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] LoadArguments()
        {
            if (!ArgumentsFileExists())
            {
                // A missing file yields an empty array rather than null, so callers can iterate
                // without a check.
                return new string[0];
            }

            string path = GetArgumentsFilePath();
            string[] lines = File.ReadAllLines(path);
            return lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ArgumentsFileExists()
        {
            string path = GetArgumentsFilePath();
            bool exists = File.Exists(path);
            return exists;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanUseArgumentsFile()
        {
            string path = GetArgumentsFilePath();
            // Passes the path to AppUtilities.DeleteFileIfExists and returns its result directly.
            bool result = App.Utilities.AppUtilities.DeleteFileIfExists(path);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetArgumentsFilePath()
        {
            string tempPath = System.IO.Path.GetTempPath();
            // Path.Combine joins the temp directory with a file name looked up from the string
            // table.
            string path = Path.Combine(tempPath, Resources3.StringTable.MdSjGGxXpi(332));
            return path;
        }
    }
}
