using System.Collections.Generic;
using Polenter.DesktopReminder.Properties;
using dl;
using Models;

namespace Licensing2
{
    /// <summary>
    /// Provides infos (like titles and descriptions) for licences
    /// </summary>
    static class LicenseFormatter
    {
        /// <summary>
        /// Getts the name describing the licence type.
        /// </summary>
        /// <param name="licenceState">Type of the licence.</param>
        public static string GetLicenseTypeName(LicenseStatus licenceState)
        {
            LicenseStatus a = licenceState;
            switch (a)
            {
                // Registered and DesktopReminder2 both map to the free licence label.
                case LicenseStatus.Registered:
                    return Resources.License_Free;
                case LicenseStatus.DesktopReminder2:
                    return Resources.License_Free;
                case LicenseStatus.DesktopReminder2Pro:
                    return Resources.License_Pro;
                case LicenseStatus.DesktopReminder2Trial:
                    return Resources.License_Trial;
                // Any other status gives an empty string rather than throwing, so the caller may
                // show a blank name.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Concatenates all technical informations about the licences.
        /// </summary>
        public static string FormatLicenseInfo(IEnumerable<LicenseItem> licenseInfos)
        {
            var licencesText = new System.Text.StringBuilder();
            // An empty sequence returns an empty string. Each licence item produces one line
            // ending in a newline, including the last one.
            foreach (var licInfo in licenseInfos)
            {
                // Labels and values are inserted into the tooltip format as placeholders {0} and
                // {1} in that order.
                licencesText.AppendLine(string.Format(Constants.BRP_InfoProvider_TooltipFormat, licInfo.GetLabel(), licInfo.GetValue()));
            }
            return licencesText.ToString();
        }
    }
}
