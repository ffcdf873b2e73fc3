/*
 * Runs one asynchronous update query at a time and exposes its outcome through getters and an
 * event. Starting a check clears the previous response and error, sets the checking flag and sends
 * the request. When the request completes, the handler stores either the error or the response,
 * raises CheckCompleted unless the request was cancelled, and then clears the flag.
 */
using System;
using App.Utilities;
using Polenter.DesktopReminder.Polenter_Support;

namespace UpdateChecking {
	internal class UpdateChecker {
		private bool isChecking;
		private ProductRequest request;
		private UpdateProviderService service;
		private UpdateResponse updateResponse;
		private Exception updateError;
		public bool GetIsChecking() {
			return this.isChecking;
		}
		public UpdateResponse GetUpdateResponse() {
			return this.updateResponse;
		}
		private void SetUpdateResponse(UpdateResponse value) {
			this.updateResponse = value;
		}
		public Exception GetUpdateError() {
			return this.updateError;
		}
		private void SetUpdateError(Exception value) {
			this.updateError = value;
		}
		public event EventHandler CheckCompleted;
		private void OnCheckCompleted(EventArgs args) {
			EventHandler handler = this.CheckCompleted;
			if (handler != null) {
				handler.Invoke(this, args);
			}
		}
		public void CheckForUpdates() {
			// A call made while a request is still pending is ignored.
			if (this.isChecking) {
				return;
			}
			this.service = new UpdateProviderService();
			this.service.GetUpdateInfoCompleted += new GetUpdateInfoCompletedEventHandler(this.OnGetUpdateInfoCompleted);
			this.request = AppUtilities.BuildProductRequest();
			this.SetUpdateError(null);
			this.SetUpdateResponse(null);
			this.isChecking = true;
			this.service.GetUpdateInfoAsync(this.request);
		}
		private void OnGetUpdateInfoCompleted(object sender, GetUpdateInfoCompletedEventArgs e) {
			try {
				// On cancellation no event is raised, and the response and error stay null from
				// the reset, while finally still clears the flag.
				if (e.Cancelled) {
					return;
				}
				this.SetUpdateError(e.Error);
				// A response is stored only when there was no error, so subscribers should check
				// GetUpdateError first.
				if (this.GetUpdateError() == null) {
					this.SetUpdateResponse(e.Result);
				}
				this.OnCheckCompleted(EventArgs.Empty);
			} finally {
				// The flag is cleared only after the event, so handlers still see GetIsChecking as
				// true, and a CheckForUpdates call made inside a handler is ignored.
				this.isChecking = false;
			}
		}
	}
}
