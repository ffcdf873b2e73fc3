/*
 * Writes the appointments of the currently selected tasks to a file the user picks, using the
 * DevExpress iCalendar exporter. Export2 fills a SaveFileSettings with a suggested name,
 * ExportFilter and DefaultExtension, and stops if the dialog is cancelled. Otherwise it makes sure
 * the target folder exists, gathers the appointments from the host's task selection and exports
 * them against the scheduler control's storage. It then opens the file's location. ExportFilter
 * and DefaultExtension are passed to the dialog as they stand, so they are null unless set before
 * Export2.
 */
namespace App.Calendar
{
	using System.IO;
	using System.Linq;

	using App.Saving;
	using App.Scheduling2;
	using App.Utilities;

	using DevExpress.Utils;
	using DevExpress.XtraScheduler;
	using DevExpress.XtraScheduler.iCalendar;

	using Polenter.DesktopReminder.Design.Calendar;
	using Polenter.DesktopReminder.Model;

	internal class CalendarExporter
	{
		private readonly SchedulerHost _schedulerHost;

		private string _fileFormat;
		private string _defaultExtension;

		public CalendarExporter(SchedulerHost schedulerHost)
		{
			this._schedulerHost = schedulerHost;
		}

		public string ExportFilter
		{
			get
			{
				return this._fileFormat;
			}

			set
			{
				this._fileFormat = value;
			}
		}

		public string DefaultExtension
		{
			get
			{
				return this._defaultExtension;
			}

			set
			{
				this._defaultExtension = value;
			}
		}

		public void Export2()
		{
			SaveFileSettings editor = new SaveFileSettings();
			editor.FileName = this.GetDefaultOutputFile();
			editor.Filter = this.ExportFilter;
			editor.DefaultExtension = this.DefaultExtension;
			if (!editor.ShowSaveDialog())
			{
				return;
			}

			AppUtilities.EnsureParentDirectory(editor.FileName);
			// The cast requires the control's storage to be a CustomSchedulerStorage; any other
			// storage type throws InvalidCastException here.
			CustomSchedulerStorage storage = (CustomSchedulerStorage)this._schedulerHost.SchedulerControl.Storage;
			AppointmentBaseCollection appointments = this.GetAppointments();
			iCalendarExporter exporter = new iCalendarExporter(storage, appointments);
			exporter.Export(editor.FileName);
			AppUtilities.OpenFileLocation(editor.FileName);
		}

		private string GetDefaultOutputFile()
		{
			// The suggested name is the connection name with folder and extension removed, e.g.
			// "C:\data\Tasks.db" becomes "Tasks"; the dialog then adds DefaultExtension.
			string name = Path.GetFileNameWithoutExtension(this._schedulerHost.Document.GetConnectionName());
			return name;
		}

		private AppointmentBaseCollection GetAppointments()
		{
			Task[] selectedTasks = this._schedulerHost.Storage.TaskSelection.GetSelectedTasks();
			// Selected tasks with no appointment are skipped, so a selection without appointments
			// still exports, just with an empty collection.
			CustomAppointment[] selectedAppointments = selectedTasks.Where(task => task.Appointment != null).Select(task => task.Appointment).ToArray();
			// The array is added through the base collection's AddRange, which takes a non-generic
			// ICollection.
			AppointmentBaseCollection appointments = new AppointmentBaseCollection();
			((DXCollectionBase<Appointment>)appointments).AddRange((System.Collections.ICollection)selectedAppointments);
			return appointments;
		}
	}
}
