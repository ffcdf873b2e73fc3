/*
 * Groups the scheduler control, the selection forwarder and the sync manager used as the document
 * so that one object hands all three to callers. Each is a plain settable reference that stays
 * null until assigned.
 */
namespace App.Scheduling2
{
	using Polenter.DesktopReminder.Design.Calendar;

	using Synchronization2;

	using TaskViews;

	internal class SchedulerHost
	{
		private CustomSchedulerControl _schedulerControl;
		private SelectionForwarder _storage;
		private SyncManager _document;

		public CustomSchedulerControl SchedulerControl
		{
			get
			{
				return this._schedulerControl;
			}

			set
			{
				this._schedulerControl = value;
			}
		}

		public SelectionForwarder Storage
		{
			get
			{
				return this._storage;
			}

			set
			{
				this._storage = value;
			}
		}

		public SyncManager Document
		{
			get
			{
				return this._document;
			}

			set
			{
				this._document = value;
			}
		}
	}
}
