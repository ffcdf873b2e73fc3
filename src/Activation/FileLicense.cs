using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Licensing2;
using Licensing4;
using Models;
using Helpers;
using dl;
using Polenter.DesktopReminder.Properties;
using Polenter.DesktopReminder.Storage;

namespace Activation {
    ///<summary>
    /// License based on activation key files
    ///</summary>
    internal class FileLicense : LicenseBase {
       
        /// <summary>
        /// Name of the embedded activation key resource.
        /// </summary>   
        private const string LicenseResource = "Desktop_Reminder_Activation_Key";

        /// <summary>
        /// Name of the stored activation key file.
        /// </summary>
        private const string KeyStoreFileName = "activation.key";

        #region N.Abstract implements
        /// <summary>
        /// stores that the application was activated
        /// </summary>
        protected override void MarkActivated() {
            // Persisted at once, so the flag survives a restart even if nothing else saves the
            // settings.
            Settings.Default.IsProActive = true;
            Settings.Default.Save();
        }

        /// <summary>
        /// information about the current license
        /// </summary>
        public override IList<LicenseItem> Information(){
            
            string asString = LicenseFormatter.GetLicenseTypeName(GetStatus());
            var information = new List<LicenseItem>();
            // Only time-limited keys show the day count, taken from Count().
            if (GetStatus() == LicenseStatus.Timelimited) {
                string leftString = string.Format(Resources.License_XDaysLeft, Count());
                string combinedString = string.Format(Resources.License_LicensedToWithOSDAString2, asString, leftString);
                information.Add(new LicenseItem(Resources.License_LicenseType, combinedString));
            }
            else {
                information.Add(new LicenseItem(Resources.License_LicenseType, asString));
            }

            // Customer details are added only for Pro. Time-limited and unlicensed states show
            // just the type line.
            if (GetStatus() != LicenseStatus.Pro) { return information; }

            information.AddRange(LicenseInfoBuilder.BuildCustomerInfo());

            return information;
        }


        /// <summary>
        /// gets the current license status
        /// </summary>
        protected override LicenseStatus ComputeStatus() {
            // Order matters. Without the activated flag, no key is looked at and the result is
            // Free. A valid stored key wins over the embedded one, and only if both fail is the
            // result TrialExpired.
            if (!Settings.Default.IsProActive)                     { return LicenseStatus.Free; }
            if (HasValidStoredKey())                               { return LicenseStatus.Pro; }
            if (CheckResourceActivationKey())                      { return LicenseStatus.Timelimited; }

            return LicenseStatus.TrialExpired;
        }

        #endregion

        /// <summary>
        /// imports one file of activation keys
        /// </summary>
        /// <param name="filename">file to import</param>
        /// <returns> false, when the keys are not valid</returns>
        protected override bool VerifyKeyFile(string filename)
        {
            // The key is handed to the host runtime as raw bytes and checked there, not in this
            // class.
            using (FileStream input = new FileStream(filename, FileMode.Open))
            {
                var fileContent = new byte[input.Length];
                input.Read(fileContent, 0, fileContent.Length);

                AppHost.HostRuntime.LoadLicense(fileContent);
            }

            // An invalid key returns false before anything is written, so a previously stored key
            // file and the flag stay as they were.
            if (AppHost.HostRuntime.GetLicense().Validate() != LicenseCheckResult.CheckStatus.Valid) { return false; }

            // Store the data as the runtime now holds it, so HasValidStoredKey can reload it on
            // later starts.
            LocalFileStore.SaveFile(KeyStoreFileName, AppHost.HostRuntime.GetLicenseData());
            Settings.Default.IsProActive = true;
            Settings.Default.Save();
            return true;
        }

        /// <summary>
        ///     checks the stored activation key
        /// </summary>
        /// <returns> true, if key is valid</returns>
        private bool HasValidStoredKey() {
            byte[] keys = LocalFileStore.LoadFile(KeyStoreFileName);
            // A missing or empty stored file means no Pro key; it is not treated as an error.
            if (keys == null || keys.Length == 0) { return false; }

            AppHost.HostRuntime.LoadLicense(keys);
            return AppHost.HostRuntime.GetLicense().Validate() == LicenseCheckResult.CheckStatus.Valid;
        }

        /// <summary>
        /// loads the embedded activation key
        /// </summary>
        /// <returns> true, if there are days left</returns>
        private bool CheckResourceActivationKey() {

            Assembly ass = default(Assembly);
            Stream stream = null;

            try {
                // open embedded res file 
                ass = Assembly.GetExecutingAssembly();

                // Null when the assembly embeds no resource of this name.
                stream = ass.GetManifestResourceStream(LicenseResource);

                // when there is a ressourcekey
                if (stream != null) {

                    // An empty embedded resource counts the same as none.
                    if (stream.Length == 0) { return false; }

                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);

                    AppHost.HostRuntime.LoadLicense(bytes);

                }
                else {

                    // when there is no ressource key dont count this
                    return false;
                }

                // chcek the license
                return Count() > 0;

            }
            finally {
                // The stream is disposed on every return path, including the early ones above.
                if (stream != null) {
                    stream.Dispose();
                }
            }

        }

        /// <summary>
        /// how many days of the license are left
        /// </summary>
        public override int Count() {
            // Days left include the current day. With 30 expiration days and 29 used, 30 - 29 + 1
            // = 2; with 31 used it is 0, and CheckResourceActivationKey then reports false.
            int expirationDays = this.GetExpirationDays();
            int used = AppHost.HostRuntime.GetLicense().GetDaysUsed();
            return expirationDays - used + 1;
        }

        /// <summary>
        /// how many days the license is valid
        /// </summary>
        public override int GetExpirationDays() {
            // Read from whichever license the runtime loaded last, stored or embedded.
            return AppHost.HostRuntime.GetLicense().ExpirationDays;
        }

    }
    }
