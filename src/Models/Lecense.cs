/*
 * Builds the label-and-value rows that describe the customer and purchase behind a Pro license,
 * which FileLicense.Information appends after the license-type row. LicenseInfoBuilder reads the
 * fields of whatever license AppHost.HostRuntime last loaded. Each field becomes one LicenseItem,
 * in a fixed order. A field absent from the license still yields a row with an empty value, so the
 * displayed list keeps the same length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Models;
using Polenter.DesktopReminder.Properties;

namespace Models {
    ///<summary>
    /// label and value of one piece of license information
    ///</summary>
    internal class LicenseItem {
        #region Fields

        /// <summary>
        /// Holds the display label, the value GetLabel returns.
        /// </summary>
        private string _name;

        private string _value;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores both strings as given, without checks, so null passes through to the getters.
        /// </summary>
        public LicenseItem(string label, string value) {
            _name = label;
            _value = value;
        }

        #endregion

        #region Getter/Setter

        public string GetLabel() {
            return _name;
        }

        public void SetLabel(string label) {
            _name = label;
        }

        public string GetValue() {
            return _value;
        }

        public void SetValue(string value) {
            _value = value;
        }

        #endregion
    }
}

namespace Helpers {
    ///<summary>
    /// Methods for requesting informations like purchases
    ///</summary>
    internal static class LicenseInfoBuilder {
        /// <summary>
        /// Returns eight items in this order. The first argument is the field key and the second is
        /// the localized label.
        /// </summary>
        public static IList<LicenseItem> BuildCustomerInfo() {
            var result = new List<LicenseItem>();

            result.Add(New(KeyFieldNames.CustomerRegName,     Resources.License_Information_Licensee));
            result.Add(New(KeyFieldNames.CustomerFirstName,   Resources.License_Information_FirstName));
            result.Add(New(KeyFieldNames.CustomerLastName,    Resources.License_Information_LastName));
            result.Add(New(KeyFieldNames.CustomerEmail,       Resources.License_Information_Email));
            result.Add(New(KeyFieldNames.CustomerCompany,     Resources.License_Information_Company));
            result.Add(New(KeyFieldNames.KeyPurchaseId,       Resources.License_Information_PurchaseId));
            result.Add(New(KeyFieldNames.PurchaseDate,        Resources.License_Information_PurchaseDate, true));
            result.Add(New(KeyFieldNames.Quantity,            Resources.License_Information_Quantity));
            return result;
        }

        /// <summary>
        /// Looks the key up in the current license's field dictionary. A missing key gives the
        /// label with string.Empty rather than null or an exception.
        /// </summary>
        private static LicenseItem New(string name, string value, bool isDate = false) {
            if (!AppHost.HostRuntime.GetLicense().GetFields().ContainsKey(name)) { return new LicenseItem(value, string.Empty); }

            var licenseValue = AppHost.HostRuntime.GetLicense().GetFields()[name];
            // Only the purchase-date row sets isDate. Its raw value is parsed with invariant
            // culture, then shown as a short date in the current culture.
            if (isDate) {
                try {
                    return new LicenseItem(value,
                                                 Convert.ToDateTime(licenseValue,
                                                                                 CultureInfo
                                                                                  .InvariantCulture).ToShortDateString());
                }
                catch (FormatException) {
                    // When the stored text is not a parseable date, the raw value is shown
                    // unchanged instead of dropping the row.
                    return new LicenseItem(value, licenseValue.ToString());
                }
            }

            return new LicenseItem(value, licenseValue.ToString());
        }

        /// <summary>
        /// Key strings that must match the field names stored in the activation key data.
        /// </summary>
        private static class KeyFieldNames {
            public const string PurchaseDate = "PurchaseDate";
            public const string Quantity = "Quantity";
            public const string CustomerCompany = "CustomerCompany";
            public const string CustomerEmail = "CustomerEmail";
            public const string CustomerFirstName = "CustomerFirstName";
            public const string CustomerIsoCode = "CustomerIsoCode";
            public const string CustomerLastName = "CustomerLastName";
            public const string CustomerRegName = "CustomerRegName";
            public const string CustomerLanguageId = "CustomerLanguageId";
            public const string KeyProductId = "KeyProductId";
            public const string KeyPurchaseId = "KeyPurchaseId";
            public const string KeyRunningNo = "KeyRunningNo";
        }
    }
}
