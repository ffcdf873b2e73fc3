using System;
using System.Linq;
using System.Text;
using DevExpress.XtraBars;
using Polenter.DesktopReminder.Properties;

namespace RecentFiles
{
    /// <summary>
    /// Maintainenance of mru files list. Use with Settings.Default.LastUsedFiles
    /// </summary>
    class RecentFileList
    {


        /// <summary>
        /// Number of last used files to be remembered
        /// </summary>
        private const int MAX_COUNT = 10;

        /// <summary>
        /// Separator of the file names in the settings
        /// </summary>
        private const char Separator = '|';

        /// <summary>
        /// Lazy loaded property
        /// </summary>
        private System.Collections.Specialized.StringCollection _Strings;

        /// <summary>
        /// Gets the list of last used files. Loads it from Properties.Settings on first use
        /// </summary>
        public System.Collections.Specialized.StringCollection GetRecentFiles()
        {
            // The list is read from settings only on the first call for this instance, and that
            // same list object is returned on every later call.
            return LoadList();
        }

        /// <summary>
        /// Adds the item to the mru file list. This item is added as the first one. Ensures that <see cref="MAX_COUNT"/> won't be exceeded. 
        /// </summary>
        /// <param name="item">Item to be fist in list (comonly would be file name)</param>
        public void AddRecentFile(string item)
        {
            // Removing first means a name already in the list moves to the front instead of
            // appearing twice. The match ignores case, so "A.txt" replaces "a.txt".
            RemoveRecentFile(item);

            var newList = GetRecentFiles();

            // remove Others
            while (newList.Count >= MAX_COUNT)
            {
                // Entries are trimmed from the end until a slot is free. With 10 entries the
                // oldest is dropped, and the insert below leaves exactly 10.
                newList.RemoveAt(newList.Count - 1);
            }

            // we must have item first
            newList.Insert(0, item);
        }

        /// <summary>
        /// Returns index in list (case insensitive) <paramref name="item"/> or -1 if not found
        /// </summary>
        /// <param name="item">The item to find</param>
        private int IndexOf(string item)
        {
            // The first match by case-insensitive comparison wins, so a later duplicate loaded
            // from settings is never found here.
            int result = 0;
            foreach (string text in GetRecentFiles())
            {
                if (StringComparer.CurrentCultureIgnoreCase.Compare(text, item) == 0)
                {
                    return result;
                }
                result++;
            }
            return -1;
        }

        /// <summary>
        /// Removes <paramref name="item"/> from the list of files
        /// </summary>
        /// <param name="item">The file name to be removed</param>
        public void RemoveRecentFile(string item)
        {
            int index = IndexOf(item);
            if (index > -1)
            {
                GetRecentFiles().RemoveAt(index);
            }
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            foreach (string text in GetRecentFiles())
            {
                b.Append(text);
                b.Append(Separator);
            }
            return b.ToString().TrimEnd(Separator);
        }

        private System.Collections.Specialized.StringCollection LoadList()
        {
            // Settings are read once per instance, so a later change to LastUsedFiles is not seen
            // by this instance.
            if (_Strings == null)
            {
                _Strings = new System.Collections.Specialized.StringCollection();
                ParseFiles(Settings.Default.LastUsedFiles);
            }
            return _Strings;
        }

        private void ParseFiles(string item)
        {
            _Strings.Clear();
            // A null or empty setting gives an empty list rather than a list with one empty name.
            if (string.IsNullOrEmpty(item))
            {
                return;
            }
            // Split keeps empty segments, so "a||b" gives three entries, one of them an empty
            // name.
            var list = item.Split(Separator);
            foreach (var text in list)
            {
                _Strings.Add(text);
            }
        }
    }
}
