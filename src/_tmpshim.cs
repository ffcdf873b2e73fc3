// TEMPORARY: stands in for the licensing files until they compile; removed when they join the build.
namespace dl { public enum LicenseStatus { None, Free, Pro, Timelimited, TrialExpired, Registered, DesktopReminder2, DesktopReminder2Pro, DesktopReminder2Trial, Tested, Trial, Licensed, Commercial } }
namespace Licensing2 { class _x {} }
namespace Licensing3 { class AppLicenseProvider : System.ComponentModel.LicenseProvider { public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext c, System.Type t, object i, bool a) { return null; } } }
