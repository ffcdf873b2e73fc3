/*
 * SOAP client for a single update-check operation. GetUpdateInfo sends a ProductRequest and blocks
 * until the UpdateResponse returns, while GetUpdateInfoAsync starts the same call and later raises
 * GetUpdateInfoCompleted. The async path goes through one cached callback that repackages the
 * framework's completion data into typed args. Reading Result on those args rethrows any failure
 * or cancellation before the response is cast.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Polenter.DesktopReminder.Polenter_Support
{
    /// <summary>
    /// Client of the update service; its address is the setting Polenter_Support_UpdateProviderService.
    /// </summary>
    [WebServiceBinding(Name = "UpdateProviderServiceSoap", Namespace = "http://tempuri.org/")]
    public class UpdateProviderService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Created on the first async call and reused by every later one.
        /// </summary>
        private SendOrPostCallback getUpdateInfoOperationCompleted;

        public UpdateProviderService()
        {
            // The address is read once here, so changing the setting afterwards does not affect a
            // client that already exists.
            Url = Properties.Settings.Default.Polenter_Support_UpdateProviderService;
        }

        public event GetUpdateInfoCompletedEventHandler GetUpdateInfoCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetUpdateInfo", RequestNamespace = "http://tempuri.org/",
            ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public UpdateResponse GetUpdateInfo(ProductRequest request)
        {
            object[] results = Invoke("GetUpdateInfo", new object[] { request });
            // Invoke returns the response parts as an array; with the wrapped parameter style the
            // return value is its first element.
            return (UpdateResponse) results[0];
        }

        public void GetUpdateInfoAsync(ProductRequest request)
        {
            if (getUpdateInfoOperationCompleted == null)
            {
                getUpdateInfoOperationCompleted = OnGetUpdateInfoOperationCompleted;
            }
            InvokeAsync("GetUpdateInfo", new object[] { request }, getUpdateInfoOperationCompleted, null);
        }

        private void OnGetUpdateInfoOperationCompleted(object arg)
        {
            // With no subscriber, the completed result is simply dropped.
            if (GetUpdateInfoCompleted != null)
            {
                var args = (InvokeCompletedEventArgs) arg;
                // Copies results, error, cancel flag and user state into the typed args that
                // subscribers receive.
                GetUpdateInfoCompleted(this, new GetUpdateInfoCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
    }

    /// <summary>
    /// The XML namespace keeps the serialized element names in the same namespace the service
    /// binding uses.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ProductRequest
    {
        public string Token { get; set; }

        public string Culture { get; set; }

        public string OperatingSystem { get; set; }

        public string Title { get; set; }

        public string Version { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class UpdateResponse
    {
        public string Version { get; set; }

        public string UpdateUrl { get; set; }
    }

    public delegate void GetUpdateInfoCompletedEventHandler(object sender, GetUpdateInfoCompletedEventArgs e);

    public class GetUpdateInfoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetUpdateInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public UpdateResponse Result
        {
            get
            {
                // Throws when the call failed or was cancelled, so a failed call never reaches the
                // cast below.
                RaiseExceptionIfNecessary();
                return (UpdateResponse) results[0];
            }
        }
    }
}
