// Stand-in for LogicNP's single-instance component (namespace LogicNP.ShellObjects:
// SingleInstanceComponent, NewInstanceEventArgs, NewInstanceEventHandler). The real component
// cannot be had; this file is written only from what the program's callers use
// (src/Startup/Program.cs and src/Polenter/DesktopReminder/DesktopReminderMainRibbonForm*.cs):
//   * SingleInstanceComponent.ApplicationID (static, set before use);
//   * SingleInstanceComponent.NotifyExistingInstance(object data) (static): true in the first
//     process, which from then on listens for later ones; in a later process it hands
//     data?.ToString() to the running one and returns false (true only if the running one's
//     handler set AllowInstance = true, which the program never does);
//   * static event NewInstance, raised in the running process with NewInstanceEventArgs
//     (Data, AllowInstance).
// How it works between processes of one user on one machine:
//   * the first process is the one that holds "<id>.<user>.lock" in the temp folder: a FileStream
//     opened with FileShare.None plus an OS record lock (FileStream.Lock, which is also honoured
//     between processes under Mono), kept open for the life of the process. The OS drops it when
//     the process ends, even if it crashes, so a stale lock never blocks a new start (the case the
//     caller handles as AbandonedMutexException; this stand-in never throws that);
//   * the first process listens on 127.0.0.1 (loopback only) on a port chosen by the OS and
//     writes that port, newline-terminated, into "<id>.<user>.port" next to the lock file;
//   * a later process connects to that port and sends, with BinaryWriter (length-prefixed UTF-8):
//     magic "LogicNP.SingleInstance/1", the ApplicationID, a bool "has data", the data string.
//     The running process answers magic + bool AllowInstance after its handlers have run (at most
//     about 5 s).
// The event is raised on the SynchronizationContext that was current when the handler was
// subscribed (the UI thread for the main form), otherwise on a worker thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LogicNP.ShellObjects {
 public class NewInstanceEventArgs : EventArgs {
  public NewInstanceEventArgs(object data) { Data = data; }
  /// <summary>What the later process passed to NotifyExistingInstance, as a string (or null).</summary>
  public object Data { get; }
  /// <summary>Set by the handler; sent back to the later process. False unless a handler sets it.</summary>
  public bool AllowInstance { get; set; }
 }

 public delegate void NewInstanceEventHandler(object sender, NewInstanceEventArgs e);

 public class SingleInstanceComponent : Component {
  private const string Magic = "LogicNP.SingleInstance/1";
  private const int HandlerWaitMs = 5000;
  private const int ClientRetryMs = 5000;

  private static readonly object Gate = new object();
  private static string applicationId;
  private static string heldId;
  private static FileStream lockStream;
  private static TcpListener listener;
  private static string portFilePath;
  private static int listenPort;
  private static readonly List<KeyValuePair<NewInstanceEventHandler, SynchronizationContext>> Handlers =
   new List<KeyValuePair<NewInstanceEventHandler, SynchronizationContext>>();

  public static string ApplicationID {
   get { lock (Gate) { return applicationId; } }
   set {
    lock (Gate) {
     if (heldId != null && !string.Equals(heldId, value, StringComparison.Ordinal)) {
      throw new InvalidOperationException("ApplicationID cannot change once this process is the running instance of '" + heldId + "'.");
     }
     applicationId = value;
    }
   }
  }

  public static event NewInstanceEventHandler NewInstance {
   add {
    if (value == null) { return; }
    lock (Gate) { Handlers.Add(new KeyValuePair<NewInstanceEventHandler, SynchronizationContext>(value, SynchronizationContext.Current)); }
   }
   remove {
    if (value == null) { return; }
    lock (Gate) {
     for (int i = Handlers.Count - 1; i >= 0; i--) {
      if (Handlers[i].Key == value) { Handlers.RemoveAt(i); break; }
     }
    }
   }
  }

  /// <summary>
  /// True when this process is (or has just become) the running instance, which then listens for
  /// later ones. Otherwise <paramref name="data"/> (its ToString, or null) is sent to the running
  /// instance and the result is false, unless the running instance's handler allowed this one.
  /// </summary>
  public static bool NotifyExistingInstance(object data) {
   string id = ApplicationID;
   if (string.IsNullOrEmpty(id)) {
    throw new InvalidOperationException("SingleInstanceComponent.ApplicationID must be set before NotifyExistingInstance is called.");
   }
   string text = data == null ? null : data.ToString();
   string lockPath, portPath;
   GetPaths(id, out lockPath, out portPath);

   DateTime deadline = DateTime.UtcNow.AddMilliseconds(ClientRetryMs);
   while (true) {
    lock (Gate) {
     if (heldId != null) { return true; }
     if (TryAcquireLock(lockPath)) {
      StartListening(id, portPath);
      return true;
     }
    }
    bool allow;
    if (TrySend(portPath, id, text, out allow)) { return allow; }
    // The holder may be starting (no port written yet) or ending (lock about to be released).
    if (DateTime.UtcNow > deadline) {
     Trace.TraceWarning("SingleInstanceComponent: another instance of '{0}' holds the lock but could not be reached.", id);
     return false;
    }
    Thread.Sleep(100);
   }
  }

  private static void GetPaths(string id, out string lockPath, out string portPath) {
   string user = Environment.UserName ?? "user";
   string baseName = "LogicNP.SingleInstance." + Sanitize(id) + "." + Sanitize(user);
   string dir = Path.GetTempPath();
   lockPath = Path.Combine(dir, baseName + ".lock");
   portPath = Path.Combine(dir, baseName + ".port");
  }

  private static string Sanitize(string s) {
   var invalid = Path.GetInvalidFileNameChars();
   var sb = new StringBuilder(s.Length);
   foreach (char c in s) { sb.Append(Array.IndexOf(invalid, c) >= 0 || c == ' ' ? '_' : c); }
   return sb.ToString();
  }

  // Called under Gate.
  private static bool TryAcquireLock(string lockPath) {
   FileStream fs = null;
   try {
    fs = new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
    fs.Lock(0, 1);
    var pid = Encoding.ASCII.GetBytes(Process.GetCurrentProcess().Id + "\n");
    fs.SetLength(0);
    fs.Write(pid, 0, pid.Length);
    fs.Flush();
    lockStream = fs;
    return true;
   }
   catch (IOException) {
    if (fs != null) { fs.Dispose(); }
    return false;
   }
  }

  // Called under Gate, right after the lock was taken.
  private static void StartListening(string id, string portPath) {
   heldId = id;
   listener = new TcpListener(IPAddress.Loopback, 0);
   listener.Start();
   listenPort = ((IPEndPoint)listener.LocalEndpoint).Port;
   portFilePath = portPath;
   WritePortFile(portPath, listenPort);
   var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "SingleInstanceComponent listener" };
   thread.Start(listener);
   AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
  }

  private static void WritePortFile(string portPath, int port) {
   // One write of a newline-terminated number: a reader that sees no newline retries.
   var bytes = Encoding.ASCII.GetBytes(port.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n");
   using (var fs = new FileStream(portPath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
    fs.Write(bytes, 0, bytes.Length);
   }
  }

  private static void OnProcessExit(object sender, EventArgs e) {
   lock (Gate) {
    try {
     if (portFilePath != null && ReadPort(portFilePath) == listenPort) { File.Delete(portFilePath); }
    }
    catch (Exception) { }
    try { if (listener != null) { listener.Stop(); } } catch (Exception) { }
    // The lock file itself is left in place; the OS releases the lock when the process ends.
   }
  }

  private static int ReadPort(string portPath) {
   string content;
   using (var fs = new FileStream(portPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
   using (var reader = new StreamReader(fs, Encoding.ASCII)) {
    content = reader.ReadToEnd();
   }
   int port;
   if (!content.EndsWith("\n", StringComparison.Ordinal) ||
       !int.TryParse(content.Trim(), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out port) ||
       port <= 0 || port > 65535) {
    return -1;
   }
   return port;
  }

  private static bool TrySend(string portPath, string id, string text, out bool allow) {
   allow = false;
   int port;
   try { port = ReadPort(portPath); }
   catch (IOException) { return false; }
   catch (UnauthorizedAccessException) { return false; }
   if (port <= 0) { return false; }
   try {
    using (var client = new TcpClient(AddressFamily.InterNetwork)) {
     var connect = client.BeginConnect(IPAddress.Loopback, port, null, null);
     if (!connect.AsyncWaitHandle.WaitOne(2000)) { return false; }
     client.EndConnect(connect);
     client.SendTimeout = 5000;
     client.ReceiveTimeout = HandlerWaitMs + 5000;
     using (var stream = client.GetStream())
     using (var writer = new BinaryWriter(stream, new UTF8Encoding(false), true))
     using (var reader = new BinaryReader(stream, new UTF8Encoding(false), true)) {
      writer.Write(Magic);
      writer.Write(id);
      writer.Write(text != null);
      writer.Write(text ?? string.Empty);
      writer.Flush();
      if (reader.ReadString() != Magic) { return false; }
      allow = reader.ReadBoolean();
      return true;
     }
    }
   }
   catch (SocketException) { return false; }
   catch (IOException) { return false; }
   catch (ObjectDisposedException) { return false; }
  }

  private static void AcceptLoop(object state) {
   var l = (TcpListener)state;
   while (true) {
    TcpClient client;
    try { client = l.AcceptTcpClient(); }
    catch (SocketException) { return; }
    catch (ObjectDisposedException) { return; }
    catch (InvalidOperationException) { return; }
    ThreadPool.QueueUserWorkItem(Serve, client);
   }
  }

  private static void Serve(object state) {
   using (var client = (TcpClient)state) {
    try {
     client.ReceiveTimeout = 5000;
     client.SendTimeout = 5000;
     using (var stream = client.GetStream())
     using (var reader = new BinaryReader(stream, new UTF8Encoding(false), true))
     using (var writer = new BinaryWriter(stream, new UTF8Encoding(false), true)) {
      if (reader.ReadString() != Magic) { return; }
      string id = reader.ReadString();
      bool hasData = reader.ReadBoolean();
      string text = reader.ReadString();
      if (!string.Equals(id, heldId, StringComparison.Ordinal)) { return; }
      var args = new NewInstanceEventArgs(hasData ? text : null);
      Raise(args);
      writer.Write(Magic);
      writer.Write(args.AllowInstance);
      writer.Flush();
     }
    }
    catch (IOException) { }
    catch (SocketException) { }
    catch (ObjectDisposedException) { }
   }
  }

  private static void Raise(NewInstanceEventArgs args) {
   KeyValuePair<NewInstanceEventHandler, SynchronizationContext>[] handlers;
   lock (Gate) { handlers = Handlers.ToArray(); }
   foreach (var pair in handlers) {
    var handler = pair.Key;
    var context = pair.Value;
    if (context == null) {
     Invoke(handler, args);
     continue;
    }
    using (var done = new ManualResetEvent(false)) {
     bool posted = false;
     try {
      context.Post(_ => { try { Invoke(handler, args); } finally { try { done.Set(); } catch (ObjectDisposedException) { } } }, null);
      posted = true;
     }
     catch (Exception ex) {
      // The context is gone (for example the window was closed); run the handler here instead.
      Trace.TraceWarning("SingleInstanceComponent: could not post to the subscriber's context: {0}", ex.Message);
     }
     if (!posted) { Invoke(handler, args); }
     else if (!done.WaitOne(HandlerWaitMs)) {
      Trace.TraceWarning("SingleInstanceComponent: NewInstance handler did not finish within {0} ms.", HandlerWaitMs);
      // The reply goes out with AllowInstance as it is now; a late Set on the disposed event is ignored.
      return;
     }
    }
   }
  }

  private static void Invoke(NewInstanceEventHandler handler, NewInstanceEventArgs args) {
   try { handler(null, args); }
   catch (Exception ex) { Trace.TraceError("SingleInstanceComponent: NewInstance handler threw: {0}", ex); }
  }
 }
}
