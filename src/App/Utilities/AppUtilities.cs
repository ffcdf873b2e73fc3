/*
 * Gathers small helpers used across the app for building per-user folder paths, deleting and
 * copying files, starting external processes, building a product-info request for support mail and
 * version display, comparing the stored update version with the running one, placing a form on a
 * visible screen, closing running processes, showing a top-most message box and reading embedded
 * resources. Most helpers stand alone, but a support mail runs through SendSupportEmail,
 * BuildProductRequest, GetProgramToken and GetVersionInfo, then OpenFormattedLink and OpenPath.
 * Persisted settings hold shared state: ProgramToken is created once and saved, and UpdateVersion
 * is only read here.
 */
using DevExpress.XtraEditors;
using Licensing4;
using Polenter.DesktopReminder.Polenter_Support;
using ScreenHelpers;
using Startup;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Tracing;

namespace App.Utilities
{
    static class AppUtilities
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Resources3.StringTable.MdSjGGxXpi(9172));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLocalAppDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Resources3.StringTable.MdSjGGxXpi(9176));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLocalAppSubfolderPath()
        {
            string localAppData = GetLocalAppDataPath();
            // Builds on GetLocalAppDataPath, so the subfolder always sits under the same local
            // application data folder.
            return Path.Combine(localAppData, Resources3.StringTable.MdSjGGxXpi(9180));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenPath(string fileName)
        {
            // Any failure to start, such as a missing file or no registered handler, is swallowed,
            // so callers get no signal that nothing opened.
            try
            {
                Process.Start(fileName);
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartProcessWithArguments(string fileName, string arguments)
        {
            try
            {
                Process.Start(fileName, arguments);
            }
            catch (Exception)
            {
            }
        }

        /// <exception cref="ArgumentNullException" />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteFilesMatching(string directoryPath, string pattern)
        {
            // Null arguments throw here, outside the try, so they reach the caller instead of
            // being logged.
            if (directoryPath == null)
            {
                throw new ArgumentNullException(Resources3.StringTable.MdSjGGxXpi(9184));
            }

            if (pattern == null)
            {
                throw new ArgumentNullException(Resources3.StringTable.MdSjGGxXpi(9188));
            }

            try
            {
                // Only the top directory is searched. A missing or unreadable directory throws
                // here, and the catch below logs it.
                string[] files = Directory.GetFiles(directoryPath, pattern, SearchOption.TopDirectoryOnly);

                foreach (string file in files)
                {
                    // DeleteFileIfExists catches and logs its own errors, so one locked file does
                    // not stop the loop from deleting the rest.
                    DeleteFileIfExists(file);
                }
            }
            catch (Exception ex)
            {
                TraceLogger.TraceError(Program.Log, String.Format(Resources3.StringTable.MdSjGGxXpi(9192), directoryPath));
                TraceLogger.TraceError(Program.Log, ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteFileIfExists(string filePath)
        {
            // Null or empty paths return false without touching the file system.
            if (String.IsNullOrEmpty(filePath))
            {
                return false;
            }

            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                // Also returns true when the file was already absent, so true means the file no
                // longer exists rather than that it was deleted.
                return true;
            }
            catch (Exception ex)
            {
                TraceLogger.TraceError(Program.Log, Resources3.StringTable.MdSjGGxXpi(4132) + filePath);
                TraceLogger.TraceError(Program.Log, ex.Message);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenFileLocation(string fileName)
        {
            // Does nothing for an empty name or a missing file. Unlike OpenPath, this call is not
            // wrapped in a try, so a failure to start the process reaches the caller.
            if (!String.IsNullOrEmpty(fileName))
            {
                if (File.Exists(fileName))
                {
                    Process.Start(Resources3.StringTable.MdSjGGxXpi(9200), String.Format(Resources3.StringTable.MdSjGGxXpi(9196), fileName));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenFormattedLink(string url, string subject, string bodyHeader)
        {
            string templateUrl = String.Format(Resources3.StringTable.MdSjGGxXpi(9204), url, subject, bodyHeader);
            // OpenPath hands the formatted link to the shell and swallows any failure.
            OpenPath(templateUrl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendSupportEmail()
        {
            string url = Resources3.StringTable.MdSjGGxXpi(9208);
            string subject = String.Format(Polenter.DesktopReminder.Properties.Resources.QuestionAboutX, Application.ProductName);
            StringBuilder builder = new StringBuilder();
            // The request also supplies the token, but only the title, version, OS and culture
            // lines go into the mail body.
            ProductRequest request = BuildProductRequest();
            builder.AppendLine(Resources3.StringTable.MdSjGGxXpi(9212));
            builder.AppendLine(request.Title);
            builder.AppendLine(request.Version);
            builder.AppendLine(request.OperatingSystem);
            builder.AppendLine(request.Culture);
            // The line breaks added by AppendLine are replaced before the body is formatted into
            // the link.
            string bodyHeader = builder.ToString().Replace(Environment.NewLine, Resources3.StringTable.MdSjGGxXpi(9216));
            OpenFormattedLink(url, subject, bodyHeader);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppVersion()
        {
            return Application.ProductVersion.Replace(Resources3.StringTable.MdSjGGxXpi(9220), String.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCopyrightText()
        {
            return String.Format(Resources3.StringTable.MdSjGGxXpi(9224), DateTime.Now.Year);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersionInfo()
        {
            // The license status is written as its integer enum value, so the string changes if
            // the enum's numbering changes.
            return String.Format(Resources3.StringTable.MdSjGGxXpi(9228), GetAppVersion(), (Int32)LicenseBase.Instance().GetStatus());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetProgramToken()
        {
            // The token is created lazily on first use and saved at once, so every later call, in
            // this run or after a restart, returns the same GUID.
            if (String.IsNullOrEmpty(Polenter.DesktopReminder.Properties.Settings.Default.ProgramToken))
            {
                Polenter.DesktopReminder.Properties.Settings.Default.ProgramToken = Guid.NewGuid().ToString();
                Polenter.DesktopReminder.Properties.Settings.Default.Save();
            }

            return Polenter.DesktopReminder.Properties.Settings.Default.ProgramToken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProductRequest BuildProductRequest()
        {
            ProductRequest output = new ProductRequest();
            output.Token = GetProgramToken();
            output.Culture = CultureInfo.CurrentCulture.Name;
            // Only the numeric OS version is sent, not the edition name.
            output.OperatingSystem = Environment.OSVersion.Version.ToString();
            output.Title = Resources3.StringTable.MdSjGGxXpi(9232);
            output.Version = GetVersionInfo();
            return output;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsUpdateAvailable()
        {
            try
            {
                // The stored update version is only read here.
                string updateVersion = Polenter.DesktopReminder.Properties.Settings.Default.UpdateVersion;
                if (String.IsNullOrEmpty(updateVersion))
                {
                    return false;
                }
                // Version throws on strings it cannot parse, and the catch turns that into false.
                // For example, a stored "2.1.0" against a running "2.0.5" gives true, and equal
                // versions give false.
                Version newVersion = new Version(updateVersion);
                string currentVersionAsString = GetAppVersion();
                Version currentVersion = new Version(currentVersionAsString);
                bool returnValue = newVersion > currentVersion;
                return returnValue;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDocumentsFilePath()
        {
            string documents = String.Empty;
            string path = String.Empty;
            string currentUserFolderName = Resources3.StringTable.MdSjGGxXpi(9236);


            // SpecialFolder.Personal is the user's Documents folder. The combined path is only
            // returned; the folder is not created.
            documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            path = Path.Combine(documents, currentUserFolderName);
            return path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnsureParentDirectory(string filePath)
        {
            string directoryPath = Path.GetDirectoryName(filePath);
            // For a bare file name GetDirectoryName gives an empty string, and
            // EnsureDirectoryExists then does nothing.
            EnsureDirectoryExists(directoryPath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EnsureDirectoryExists(string directoryPath)
        {
            if (String.IsNullOrEmpty(directoryPath))
            {
                return false;
            }
            if (Directory.Exists(directoryPath))
            {
                // Returns true only when this call created the directory, so false covers both an
                // empty path and a directory that already existed.
                return false;
            }
            Directory.CreateDirectory(directoryPath);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDirectoryNameSafe(string filePath)
        {
            if (String.IsNullOrEmpty(filePath))
            {
                return String.Empty;
            }
            try
            {
                // An ArgumentException from this call, such as one caused by invalid path
                // characters, is turned into an empty string below.
                return Path.GetDirectoryName(filePath);
            }
            catch (ArgumentException)
            {
                return String.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLanguageCode()
        {
            string culture = CultureInfo.CurrentCulture.Name;
            // Cultures whose name starts with the checked prefix get one language code, and every
            // other culture gets the fallback code.
            if (culture.StartsWith(Resources3.StringTable.MdSjGGxXpi(9240)))
            {
                return Resources3.StringTable.MdSjGGxXpi(2740);
            }
            return Resources3.StringTable.MdSjGGxXpi(9244);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PositionFormOnScreen(Form form, Size size, Point location)
        {
            Rectangle rectangle = new Rectangle(location.X, location.Y, size.Width, size.Height);
            bool returnValue = false;
            // A rectangle still visible on some screen is applied unchanged and the method returns
            // false.
            if (!ScreenUtilities.IsVisibleOnAnyScreen(rectangle))
            {
                Rectangle workingArea = ScreenUtilities.GetCursorScreenWorkingArea();
                rectangle.Location = workingArea.Location;
                // Moving to the working-area origin first makes Intersect only shrink the size to
                // fit that area. For example, 2000x1200 on a 1920x1040 area becomes 1920x1040.
                rectangle.Intersect(workingArea);
                Point screenCenter = ScreenUtilities.GetCursorScreenCenter();
                // Centres the clipped rectangle on the cursor's screen. An 800x600 form with
                // centre (960,520) lands at (560,220).
                rectangle.Location = new Point(screenCenter.X - rectangle.Width / 2, screenCenter.Y - rectangle.Height / 2);
                returnValue = true;
            }
            form.Bounds = rectangle;
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CloseProcessesByName(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            // No matching process counts as success.
            if (processes.Length <= 0)
            {
                return true;
            }
            foreach (Process process in processes)
            {
                // Stops at the first process that has no main window to close or ignores the
                // request, leaving any later processes running.
                if (!process.CloseMainWindow())
                {
                    return false;
                }
                // Each process gets up to 15 seconds to exit after its close request.
                if (!process.WaitForExit(15000))
                {
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowMessageBox(string message, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        {
            using (XtraMessageBoxForm form = new XtraMessageBoxForm())
            {
                XtraMessageBoxArgs args = new XtraMessageBoxArgs();
                args.Buttons = buttons;
                args.Icon = icon;
                args.DefaultButtonIndex = defaultButtonIndex;
                args.Caption = caption;
                args.Text = message;
                // Top-most keeps the box in front of other windows. The dialog is modal, the
                // chosen button is not returned, and the form is disposed when the using block
                // ends.
                form.TopMost = true;
                form.ShowMessageBoxDialog(args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FileExistsSafe(string filePath)
        {
            if (String.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // Null and empty paths return false before File.Exists is reached.
            return File.Exists(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyFile(string source, string destination)
        {
            // FileShare.Read lets others keep reading the source during the copy, and
            // FileMode.Create overwrites any existing destination. Exceptions such as a missing
            // source are not caught.
            using (FileStream SourceStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (FileStream DestinationStream = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    SourceStream.CopyTo(DestinationStream, 8192); // 從 .NET Framework 4 開始提供
                }
            }
        }

        /// <exception cref="ArgumentNullException" />
        /// <exception cref="InvalidOperationException" />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream GetEmbeddedResource(string shortFilePath)
        {
            if (shortFilePath == null)
            {
                throw new ArgumentNullException(Resources3.StringTable.MdSjGGxXpi(9248));
            }
            // Only names with the required prefix are accepted; any other name throws instead of
            // returning null.
            if (!shortFilePath.StartsWith(Resources3.StringTable.MdSjGGxXpi(9252)))
            {
                throw new InvalidOperationException(Resources3.StringTable.MdSjGGxXpi(9256));
            }
            
            string fullFileName = Resources3.StringTable.MdSjGGxXpi(9260) + shortFilePath;
            // The stream is read from the entry assembly, not the one holding this class.
            // GetManifestResourceStream returns null when no resource has that name, and the
            // caller owns and must dispose the returned stream.
            Stream fileStream = Assembly.GetEntryAssembly().GetManifestResourceStream(fullFileName);
            return fileStream;
        }
    }
}
