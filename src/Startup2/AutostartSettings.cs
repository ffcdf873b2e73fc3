#pragma warning disable 1591

namespace Startup2
{
    using System;
    using System.Windows.Forms;
    using AppLibrary;
    using DevExpress.Xpo;

    /// <summary>
    /// The startup path controller.
    /// </summary>
    internal class AutostartSettings
    {
        /// <summary>
        /// The default startup with Windows value.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// Gets or sets the value if startup with Windows.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                this.enabled = value;
            }
        }

        public AutostartSettings()
        {
            var startup = default(bool);
            var provider = new op();
            var session = provider.dbl<pp>();
            var settings = default(pp);
            try 
            {
                // Any failure while loading leaves the settings null, so startup reads as off.
                settings = session.GetObjectByKey<pp>(df.dbh().lq);
            }
            catch (Exception)
            {
            }

            // Off unless saved settings exist, so a missing record or failed load never enables
            // startup.
            this.Enabled = false;
            if (settings != null)
            {
                // Only a stored value of zero means start with Windows. Any other value turns it
                // off.
                if (settings.QM == 0)
                {
                    startup = true;
                }

                this.Enabled = startup;
            }
        }
    }
}
