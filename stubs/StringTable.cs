// Stand-in for the program's hidden-string table (Resources3.StringTable), which is not part of these files.
// It decodes nothing and holds no text: each string call gives a placeholder made only from its number,
// written with 32 digits so that it also stands where the code expects a GUID, a file name or a format;
// each yes/no call gives true.
// The numbers that the code hands (through string.Format) to a file dialog's Filter give the placeholder
// followed by "|*", one description and pattern pair, so that the dialog takes it:
//   324   DatabaseDialogs/FileDialogs.cs (PickNewDatabasePath, PickDatabaseToOpen, PickDatabaseSavePath)
//   3296  DesktopReminderMainRibbonForm.FileMenu.cs OnExportTasksClicked, through CalendarExporter and SaveFileSettings
//   3304  DesktopReminderMainRibbonForm.FileMenu.cs OnImportICalClicked, through TaskImporter and OpenFileSettings
//   3308  DesktopReminderMainRibbonForm.FileMenu.cs OnImportDatabaseClicked, through TaskImporter and OpenFileSettings
//   3312  DesktopReminderMainRibbonForm.FileMenu.cs OnExportDatabaseClicked, through TaskImporter and OpenFileSettings
//   5068  Design/Options/SoundFileBrowserControl.cs GetFilter (the sound file picker)
namespace Resources3
{
    public static class StringTable
    {
        private static readonly int[] Filters = { 324, 3296, 3304, 3308, 3312, 5068 };

        private static string Placeholder(int number)
        {
            return number.ToString("D32") + (System.Array.IndexOf(Filters, number) >= 0 ? "|*" : "");
        }

        public static string DecodeString(int number) { return Placeholder(number); }

        public static string MdSjGGxXpi(int number) { return Placeholder(number); }

        public static string GetString(int number) { return Placeholder(number); }

        public static bool JXvjS1nOAu(int number) { return true; }
    }
}
