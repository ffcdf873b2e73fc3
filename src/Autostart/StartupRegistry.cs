#pragma warning disable 1591, 169, 649

namespace Autostart
{
    using System;
    using System.Reflection;
    using Microsoft.Win32;

    /// <summary>
    /// The startup status controller.
    /// </summary>
    internal class StartupRegistry
    {
        public const string CalendarValueName = "DesktopCalendarByPolenter";

        public const string ReminderValueName = "DesktopReminderByPolenter";

        public const string Reminder2ValueName = "DesktopReminder2ByPolenter";

        /// <summary>
        /// The startup registry key.
        /// </summary>
        private readonly string valueName;

        public StartupRegistry(string valueName)
        {
            this.valueName = valueName;
        }

        /// <summary>
        /// Gets or sets a value indicating whether its auto starting up.
        /// </summary>
        /// <value> <c>true</c> if starting up; otherwise, <c>false</c>. </value>
        public bool StartWithWindows
        {
            get
            {
                // Reads the registry on every call, so changes made outside this class show at
                // once.
                return this.IsRegistered();
            }

            set
            {
                this.SetStartWithWindows(value);
            }
        }

        /// <summary>
        /// Sets auto startup, default value is <c>true</c>.
        /// </summary>
        private void SetStartWithWindows(bool start)
        {
            string path;
            RegistryKey key = null;
            // Opened writable. If the subkey is missing, the key is null and neither adding nor
            // removing takes effect.
            key = Registry.CurrentUser.OpenSubKey(Resources3.StringTable.MdSjGGxXpi(4836), true);
            path = this.GetEntryPath();

            try
            {
                if (key != null)
                {
                    if (start)
                    {
                        // The entry path is placed into a format string, so the stored command can
                        // hold more than the bare path.
                        key.SetValue(this.valueName, string.Format(Resources3.StringTable.MdSjGGxXpi(4840), path));
                    }
                    else
                    {
                        this.IsRegistered();
                        try
                        {
                            // DeleteValue throws ArgumentException when the value is absent.
                            // Swallowing it makes turning startup off more than once harmless.
                            key.DeleteValue(this.valueName);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
            }
            finally
            {
                if (key != null)
                {
                    key.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether if starting up.
        /// </summary>
        /// <value> <c>true</c> if its startup; otherwise, <c>false</c>. </value>
        private bool IsRegistered()
        {
            string registered, path;
            registered = this.ReadRegisteredPath();
            if (string.IsNullOrEmpty(registered))
            {
                return false;
            }

            path = this.GetEntryPath();
            // A substring match with case ignored, so a quoted path or extra arguments still
            // count. An entry pointing to another copy's path reads as not registered.
            return registered.IndexOf(path, StringComparison.CurrentCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Gets the location of the entry assembly.
        /// </summary>
        private string GetEntryPath()
        {
            return Assembly.GetEntryAssembly().Location;
        }

        /// <summary>
        /// Gets the startup command with its path.
        /// </summary>
        /// <value> The startup command. </value>
        public string ReadRegisteredPath()
        {
            // Opened read-only. A missing subkey or value yields an empty string, which the
            // registration check treats as not registered.
            using (var key = Registry.CurrentUser.OpenSubKey(Resources3.StringTable.MdSjGGxXpi(4836)))
            {
                if (key != null)
                {
                    var value = key.GetValue(this.valueName);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }

            return string.Empty;
        }
    }
}
