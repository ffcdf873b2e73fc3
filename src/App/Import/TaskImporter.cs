/*
 * Imports tasks from a file the user opens. Import takes a path from OpenFileSettings, asks
 * TaskSelector to read the tasks into a new unit of work on the sync manager's data layer, and
 * lets the user pick some in TaskSelectionForm. The picked tasks are copied through the command
 * handler. TaskSelector must be set before Import.
 */
namespace App.Import
{
	using System.Collections.Generic;
	using System.Windows.Forms;

	using App.Opening;

	using DevExpress.Xpo;

	using Dialogs;

	using ImportErrors;

	using Polenter.DesktopReminder.Design.Importing;
	using Polenter.DesktopReminder.Model;
	using Polenter.DesktopReminder.Properties;

	using Synchronization2;

	using global::Tasks.Commands;

	internal class TaskImporter
	{
		private string _fileFormat;

		[Polenter.Services.Service]
		private SyncManager _syncManager;

		[Polenter.Services.Service]
		private TaskCommandHandler _taskCommandHandler;

		private TaskQueries.ITaskQuery _taskSelector;

		public TaskImporter()
		{
			// Fills the fields marked with the Service attribute, so both services are available
			// before Import runs.
			Polenter.Services.AppServices.Instance.InjectServices(this);
		}

		public string Filter
		{
			get
			{
				// Null falls back to the iCalendar filter resource; setting null restores that
				// default on the next read.
				if (this._fileFormat == null)
				{
					this._fileFormat = Resources.iCalendarFilter;
				}

				return this._fileFormat;
			}

			set
			{
				this._fileFormat = value;
			}
		}

		public TaskQueries.ITaskQuery TaskSelector
		{
			get
			{
				return this._taskSelector;
			}

			set
			{
				this._taskSelector = value;
			}
		}

		public void Import()
		{
			OpenFileSettings importer = new OpenFileSettings();
			importer.Filter = this.Filter;
			if (!importer.ShowOpenDialog())
			{
				return;
			}

			UnitOfWork session = new UnitOfWork(this._syncManager.GetDataLayer());
			try
			{
				try
				{
					// Only ImportException is caught and shown; other exceptions propagate. The
					// session is disposed in the outer finally on every path, including a
					// cancelled selection.
					List<Task> tasks = this.TaskSelector.QueryTasks(importer.FileName, session);
					using (var taskSelectionForm = new TaskSelectionForm(tasks))
					{
						if (taskSelectionForm.ShowDialog() != DialogResult.OK)
						{
							return;
						}

						this._taskCommandHandler.CopyTasks(taskSelectionForm.GetSelectedTasks(), false);
					}
				}
				catch (ImportException exception)
				{
					MessageDialogs.ShowException(exception);
				}
			}
			finally
			{
				session.Dispose();
			}
		}
	}
}
