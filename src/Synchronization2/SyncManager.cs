/*
 * Holds one database connection and the task, category and note collections loaded from a file,
 * and keeps them in step with the store. Initialize opens or creates the database at a path and
 * seeds default categories when none exist. It then swaps the new objects in while the busy flag
 * is raised, backs up non-empty data and primes the modification tracker. Synchronize later
 * reloads every collection and the tracker, and uses the queued flag to refuse overlapping runs.
 * The busy and queued setters raise change events, and the tracker is created lazily and shares
 * the clock held in Service.
 */
namespace Synchronization2 {
	
	using App.Tasks.Collections;
	using App.Utilities;
	using Backups;
	using DevExpress.Xpo;
	using DevExpress.Xpo.DB;
	using DevExpress.Xpo.DB.Exceptions;
	using DevExpress.XtraScheduler;
	using Persistence;
	using Polenter.DesktopReminder.Model;
	using System;
	using System.Collections.Generic;
	
	
	class SyncManager : IDisposable
	{
		
		private CategoryXPCollection _Categories;
		
		private IDataLayer _DataLayer;
		
		private string _ConnectionName;
		
		/// <summary>
		/// Volatile so other threads read the latest value; it is assigned only in SetBusy, which
		/// raises BusyChanged.
		/// </summary>
		private volatile bool _IsBusy;
		
		/// <summary>
		/// Assigned both through SetQueued and directly in Synchronize, and the direct writes raise
		/// no QueuedChanged.
		/// </summary>
		private volatile bool _IsQueued;
		
		private TaskCollection2 _Tasks;
		
		private DateProviders.IDateSource _Service;
		
		private ModificationTracker _Tracker;
		
		private NoteXpCollection _Notes;
		
		public SyncManager()
		{
		}
		
		internal TaskCollection2 Tasks
		{
			get
			{
				return this._Tasks;
			}
			// Disposes the previous collection before replacing it, so assigning null releases the
			// current one.
			private set
			{
				if ((null != this._Tasks))
				{
					this._Tasks.Dispose();
				}
				this._Tasks = value;
			}
		}
		
		internal CategoryXPCollection GetCategories() {
			return this._Categories;
		}
		
		private void SetCategories(CategoryXPCollection value) {
			if ((null != this._Categories)) {
				this._Categories.Dispose();
			}
			this._Categories = value;
		}
		
		internal NoteXpCollection GetNotes() {
			return this._Notes;
		}
		
		internal void SetNotes(NoteXpCollection value) {
			if ((null != this._Notes)) {
				this._Notes.Dispose();
			}
			this._Notes = value;
		}
		
		internal IDataLayer GetDataLayer() {
			return this._DataLayer;
		}
		
		private void SetDataLayer(IDataLayer value) {
			if ((null != this._DataLayer)) {
				((System.IDisposable)(this._DataLayer)).Dispose();
			}
			this._DataLayer = value;
		}
		
		internal string GetConnectionName() {
			return this._ConnectionName;
		}
		
		/// <summary>
		/// Changing the name drops and disposes the current data layer, so callers that need a
		/// layer must set one afterwards, as Initialize does.
		/// </summary>
		private void SetConnectionName(string value) {
			this._ConnectionName = value;
			this.SetDataLayer(null);
		}
		
		/// <summary>
		/// True while an Initialize swap is running or a Synchronize run is in progress.
		/// </summary>
		internal bool IsActive() {
			return (this.IsBusy() || this.IsQueued());
		}
		
		internal bool IsBusy() {
			return this._IsBusy;
		}
		
		/// <summary>
		/// Returns without raising BusyChanged when the value is unchanged.
		/// </summary>
		private void SetBusy(bool value) {
			if ((this._IsBusy == value)) {
				return;
			}
			this._IsBusy = value;
			this.OnBusyChanged(System.EventArgs.Empty);
		}
		
		internal bool IsQueued() {
			return this._IsQueued;
		}
		
		internal void SetQueued(bool value) {
			if ((this._IsQueued == value)) {
				return;
			}
			this._IsQueued = value;
			this.OnQueuedChanged();
		}
		
		[Polenter.Services.ServiceAttribute()]
		internal DateProviders.IDateSource Service
		{
			get
			{
				return this._Service;
			}
			set
			{
				this._Service = value;
				// Pushes the clock into the tracker, creating the tracker if needed.
				this.GetRefresher().Clock = value;
			}
		}

		internal ModificationTracker GetRefresher() {
			// The tracker is created on first use and takes whatever Service holds at that moment,
			// possibly null.
			if ((null == this._Tracker)) {
				this._Tracker = new ModificationTracker();
				this._Tracker.Clock = this.Service;
			}
			return this._Tracker;
		}
		
		/// <summary>
		/// Releases the three collections but leaves the data layer and connection name in place.
		/// </summary>
		public void Dispose() {
			this.Tasks = null;
			this.SetCategories(null);
			this.SetNotes(null);
		}
		
		private Polenter.DesktopReminder.Model.CategoryXPCollection LoadDefaults(DevExpress.Xpo.Session session) {
			Polenter.DesktopReminder.Model.CategoryXPCollection categories = new Polenter.DesktopReminder.Model.CategoryXPCollection(session);
			AppointmentLabelCollection labels = new AppointmentLabelCollection();
			labels.LoadDefaults();
			// Categories are numbered from 0 in the labels' enumeration order, so the third
			// default label gets Id 2; its color is stored as a packed ARGB integer.
			int id = 0;
			using (System.Collections.Generic.IEnumerator<DevExpress.XtraScheduler.AppointmentLabelBase> enumerator = labels.GetEnumerator()) {
				for (; enumerator.MoveNext(); ) {
					DevExpress.XtraScheduler.AppointmentLabelBase defaultLabel = enumerator.Current;
					Polenter.DesktopReminder.Model.Category category = new Polenter.DesktopReminder.Model.Category(session);
					category.Id = id++;
					category.Color = defaultLabel.Color.ToArgb();
					category.DisplayName = defaultLabel.DisplayName;
					categories.Add(category);
				}
			}
			categories.Session.Save(categories);
			return categories;
		}
		
