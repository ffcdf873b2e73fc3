/*
 * Shows a print preview for whatever control was stored with SetContext, trying it as a grid first
 * and only falling back to treating it as a scheduler. Any other context type prints nothing.
 * Before previewing a scheduler, a print style is picked from its active view, and the view type
 * read beforehand is assigned back once the preview closes. A grid preview gets a header built
 * from the sync manager's connection name plus the date and time, and a footer that ends with
 * page-of-total numbering.
 */
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Printing;
using Polenter.DesktopReminder.Design.Printing;
using Polenter.Services;
using Resources3;
using Synchronization2;

namespace SchedulerPrinting {
	internal class SchedulerPrinter {
		[ServiceAttribute]
		private SyncManager syncManager;
		private object context;
		public object GetContext() {
			return this.context;
		}
		public void SetContext(object value) {
			this.context = value;
		}
		/// <summary>
		/// PrintGrid returns false only when the context is not a grid, so the scheduler path runs
		/// only in that case.
		/// </summary>
		public void PrintDocument() {
			if (!this.PrintGrid()) {
				this.PrintScheduler();
			}
		}
		private void PrintScheduler() {
			SchedulerControl scheduler = this.GetContext() as SchedulerControl;
			if (scheduler == null) {
				return;
			}
			SchedulerViewType viewType = scheduler.ActiveViewType;
			this.SetPrintStyle(viewType, scheduler);
			Ui.DisposableScope scope = new Ui.DisposableScope();
			try {
				PrintableComponentLink link = new PrintableComponentLink();
				link.Component = scheduler;
				PrintPreviewForm form = new PrintPreviewForm(link);
				try {
					form.ShowDialog();
				} finally {
					if (form != null) {
						form.Dispose();
					}
				}
			} finally {
				if (scope != null) {
					scope.Dispose();
				}
			}
			// Reassigns the view type read before printing, so the control shows the same view
			// after the preview is closed.
			scheduler.ActiveViewType = viewType;
		}
		/// <summary>
		/// Day maps to Default, Week and Timeline map to Daily, and Month maps to Weekly. Any other
		/// view leaves the existing PrintStyle unchanged.
		/// </summary>
		private void SetPrintStyle(SchedulerViewType viewType, SchedulerControl scheduler) {
			switch (viewType) {
				case SchedulerViewType.Day:
				{
					scheduler.OptionsPrint.PrintStyle = SchedulerPrintStyleKind.Default;
				}
				break;
				case SchedulerViewType.Week:
				{
					scheduler.OptionsPrint.PrintStyle = SchedulerPrintStyleKind.Daily;
				}
				break;
				case SchedulerViewType.Timeline:
				{
					scheduler.OptionsPrint.PrintStyle = SchedulerPrintStyleKind.Daily;
				}
				break;
				case SchedulerViewType.Month:
				{
					scheduler.OptionsPrint.PrintStyle = SchedulerPrintStyleKind.Weekly;
				}
				break;
			}
		}
		private bool PrintGrid() {
			GridControl grid = this.GetContext() as GridControl;
			if (grid == null) {
				return false;
			}
			Ui.DisposableScope scope = new Ui.DisposableScope();
			try {
				PrintableComponentLink link = new PrintableComponentLink();
				link.Component = grid;
				this.ConfigureHeaderFooter(link);
				PrintPreviewForm form = new PrintPreviewForm(link);
				try {
					form.ShowDialog();
				} finally {
					if (form != null) {
						form.Dispose();
					}
				}
			} finally {
				if (scope != null) {
					scope.Dispose();
				}
			}
			// Returns true once the preview dialog closes, whatever the user did in it.
			return true;
		}
		private void ConfigureHeaderFooter(PrintableComponentLink link) {
			PageHeaderFooter headerFooter = new PageHeaderFooter();
			string date = PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.PageInfo_PageDate);
			string time = PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.PageInfo_PageTime);
			string pageNumber = PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.PageInfo_PageNumberOfTotal);
			// The three entries fill the left, centre and right slots in that order.
			headerFooter.Header.Content.AddRange(new string[]{this.GetDocumentName(), date, time});
			// The empty string keeps the centre slot blank, so the page number lands on the right.
			headerFooter.Footer.Content.AddRange(new string[]{StringTable.MdSjGGxXpi(8904), "", pageNumber});
			link.PageHeaderFooter = headerFooter;
		}
		/// <summary>
		/// Keeps only the file-name part of the connection name, for example "C:\data\plan.db"
		/// becomes "plan.db".
		/// </summary>
		private string GetDocumentName() {
			return Path.GetFileName(this.syncManager.GetConnectionName());
		}
	}
}
