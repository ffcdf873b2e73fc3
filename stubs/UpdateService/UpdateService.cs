// Stand-in for the vendor's update web service that the program asks for the newest version
// (src/UpdateChecking/UpdateChecker.cs: UpdateProviderService.GetUpdateInfoAsync(ProductRequest)
// with GetUpdateInfoCompleted; the result's Version and UpdateUrl are read in
// DesktopReminderMainRibbonForm.StartupAndUpdates.cs StoreUpdateInfo). The real service cannot be had; this small
// console program answers the same SOAP call on 127.0.0.1 only, so that the program's own
// generated-style client (a SoapHttpClientProtocol subclass with [SoapDocumentMethod], in
// namespace Polenter.DesktopReminder.Polenter_Support) can be run against it.
//
// Start:   mono UpdateService.exe <port> <latestVersion> <downloadUrl>
//   e.g.   mono UpdateService.exe 8731 2.5.0 http://127.0.0.1:8731/download
// It listens on http://127.0.0.1:<port>/ (any path; e.g. point the client's Url at
// http://127.0.0.1:8731/UpdateProviderService.asmx) until it is stopped (Ctrl+C or kill).
//
// SOAP 1.1, document/literal, wrapped; namespace http://tempuri.org/ for every element below.
// Request (POST, Content-Type: text/xml; charset=utf-8,
//          SOAPAction: "http://tempuri.org/GetUpdateInfo" — optional; if present it must name
//          GetUpdateInfo):
//   <soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">
//     <soap:Body>
//       <GetUpdateInfo xmlns="http://tempuri.org/">
//         <request>                                   (ProductRequest; all strings, all optional)
//           <Token>…</Token>
//           <Culture>…</Culture>
//           <OperatingSystem>…</OperatingSystem>
//           <Title>…</Title>
//           <Version>…</Version>                      (the first dotted number in it, e.g. "2.4.1"
//                                                       in "2.4.1 (3)", is taken as the version)
//         </request>
//       </GetUpdateInfo>
//     </soap:Body>
//   </soap:Envelope>
//   Child elements are matched by local name, in any order; unknown ones are ignored.
// Response (200, text/xml; charset=utf-8):
//   <soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"
//                  xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
//                  xmlns:xsd="http://www.w3.org/2001/XMLSchema">
//     <soap:Body>
//       <GetUpdateInfoResponse xmlns="http://tempuri.org/">
//         <GetUpdateInfoResult>                       (UpdateResponse)
//           <Version>2.5.0</Version>                  (string: the latest version, always sent)
//           <UpdateUrl>http://…</UpdateUrl>           (string: the download address, always sent)
//           <UpdateAvailable>true</UpdateAvailable>   (bool: latest > requested version; true when
//                                                       the request carries no readable version.
//                                                       The program does not read it: it compares
//                                                       Version itself. A client class without this
//                                                       member ignores it.)
//         </GetUpdateInfoResult>
//       </GetUpdateInfoResponse>
//     </soap:Body>
//   </soap:Envelope>
// Errors: 500 with a SOAP 1.1 soap:Fault (faultcode soap:Client for a bad request), which the
// client surfaces as a SoapException in GetUpdateInfoCompletedEventArgs.Error.
// GET on any path answers a short plain-text page (GET <downloadUrl path> says that this stand-in
// has nothing to download).
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace UpdateService {
 internal static class Program {
  private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
  private const string ServiceNs = "http://tempuri.org/";
  private const string Operation = "GetUpdateInfo";
  private const int MaxRequestBytes = 64 * 1024;

  private static Version latestVersion;
  private static string latestVersionText;
  private static string downloadUrl;

  private static int Main(string[] args) {
   if (args.Length != 3) { return Usage("expected 3 arguments"); }
   int port;
   if (!int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535) {
    return Usage("port must be a number from 1 to 65535");
   }
   latestVersion = ParseVersion(args[1]);
   if (latestVersion == null) { return Usage("latest version must be a dotted number such as 2.5.0"); }
   latestVersionText = args[1].Trim();
   Uri url;
   if (!Uri.TryCreate(args[2], UriKind.Absolute, out url) || (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps)) {
    return Usage("download address must be an absolute http(s) URL");
   }
   downloadUrl = args[2];

   var listener = new HttpListener();
   listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
   try { listener.Start(); }
   catch (Exception ex) {
    Console.Error.WriteLine("UpdateService: cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
    return 2;
   }
   Console.CancelKeyPress += (s, e) => { e.Cancel = true; try { listener.Stop(); } catch (Exception) { } };
   Console.WriteLine("UpdateService: listening on http://127.0.0.1:{0}/ latest version {1}, download {2}", port, latestVersionText, downloadUrl);

   while (listener.IsListening) {
    HttpListenerContext context;
    try { context = listener.GetContext(); }
    catch (HttpListenerException) { break; }
    catch (ObjectDisposedException) { break; }
    catch (InvalidOperationException) { break; }
    try { Handle(context); }
    catch (Exception ex) {
     Console.Error.WriteLine("UpdateService: " + ex.Message);
     try { context.Response.Abort(); } catch (Exception) { }
    }
   }
   Console.WriteLine("UpdateService: stopped");
   return 0;
  }

  private static int Usage(string problem) {
   Console.Error.WriteLine("UpdateService: " + problem);
   Console.Error.WriteLine("usage: mono UpdateService.exe <port> <latestVersion> <downloadUrl>");
   Console.Error.WriteLine("   e.g. mono UpdateService.exe 8731 2.5.0 http://127.0.0.1:8731/download");
   return 1;
  }

  private static void Handle(HttpListenerContext context) {
   var request = context.Request;
   if (request.HttpMethod == "GET" || request.HttpMethod == "HEAD") {
    string path = request.Url.AbsolutePath;
    Uri download;
    string text = Uri.TryCreate(downloadUrl, UriKind.Absolute, out download) && download.AbsolutePath == path
     ? "UpdateService stand-in: version " + latestVersionText + " has no download here.\n"
     : "UpdateService stand-in: POST a SOAP 1.1 GetUpdateInfo request (namespace " + ServiceNs + ") to any path.\n";
    Send(context, 200, "text/plain; charset=utf-8", text);
    Console.WriteLine("GET {0} -> 200", path);
    return;
   }
   if (request.HttpMethod != "POST") {
    context.Response.AddHeader("Allow", "GET, HEAD, POST");
    Send(context, 405, "text/plain; charset=utf-8", "Method not allowed\n");
    return;
   }

   string soapAction = request.Headers["SOAPAction"];
   if (!string.IsNullOrEmpty(soapAction)) {
    string action = soapAction.Trim().Trim('"');
    if (action.Length > 0 && action != ServiceNs + Operation && !action.EndsWith("/" + Operation, StringComparison.Ordinal) && action != Operation) {
     SendFault(context, "soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + action + ".");
     return;
    }
   }

   string body;
   if (!TryReadBody(request, out body)) {
    SendFault(context, "soap:Client", "Request body is missing or larger than " + MaxRequestBytes + " bytes.");
    return;
   }

   XDocument doc;
   try {
    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
    using (var reader = XmlReader.Create(new StringReader(body), settings)) { doc = XDocument.Load(reader); }
   }
   catch (XmlException ex) {
    SendFault(context, "soap:Client", "Request is not well-formed XML: " + ex.Message);
    return;
   }

   XNamespace soap = SoapNs;
   var envelope = doc.Root;
   if (envelope == null || envelope.Name != soap + "Envelope") {
    SendFault(context, "soap:VersionMismatch", "Expected a SOAP 1.1 Envelope (" + SoapNs + ").");
    return;
   }
   var soapBody = envelope.Element(soap + "Body");
   XElement call = null;
   if (soapBody != null) {
    foreach (var e in soapBody.Elements()) { call = e; break; }
   }
   if (call == null || call.Name.LocalName != Operation) {
    SendFault(context, "soap:Client", "Expected " + Operation + " in the SOAP Body.");
    return;
   }

   XElement productRequest = Child(call, "request");
   string requestedText = productRequest == null ? null : ChildValue(productRequest, "Version");
   Version requested = ParseVersion(requestedText);
   bool available = requested == null || Normalize(latestVersion) > Normalize(requested);

   string response =
    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
    "<soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
    "<soap:Body>" +
    "<GetUpdateInfoResponse xmlns=\"" + ServiceNs + "\">" +
    "<GetUpdateInfoResult>" +
    "<Version>" + SecurityElement.Escape(latestVersionText) + "</Version>" +
    "<UpdateUrl>" + SecurityElement.Escape(downloadUrl) + "</UpdateUrl>" +
    "<UpdateAvailable>" + (available ? "true" : "false") + "</UpdateAvailable>" +
    "</GetUpdateInfoResult>" +
    "</GetUpdateInfoResponse>" +
    "</soap:Body>" +
    "</soap:Envelope>";
   Send(context, 200, "text/xml; charset=utf-8", response);
   Console.WriteLine("POST {0} GetUpdateInfo version '{1}' -> latest {2}, update available {3}",
    request.Url.AbsolutePath, requestedText, latestVersionText, available);
  }

  private static XElement Child(XElement parent, string localName) {
   foreach (var e in parent.Elements()) { if (e.Name.LocalName == localName) { return e; } }
   return null;
  }

  private static string ChildValue(XElement parent, string localName) {
   var e = Child(parent, localName);
   return e == null ? null : e.Value;
  }

  private static readonly Regex VersionPattern = new Regex(@"\d+(\.\d+){1,3}", RegexOptions.CultureInvariant);

  /// <summary>The first dotted number (2 to 4 parts) in the text, or null.</summary>
  private static Version ParseVersion(string text) {
   if (string.IsNullOrEmpty(text)) { return null; }
   var m = VersionPattern.Match(text);
   if (!m.Success) { return null; }
   Version v;
   return Version.TryParse(m.Value, out v) ? v : null;
  }

  /// <summary>Missing parts count as 0, so 2.5 == 2.5.0 == 2.5.0.0.</summary>
  private static Version Normalize(Version v) {
   return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
  }

  private static bool TryReadBody(HttpListenerRequest request, out string body) {
   body = null;
   if (!request.HasEntityBody || request.ContentLength64 > MaxRequestBytes) { return false; }
   var buffer = new MemoryStream();
   var chunk = new byte[8192];
   int n;
   while ((n = request.InputStream.Read(chunk, 0, chunk.Length)) > 0) {
    buffer.Write(chunk, 0, n);
    if (buffer.Length > MaxRequestBytes) { return false; }
   }
   Encoding encoding = request.ContentEncoding ?? Encoding.UTF8;
   body = encoding.GetString(buffer.ToArray());
   if (body.Length > 0 && body[0] == '\uFEFF') { body = body.Substring(1); }
   return body.Length > 0;
  }

  private static void SendFault(HttpListenerContext context, string code, string message) {
   string fault =
    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
    "<soap:Envelope xmlns:soap=\"" + SoapNs + "\">" +
    "<soap:Body><soap:Fault>" +
    "<faultcode>" + SecurityElement.Escape(code) + "</faultcode>" +
    "<faultstring>" + SecurityElement.Escape(message) + "</faultstring>" +
    "</soap:Fault></soap:Body></soap:Envelope>";
   Send(context, 500, "text/xml; charset=utf-8", fault);
   Console.WriteLine("{0} {1} -> fault: {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, message);
  }

  private static void Send(HttpListenerContext context, int status, string contentType, string text) {
   var bytes = new UTF8Encoding(false).GetBytes(text);
   var response = context.Response;
   response.StatusCode = status;
   response.ContentType = contentType;
   response.ContentLength64 = bytes.Length;
   if (context.Request.HttpMethod != "HEAD") { response.OutputStream.Write(bytes, 0, bytes.Length); }
   response.OutputStream.Close();
   response.Close();
  }
 }
}