		internal event EventHandler BusyChanged;
		
		private void OnBusyChanged(System.EventArgs e) {
			EventHandler handler = this.BusyChanged;
			if ((null != handler)) {
				handler(this, e);
			}
		}

		internal event EventHandler QueuedChanged;
		
		private void OnQueuedChanged() {
			EventHandler handler = this.QueuedChanged;
			if ((null != handler)) {
				handler(this, System.EventArgs.Empty);
			}
		}
		
		internal void Refresh() {
			this.Synchronize(false);
		}
		
		/// <summary>
		/// Locks on this instance, so two Synchronize calls never run at once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		internal void Synchronize(bool reload) {
			if (!Resources3.StringTable.JXvjS1nOAu(584)) {
				return;
			}
			if ((null == this.Tasks)) {
				return;
			}
			// Skips when a run is already queued or a swap is in progress.
			if (this.IsActive()) {
				return;
			}
			// Only a reload raises QueuedChanged, while a plain Refresh sets the flag silently.
			if (reload) {
				this.SetQueued(true);
			}
			else {
				this._IsQueued = true;
			}
			try {
				// Odczyt
				this.Tasks.Reload();
				this.GetCategories().Reload();
				this.GetNotes().Reload();
				using (DevExpress.Xpo.Session session = new DevExpress.Xpo.Session(this.GetDataLayer())) {
					this.GetRefresher().Load(session);
				}
			}
			finally {
				// Runs even when a reload throws, so the flag is cleared and later calls are not
				// blocked.
				if (reload) {
					this.SetQueued(false);
				}
				else {
					this._IsQueued = false;
				}
			}
		}
		
		internal void Initialize(string filePath) {
			if (!Resources3.StringTable.JXvjS1nOAu(588)) {
				return;
			}
			if (this.IsBusy()) {
				return;
			}
			AppUtilities.EnsureParentDirectory(filePath);
			BackupManager backupManager = new BackupManager(filePath, this.Service, Polenter.DesktopReminder.Properties.Settings.Default.MaxBackupFileCount);
			try {
				// Everything is built in local variables first, so a failure while opening leaves
				// the current state untouched.
				IDataLayer dataLayer = CreateDataLayer(filePath);
				DevExpress.Xpo.Session session = new DevExpress.Xpo.Session(dataLayer);
				TaskCollection2 tasks = new TaskCollection2(session);
				Polenter.DesktopReminder.Model.CategoryXPCollection categories = new Polenter.DesktopReminder.Model.CategoryXPCollection(session);
				// An empty category table is filled from the scheduler's default labels and saved.
				if ((categories.Count == 0)) {
					categories = this.LoadDefaults(session);
				}
				Polenter.DesktopReminder.Model.NoteXpCollection notes = new Polenter.DesktopReminder.Model.NoteXpCollection(session);
				// Busy from here on makes Synchronize return early during the swap.
				this.SetBusy(true);
				this.Dispose();
				// Must come before SetDataLayer: it disposes the old layer by setting null, and if
				// called afterwards it would dispose the new one.
				this.SetConnectionName(filePath);
				this.SetDataLayer(dataLayer);
				this.SetNotes(notes);
				this.SetCategories(categories);
				this.Tasks = tasks;
				// A backup is made only when the opened file holds tasks or notes.
				if (((this.Tasks.Count > 0) || (this.GetNotes().Count > 0))) {
					backupManager.CreateBackup();
				}
				this.Tasks.UpdateContexts(this.Service.GetCurrentTime(true));
				this.GetRefresher().Load(this.Tasks.Session);
			}
			finally {
				backupManager.Dispose();
				this.SetBusy(false);
			}
		}
		
		/// <summary>
		/// Opens the file with schema auto-creation. When opening fails with an inner cause, that
		/// cause's message is surfaced as an InvalidOperationException; otherwise the original
		/// exception is rethrown unchanged.
		/// </summary>
		internal static IDataLayer CreateDataLayer(string filePath) {
			try {
				string connectionString = AccessConnectionProvider.GetConnectionString(filePath);
				return XpoDefault.GetDataLayer(connectionString, AutoCreateOption.DatabaseAndSchema);
			}
			catch (UnableToOpenDatabaseException ex) {
				if ((null != ex.InnerException)) {
					throw new System.InvalidOperationException(ex.InnerException.Message, ex);
				}
				throw;
			}
		}
		
		internal void PurgeDeleted() {
			// Does nothing before a data layer exists or after a connection name change has
			// cleared it.
			if ((null == this.GetDataLayer())) {
				return;
			}
			using (DevExpress.Xpo.Session session = new DevExpress.Xpo.Session(this.GetDataLayer())) {
				session.PurgeDeletedObjects();
			}
		}
		
		internal void SaveUnitOfWork(UnitOfWork unitOfWork) {
			// The tracker sees the unit of work before CommitChanges writes it.
			this.GetRefresher().Update(unitOfWork);
			unitOfWork.CommitChanges();
		}
	}
}
