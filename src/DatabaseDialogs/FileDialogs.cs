/*
 * Three static helpers show modal Windows Forms file dialogs for a database file and return the
 * chosen full path, or null when the dialog closes with any result other than OK. Each dialog sits
 * in a using block, so it is disposed before the method returns. All three dialogs share the same
 * default extension and filter, built from the same StringTable entries plus a localized caption.
 * The open and save helpers pre-fill the dialog from a given path, while the create helper starts
 * empty.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using App.Utilities;
using Polenter.DesktopReminder.Properties;
using Resources3;

namespace DatabaseDialogs
{
    internal static class FileDialogs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PickNewDatabasePath()
        {
            string result;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = StringTable.MdSjGGxXpi(320);
                dialog.AddExtension = true;
                dialog.CheckPathExists = true;
                // The caption is substituted into the StringTable format string, and the result
                // must follow the Filter syntax, or setting Filter throws ArgumentException.
                dialog.Filter = string.Format(StringTable.MdSjGGxXpi(324), Resources.Captions_DatabaseFiles);
                // An existing file is only returned after the user confirms overwriting it.
                dialog.OverwritePrompt = true;
                dialog.Title = Resources.Captions_CreateDatabase;

                // ShowDialog blocks until the dialog closes, so callers must handle null for
                // Cancel.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    result = null;
                }
                else
                {
                    result = dialog.FileName;
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PickDatabaseToOpen(string path)
        {
            string result;

            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = StringTable.MdSjGGxXpi(320);
                // The dialog itself refuses names that do not exist, so the returned path named an
                // existing file when it was chosen.
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Filter = string.Format(StringTable.MdSjGGxXpi(324), Resources.Captions_DatabaseFiles);
                dialog.InitialDirectory = AppUtilities.GetDirectoryNameSafe(path);
                // Path.GetFileName keeps only the last segment, so C:\Data\Tasks pre-fills Tasks,
                // while the folder comes from GetDirectoryNameSafe.
                dialog.FileName = Path.GetFileName(path);
                dialog.Multiselect = false;
                dialog.Title = Resources.Captions_OpenDatabase;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    result = null;
                }
                else
                {
                    result = dialog.FileName;
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PickDatabaseSavePath(string path)
        {
            string result;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = StringTable.MdSjGGxXpi(320);
                dialog.CheckPathExists = true;
                dialog.Filter = string.Format(StringTable.MdSjGGxXpi(324), Resources.Captions_DatabaseFiles);
                // The dialog is seeded from the given path in the same way as the open helper.
                dialog.InitialDirectory = AppUtilities.GetDirectoryNameSafe(path);
                dialog.FileName = Path.GetFileName(path);
                dialog.Title = Resources.Captions_SaveDatabase;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    result = null;
                }
                else
                {
                    result = dialog.FileName;
                }

            }
            return result;
        }
    }
}
