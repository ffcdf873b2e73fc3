// Stand-in for the outside licensing runtime that the program reaches as AppHost.HostRuntime
// (callers: src/Activation/FileLicense.cs, src/Models/Lecense.cs,
// src/Licensing3/AppLicenseProvider.2.cs). Written only from those callers; the real runtime
// cannot be had. This stand-in always refuses:
//   * no licence data it is given validates: Validate() never returns CheckStatus.Valid;
//   * its state is never Trial or Licensed (always ServiceState.Unlicensed);
//   * no trial days remain: ExpirationDays is 0 and GetDaysUsed() is 1, so the program's
//     Count() = ExpirationDays - DaysUsed + 1 is 0;
//   * GetFields() is empty.
// It holds no key, no hardware id and no trial key.
//
// Namespace: the global one. AppHost is named unqualified from namespace Helpers (Lecense.cs,
// which imports only Models and Properties), from Activation (FileLicense.cs, which imports
// Licensing2, Licensing4, Models, Helpers, dl, Properties) and from Licensing3 (AppLicenseProvider.2.cs,
// which imports Licensing3.CryptoFactories); the global namespace is the only one all three see.
// The runtime's own enums go with it. The callers never name the types of the runtime object and
// of the licence object, so those names (LicenseRuntime, RuntimeLicense) are this file's choice.
using System;
using System.Collections.Generic;

/// <summary>Entry point of the licensing runtime.</summary>
public static class AppHost {
 private static readonly LicenseRuntime Runtime = new LicenseRuntime();
 public static LicenseRuntime HostRuntime { get { return Runtime; } }
}

/// <summary>Result of checking licence data.</summary>
public sealed class LicenseCheckResult {
 private LicenseCheckResult() { }
 public enum CheckStatus { Valid, Invalid }
}

/// <summary>State of the hosted licence.</summary>
public sealed class ServiceStates {
 private ServiceStates() { }
 public enum ServiceState { Unlicensed, Trial, Licensed }
}

/// <summary>Actions set on and reported to the hosted licence.</summary>
public sealed class LicenseActions {
 private LicenseActions() { }
 public enum LicenseAction { None, HeartbeatLost, TrialExpired, LicenseExpired }
}

/// <summary>The runtime object behind AppHost.HostRuntime.</summary>
public sealed class LicenseRuntime {
 private readonly object gate = new object();
 private RuntimeLicense license = new RuntimeLicense(new byte[0]);

 internal LicenseRuntime() { }

 /// <summary>Takes licence data (key file contents, stored data or an embedded key). It is kept
 /// but never accepted.</summary>
 public void LoadLicense(byte[] data) {
  var copy = data == null ? new byte[0] : (byte[])data.Clone();
  lock (gate) { license = new RuntimeLicense(copy); }
 }

 /// <summary>The licence loaded last (an empty one before any load or after Reset).</summary>
 public RuntimeLicense GetLicense() {
  lock (gate) { return license; }
 }

 /// <summary>The data of the licence loaded last, as given (empty when none).</summary>
 public byte[] GetLicenseData() {
  lock (gate) { return license.CopyData(); }
 }

 /// <summary>Drops the loaded licence and any action set on it.</summary>
 public void Reset() {
  lock (gate) { license = new RuntimeLicense(new byte[0]); }
 }
}

/// <summary>The licence object returned by HostRuntime.GetLicense().</summary>
public sealed class RuntimeLicense {
 private readonly object gate = new object();
 private readonly byte[] data;
 private LicenseActions.LicenseAction action = LicenseActions.LicenseAction.None;

 internal RuntimeLicense(byte[] data) { this.data = data; }

 internal byte[] CopyData() { return (byte[])data.Clone(); }

 /// <summary>Never Valid: this stand-in accepts no licence data.</summary>
 public LicenseCheckResult.CheckStatus Validate() { return LicenseCheckResult.CheckStatus.Invalid; }

 /// <summary>Never Trial or Licensed.</summary>
 public ServiceStates.ServiceState GetState() { return ServiceStates.ServiceState.Unlicensed; }

 /// <summary>Length of the trial in days: none.</summary>
 public int ExpirationDays { get { return 0; } }

 /// <summary>Days of the trial already used: more than it has.</summary>
 public int GetDaysUsed() { return 1; }

 /// <summary>Fields of the key (customer, e-mail, purchase date ...): none.</summary>
 public Dictionary<string, string> GetFields() { return new Dictionary<string, string>(StringComparer.Ordinal); }

 public void SetAction(LicenseActions.LicenseAction value) {
  lock (gate) { action = value; }
 }

 public LicenseActions.LicenseAction GetAction() {
  lock (gate) { return action; }
 }

 /// <summary>Reporting goes nowhere in this stand-in.</summary>
 public void ReportTrialAction(LicenseActions.LicenseAction value) { }

 /// <summary>Reporting goes nowhere in this stand-in.</summary>
 public void ReportLicenseAction(LicenseActions.LicenseAction value) { }
}
