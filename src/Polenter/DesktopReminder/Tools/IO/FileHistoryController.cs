/*
 * Keeps a most-recent-first list of file names, loaded lazily from the pipe-separated
 * LastUsedFiles setting the first time Filenames is accessed, and written back into the same
 * pipe-separated form by ToString. Adding a name that already exists under a case-insensitive
 * match moves it to the front instead of duplicating it.
 */
namespace Polenter.DesktopReminder.Tools.IO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DevExpress.XtraBars;

    public class FileHistoryController
    {
        private const int MaxFilenameCount = 10;
        private Strings _Filenames;

        public Strings Filenames
        {
            get { return GetFileHistory(); }
        }

        public void AddFilename(string filename)
        {
            this.RemoveFilename(filename);

            // Trimming runs before the insert, so a list that already holds 10 entries loses
            // nothing here and grows to 11.
            while (Filenames.Count > MaxFilenameCount)
            {
                Filenames.RemoveAt(Filenames.Count - 1);
            }

            Filenames.Insert(0, filename);
        }

        /// <summary>
        /// Returns the index of the first entry that matches ignoring case under the current
        /// culture, or -1 if there is none; non-string items compare as null.
        /// </summary>
        private int Contains(string filename)
        {
            int ret = -1;
            int index = 0;
            foreach(var item in (System.Collections.IEnumerable)this.Filenames)
            {
                var name = item as string;
                if (System.StringComparer.CurrentCultureIgnoreCase.Compare(name, filename) == 0)
                {
                    ret = index;
                    break;
                }

                index++;
            }

            return ret;
        }

        public void RemoveFilename(string filename)
        {
            int index = this.Contains(filename);
            if (index > -1)
            {
                Filenames.RemoveAt(index);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in (System.Collections.IEnumerable)this.Filenames)
            {
                var name = item as string;

                sb.Append(name);
                sb.Append("|");
            }

            // TrimEnd removes the separator appended after the last name, and also any trailing
            // empty names.
            return sb.ToString().TrimEnd('|');
        }

        private Strings GetFileHistory()
        {
            if (_Filenames == null)
            {
                this.InitializeFileHistory((string)Properties.Settings.Default.LastUsedFiles);
            }

            return _Filenames;
        }

        private void InitializeFileHistory(string filenames)
        {
            string[] historyFiles;
            _Filenames = new Strings();

            // A null or empty setting still leaves an empty, non-null collection, so
            // GetFileHistory does not read the setting again.
            if (string.IsNullOrEmpty(filenames))
                return;

            historyFiles = filenames.Split('|');

            foreach (var item in historyFiles)
            {
                _Filenames.Add(item);
            }
        }

    }
}
