using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Licensing2;
using Models;
using dl;
using Polenter.DesktopReminder.Properties;

namespace Licensing4 {
    /// <summary>
    ///     base class for all license  types
    /// </summary>
    internal abstract class LicenseBase {
        #region Fields

        private EventHandler _bus;
        private static LicenseBase _instance;
        private LicenseStatus _licenseType;

        #endregion

        #region Constructors

        /// <summary>
        /// protected constructor for Singleton Pattern
        /// </summary>
        protected LicenseBase() {
        }

        #endregion

        #region Events & Delegates

        /// <summary>
        /// event when the license status was reset
        /// </summary>
        public event EventHandler StatusChanged {
            // Lock-free subscribe: combine against a snapshot of _bus and publish it only if _bus
            // still holds that snapshot; otherwise retry with the newer value, so a concurrent add
            // or remove is never lost.
            add {
                EventHandler oldHandler;
                EventHandler currentHandler = _bus;
                do {
                    oldHandler = currentHandler;
                    EventHandler newHandler = (EventHandler) Delegate.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _bus, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            // Same compare-and-swap loop as add. Removing a handler that was never added leaves
            // the delegate unchanged and ends after one pass.
            remove {
                EventHandler oldHandler;
                EventHandler currentHandler = _bus;
                do {
                    oldHandler = currentHandler;
                    EventHandler newHandler = (EventHandler) Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _bus, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }

        /// <summary>
        /// Copy _bus to a local first, so a handler removed by another thread between the null
        /// check and the call cannot make the invocation hit null.
        /// </summary>
        private void OnApplicationLicenseChanged(EventArgs eventArgs) {
            EventHandler handler = _bus;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// actually the Singleton Pattern
        /// </summary>
        public static LicenseBase Instance() {
            // Created lazily on first access; every caller then shares this one FileLicense.
            if (_instance == null) {
                _instance = new Activation.FileLicense();
            }
            return _instance;
        }

        /// <summary>
        /// cached license status
        /// </summary>
        public LicenseStatus GetStatus() {
            // None means "not computed yet". Any other value is reused until ResetStatus clears
            // it, so settings or key changes stay unseen until then.
            if (_licenseType == LicenseStatus.None) {
                _licenseType = ComputeStatus();
            }
            return _licenseType;
        }

        /// <summary>
        /// returns true if the license is Pro or Timelimited
        /// </summary>
        public bool IsLicensed() {
            // Free and TrialExpired both count as unlicensed here.
            return GetStatus() == LicenseStatus.Pro || GetStatus() == LicenseStatus.Timelimited;
        }

        /// <summary>
        /// marks the application as activated
        /// displays messagebox
        /// </summary>
        public void ShowActivationSuccess() {
            // Store the activated flag before resetting, so the recomputed status below already
            // sees it.
            MarkActivated();
            ResetStatus();
            string asString = LicenseFormatter.GetLicenseTypeName(GetStatus());
            var v = new StringBuilder();
            v.AppendLine(string.Format(Resources.License_ThankYouForActivatingXY,
                                                   Application.ProductName, asString));

            XtraMessageBox.Show(v.ToString(), Resources.Captions_ActivationSuccess,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        ///     shows filedialog and imports activation keys
        /// </summary>
        /// <returns> false when checking this keys was not successfull</returns>
        public bool BrowseForKeyFile() {
            // The dialog is disposed on every path, including cancel.
            using (var o = new OpenFileDialog()) {
                o.CheckFileExists = true;
                o.Filter = string.Format("Desktop Reminder Activation Keys (*.license)| *.license| " +
                                         "Xml-Files (*.xml)| *.xml",
                                         Resources.Captions_ActivationKeys);
                o.Multiselect = false;
                o.CheckPathExists = true;
                o.Title = Resources.Captions_OpenActivationKeyFile;
                // Cancelling the dialog returns false without any message, the same result as an
                // invalid key.
                if (o.ShowDialog() != DialogResult.OK) {
                    return false;
                }
                return ActivateFromFile(o.FileName);
            }
        }

        /// <summary>
        ///     imports specified activation keys
        /// </summary>
        /// <param name="filename">file to import</param>
        /// <returns> false, when checking this keys was not successfull</returns>
        public bool ActivateFromFile(string filename) {
            // A failed check shows the error with the file name and leaves the cached status
            // untouched.
            if (!VerifyKeyFile(filename)) {
                var message = new StringBuilder();
                message.AppendLine(Resources.Errors_ActivationKeyFileIsInvalid);
                message.AppendLine(string.Format("{0}: {1}",
                                                                  Resources.Captions_Filename, filename));
                XtraMessageBox.Show(message.ToString(), Resources.Captions_ActivationError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Drop the cached status so the name and information below reflect the key just
            // imported.
            ResetStatus();
            string asString = LicenseFormatter.GetLicenseTypeName(GetStatus());
            var message2 = new StringBuilder();
            message2.AppendLine(string.Format(Resources.License_ThankYouForActivatingXY, Application.ProductName, asString));
            message2.AppendLine(LicenseFormatter.FormatLicenseInfo(Information()));

            XtraMessageBox.Show(message2.ToString(), Resources.Captions_ActivationSuccess,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return true;
        }

        #endregion

        #region N.Abstract

        /// <summary>
        ///     imports one file of activation keys
        /// </summary>
        /// <param name="filename">file to import</param>
        /// <returns> false, when the keys are not valid</returns>
        protected abstract bool VerifyKeyFile(string filename);

        /// <summary>
        ///     gets the current license status
        /// </summary>
        protected abstract LicenseStatus ComputeStatus();

        /// <summary>
        ///     how many days of the license are left
        /// </summary>
        public abstract int Count();

        /// <summary>
        ///     how many days the license is valid
        /// </summary>
        public abstract int GetExpirationDays();

        /// <summary>
        /// stores that the application was activated
        /// </summary>
        protected abstract void MarkActivated();

        /// <summary>
        /// information about the current license
        /// </summary>
        public abstract IList<LicenseItem> Information();

        #endregion

        #region N.Virtual

        ///<summary>
        /// Resets the cached license status
        ///</summary>
        public void ResetStatus() {
            // Listeners are notified on every reset, even if the recomputed status ends up the
            // same.
            _licenseType = LicenseStatus.None;
            OnApplicationLicenseChanged(EventArgs.Empty);
        }

        #endregion
    }
}
