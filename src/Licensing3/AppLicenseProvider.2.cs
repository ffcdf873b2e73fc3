using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Web.Services.Protocols;
using Licensing3.CryptoFactories;

namespace Licensing3
{
	internal partial class AppLicenseProvider : LicenseProvider
	{
		internal partial class ActivationServiceClient : SoapHttpClientProtocol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void OnActivateOperationCompleted(object c)
			{
				if (activateCompletedHandler != null)
				{
					var e = (InvokeCompletedEventArgs)c;
					activateCompletedHandler(this, new ResultEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CancelActivate(object c)
			{
				CancelAsync(c);
			}

			private EventHandler<ResultEventArgs> activateCompletedHandler;
		}

		[DebuggerStepThrough]
		[GeneratedCode("wsdl", "2.0.50727.42")]
		[DesignerCategory("code")]
		internal class ResultEventArgs : AsyncCompletedEventArgs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ResultEventArgs(object[] c, Exception e, bool f, object h) : base(e, f, h)
			{
				results = c;
			}

			public byte[] Result
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					RaiseExceptionIfNecessary();
					return (byte[])results[0];
				}
			}

			private object[] results;
		}

		private class ExpiryTimerHolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void OnTimerElapsed(object c)
			{
				var flag = false;
				object obj = default(object);
				try
				{
					Monitor.Enter(obj = syncLock, ref flag);
					if (!isStarted && ExpiryEnabled)
					{
						isStarted = true;
						OnExpired(true);
						DisposeTimer();
					}
				}
				finally
				{
					if (flag)
					{
						Monitor.Exit(obj);
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void DisposeTimer()
			{
				if (ExpiryTimer != null)
				{
					ExpiryTimer.Dispose();
				}
				ExpiryTimer = null;
			}

			/// <summary>
			/// An expired timer runs the trial expiry check, if one is set up with its counter.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void OnExpired(bool c)
			{
				var e = TrialExpiryChecker.Instance;
				if (c && e != null && e.Counter != null)
				{
					e.CheckExpiry(null);
				}
			}

			internal static bool ExpiryEnabled;

			private static bool isStarted = false;

			private static object syncLock = new object();

			internal static Timer ExpiryTimer;
		}

		private class LicenseHeartbeat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void HandleFailure(ActivationPolicy c)
			{
				if (c.ShowFailureMessage)
				{
					var e = c.FailureMessage;
					if (c.TerminateOnFailure)
					{
						if (ShutdownDelayEnabled)
						{
							ShutdownTimerHolder.ShutdownTimer = new Timer(new ShutdownTimerHolder().OnShutdownElapsed, null, ShutdownDelay, 30000);
						}
						try
						{
							EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
						}
						catch
						{
						}
					}
					ShowMessage(e);
				}
				if (c.TerminateOnFailure)
				{
					try
					{
						TerminateProcess(GetCurrentProcess(), 1);
					}
					catch
					{
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LicenseHeartbeat(ulong c, byte[] e, Guid f, int h, string i, int l, ActivationPolicy m)
			{
				licenseId = c;
				payload = e;
				sessionId = f;
				maxSilenceSeconds = h;
				serverKey = i;
				retryLimit = l;
				policy = m;
				lastSeen = DateTime.Now;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Stop()
			{
				if (HeartbeatTimer != null)
				{
					HeartbeatTimer.Dispose();
				}
				Instance = null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckHeartbeat(object c)
			{
				if ((DateTime.Now - lastSeen).TotalSeconds > maxSilenceSeconds)
				{
					if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Trial)
					{
						AppHost.HostRuntime.GetLicense().ReportTrialAction(LicenseActions.LicenseAction.HeartbeatLost);
					}
					if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Licensed)
					{
						AppHost.HostRuntime.GetLicense().ReportLicenseAction(LicenseActions.LicenseAction.HeartbeatLost);
					}
					Stop();
					AppHost.HostRuntime.Reset();
					HandleFailure(policy);
				}
				else
				{
					try
					{
						var e = BitConverter.GetBytes(licenseId);
						var f = RandomNumberGenerator.Create();
						var h = new byte[8];
						f.GetBytes(h);
						var i = new byte[33 + payload.Length];
						i[0] = 1;
						Array.Copy(e, 0, i, 1, 8);
						Array.Copy(h, 0, i, 9, 8);
						Array.Copy(sessionId.ToByteArray(), 0, i, 17, 16);
						Array.Copy(payload, 0, i, 33, payload.Length);
						var l = new HmacComputer(serverKey);
						var m = l.Compute(i);
						if (m != null && m.Length >= 8)
						{
							var n = new byte[0];
							SymmetricAlgorithm r = SymmetricAlgorithmFactory.Create();
							r.Mode = CipherMode.CBC;
							ICryptoTransform s = r.CreateDecryptor(ResponseKey, ResponseIV);
							MemoryStream t = new MemoryStream();
							CryptoStream x = new CryptoStream(t, s, CryptoStreamMode.Write);
							x.Write(m, 0, m.Length);
							x.FlushFinalBlock();
							n = t.ToArray();
							t.Close();
							x.Close();
							if (n != null && n.Length == 8 && BytesEqual(n, h, 0, 0, 8))
							{
								lastSeen = DateTime.Now;
							}
						}
					}
					catch
					{
					}
				}
			}

			private ulong licenseId;

			private byte[] payload;

			private int maxSilenceSeconds;

			private string serverKey;

			private DateTime lastSeen;

			private Guid sessionId;

			private int retryLimit;

			private ActivationPolicy policy;

			internal static LicenseHeartbeat Instance;

			internal Timer HeartbeatTimer;

			/// <summary>
			/// Key and IV of heartbeat responses; nothing sets them, so no response is accepted.
			/// </summary>
			internal static byte[] ResponseKey;

			internal static byte[] ResponseIV;
		}

		private class ServiceHeartbeat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void NotifyFailure(ActivationPolicy c)
			{
				LicenseHeartbeat.HandleFailure(c);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ServiceHeartbeat(ulong c, byte[] e, Guid f, int h, string i, int l, ActivationPolicy m, IPayloadService n, ChannelFactory<IPayloadService> _factory)
			{
				licenseId = c;
				payload = e;
				sessionId = f;
				maxSilenceSeconds = h;
				serverKey = i;
				retryLimit = l;
				policy = m;
				channel = n;
				lastSeen = DateTime.Now;
				channelFactory = _factory;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void StopTimer()
			{
				if (HeartbeatTimer != null)
				{
					HeartbeatTimer.Dispose();
				}
				Instance = null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CloseChannel()
			{
				IChannel communicationObject = null;
				try
				{
					if (channel != null)
					{
						communicationObject = (IChannel)channel;
						if (communicationObject.State != CommunicationState.Faulted)
						{
							communicationObject.Close();
						}
						else
						{
							communicationObject.Abort();
						}
					}
				}
				catch (CommunicationException)
				{
					if (communicationObject != null)
					{
						communicationObject.Abort();
					}
				}
				catch (TimeoutException)
				{
					if (communicationObject != null)
					{
						communicationObject.Abort();
					}
				}
				catch (Exception)
				{
					if (communicationObject != null)
					{
						communicationObject.Abort();
					}
				}
				finally
				{
					channel = null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void OpenChannel()
			{
				isConnecting = true;
				try
				{
					channel = channelFactory.CreateChannel();
				}
				catch
				{
				}
				isConnecting = false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckHeartbeat(object c)
			{
				if ((DateTime.Now - lastSeen).TotalSeconds > maxSilenceSeconds)
				{
					if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Trial)
					{
						AppHost.HostRuntime.GetLicense().ReportTrialAction(LicenseActions.LicenseAction.HeartbeatLost);
					}
					if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Licensed)
					{
						AppHost.HostRuntime.GetLicense().ReportLicenseAction(LicenseActions.LicenseAction.HeartbeatLost);
					}
					StopTimer();
					AppHost.HostRuntime.Reset();
					NotifyFailure(policy);
				}
				else
				{
					if (isConnecting)
					{
						return;
					}
					if (channel == null)
					{
						OpenChannel();
					}
					if (channel == null)
					{
						return;
					}
					try
					{
						var e = BitConverter.GetBytes(licenseId);
						var f = RandomNumberGenerator.Create();
						var h = new byte[8];
						f.GetBytes(h);
						var i = new byte[33 + payload.Length];
						if (c is bool && (bool)c)
						{
							i[0] = 2;
						}
						else
						{
							i[0] = 1;
						}
						Array.Copy(e, 0, i, 1, 8);
						Array.Copy(h, 0, i, 9, 8);
						Array.Copy(sessionId.ToByteArray(), 0, i, 17, 16);
						Array.Copy(payload, 0, i, 33, payload.Length);
						var l = channel.ProcessPayload(i);
						if (l != null && l.Length >= 8)
						{
							var m = l;
							if (ActivationPolicy.VerifySignature(m))
							{
								var n = new MemoryStream(m);
								var r = new BinaryReader(n);
								n.Position = 0L;
								byte[] s = r.ReadBytes(r.ReadInt32());
								var t = r.ReadBytes((int)(n.Length - 4L - s.Length));
								r.Close();
								if (BytesEqual(h, t, 0, 0, 8) && BytesEqual(sessionId.ToByteArray(), t, 0, 8, 16))
								{
									lastSeen = DateTime.Now;
								}
							}
						}
					}
					catch
					{
						try
						{
							CloseChannel();
							OpenChannel();
						}
						catch
						{
						}
					}
				}
			}

			private ulong licenseId;

			private byte[] payload;

			private int maxSilenceSeconds;

			private string serverKey;

			private DateTime lastSeen;

			private Guid sessionId;

			private int retryLimit;

			private IPayloadService channel;

			private ActivationPolicy policy;

			private ChannelFactory<IPayloadService> channelFactory;

			private bool isConnecting;

			internal static ServiceHeartbeat Instance;

			internal Timer HeartbeatTimer;
		}

		private class RetryCounter
		{
			internal int MaxAttempts;

			internal int Attempts;
		}

		private class TrialExpiryChecker
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TrialExpiryChecker(ActivationPolicy c, Assembly e)
			{
				assembly = e;
				policy = c;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void StopTimer()
			{
				if (CheckTimer != null)
				{
					CheckTimer.Dispose();
				}
				Instance = null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void CheckExpiry(object c)
			{
				try
				{
					CheckTimer.Dispose();
				}
				catch
				{
				}
				if (!counted)
				{
					Counter.Attempts++;
					counted = true;
				}
				try
				{
					if ((policy.LimitRuns && Counter.MaxAttempts <= Counter.Attempts) ||
					    (!policy.LimitRuns && Counter.Attempts > 0))
					{
						if (policy != null && policy.IsTrial)
						{
							AppHost.HostRuntime.GetLicense().SetAction(LicenseActions.LicenseAction.TrialExpired);
						}
						else
						{
							AppHost.HostRuntime.GetLicense().SetAction(LicenseActions.LicenseAction.LicenseExpired);
						}
						if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Trial)
						{
							AppHost.HostRuntime.GetLicense().ReportTrialAction(AppHost.HostRuntime.GetLicense().GetAction());
						}
						if (AppHost.HostRuntime.GetLicense().GetState() == ServiceStates.ServiceState.Licensed)
						{
							AppHost.HostRuntime.GetLicense().ReportLicenseAction(AppHost.HostRuntime.GetLicense().GetAction());
						}
						if (policy.ShowExpiryMessage)
						{
							if (ShutdownDelayEnabled)
							{
								ShutdownTimerHolder.ShutdownTimer = new Timer(new ShutdownTimerHolder().OnShutdownElapsed, null, ShutdownDelay, 30000);
							}
							if (policy.TerminateOnFailure)
							{
								try
								{
									EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
								}
								catch
								{
								}
							}
							var e = policy.ExpiryMessage;
							ShowMessage(e);
						}
						if (policy.TerminateOnFailure)
						{
							try
							{
								TerminateProcess(GetCurrentProcess(), 1);
							}
							catch
							{
							}
						}
					}
				}
				catch
				{
				}
			}

			private bool counted;

			private ActivationPolicy policy;

			private Assembly assembly;

			internal static TrialExpiryChecker Instance;

			internal Timer CheckTimer;

			internal RetryCounter Counter;
		}

		private class ShutdownTimerHolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void OnShutdownElapsed(object c)
			{
				ShutdownTimer.Dispose();
				try
				{
					TerminateProcess(GetCurrentProcess(), 1);
				}
				catch
				{
				}
			}

			internal static Timer ShutdownTimer;
		}

		private partial class LicenseCheckScheduler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public LicenseCheckScheduler(ActivationPolicy c, ActivationResponder e, Type f, byte[] h, byte[] i)
			{
				key = new byte[0];
				iv = new byte[0];
				policy = c;
				responder = e;
				serviceType = f;
				key = h;
				iv = i;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ReleaseTimer()
			{
				if (Timer != null)
				{
					Timer.Dispose();
				}
				Instance = null;
			}

			private ActivationPolicy policy;

			private ActivationResponder responder;

			private Type serviceType;

			private byte[] key;

			private byte[] iv;

			internal static LicenseCheckScheduler Instance;

			internal Timer Timer;

			internal RetryCounter Counter;

			private bool pending;
		}

		/// <summary>
		/// Compares count bytes of a from index aStart with b from index bStart; a range that does
		/// not fit either array compares unequal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool BytesEqual(byte[] a, byte[] b, int aStart, int bStart, int count)
		{
			if (a == null || b == null || aStart < 0 || bStart < 0 || count < 0
			    || a.Length - aStart < count || b.Length - bStart < count)
			{
				return false;
			}
			for (int i = 0; i < count; i++)
			{
				if (a[aStart + i] != b[bStart + i])
				{
					return false;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ShowMessage(string c)
		{
			System.Windows.Forms.MessageBox.Show(c);
		}

		[DllImport("user32.dll")]
		private static extern bool EnableWindow(IntPtr hWnd, bool enable);

		[DllImport("kernel32.dll")]
		private static extern IntPtr GetCurrentProcess();

		[DllImport("kernel32.dll")]
		private static extern bool TerminateProcess(IntPtr process, int exitCode);

		/// <summary>
		/// Due time, in milliseconds, of the shutdown timer that a failed or expired check starts
		/// when ShutdownDelayEnabled is set.
		/// </summary>
		private static int ShutdownDelay;

		private static bool ShutdownDelayEnabled;
	}
}
