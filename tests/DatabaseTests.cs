/*
 * Checks the storage layer behind the program. It covers SyncManager's saving, reloading and
 * change detection on the database file, and the XPO unit-of-work behaviour the program relies on:
 * discarding without a commit, nested commits, soft deletion until purge, and the exceptions
 * raised for an unreadable file. Each test opens a new file through TestApp. Opening a second
 * SyncManager with injected services on the same path acts as a fresh start of the program on that
 * file. Two further tests check that the default categories follow the scheduler's labels and that
 * the repeat editor keeps a monthly repeat.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.XtraScheduler;
using ImportErrors;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Domain;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Synchronization2;
using TaskStorage;
using Xunit;
using Task = Polenter.DesktopReminder.Model.Task;

namespace Reminder.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// A fixed start time lets the values read back be compared exactly.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2026, 5, 4, 9, 30, 0);

        /// <summary>Saves one task through the program's SyncManager and returns its id.</summary>
        private static string SaveTask(SyncManager sync, string text)
        {
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                var task = new Task(unitOfWork) { Text = text, StartTime = Start };
                sync.SaveUnitOfWork(unitOfWork);
                return task.Id;
            }
        }

        private static SyncManager OpenWithNewSyncManager(string path)
        {
            var sync = new SyncManager();
            AppServices.Instance.InjectServices(sync);
            sync.Initialize(path);
            return sync;
        }

        [Fact]
        public void TaskNoteAndCategorySavedThroughSyncManagerAreReadBackFromTheFile()
        {
            var sync = TestApp.OpenNewDatabase();
            int defaultCategories = sync.GetCategories().Count;
            int categoryId;
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                var note = new Note(unitOfWork) { Title = "Garden", Content = "Seeds" };
                // The new category id is the highest id plus one, the same rule that category
                // creation follows.
                var category = new Category(unitOfWork) { Id = CategoryStore.GetMaxCategoryId(unitOfWork) + 1, DisplayName = "Home", Color = 42 };
                categoryId = category.Id;
                new Task(unitOfWork)
                {
                    Text = "Water the plants", StartTime = Start, IsTimeOfDayDefined = true, AlarmTime = Start.AddMinutes(-15),
                    IsRepeated = true, RepeatInterval = TimeUnit.Week, RepeatFrequency = 2,
                    RepeatDaysOfWeek = DaysOfWeek.Monday | DaysOfWeek.Friday, LabelId = categoryId, Note = note
                };
                sync.SaveUnitOfWork(unitOfWork);
            }
            // Synchronize(false) reloads the manager's Tasks from the file, so the saved task
            // becomes visible.
            sync.Synchronize(false);
            Assert.Equal("Water the plants", sync.Tasks.Single().Text);

            // A second manager reads the same path, which proves the values reached the file and
            // not just memory.
            var reopened = OpenWithNewSyncManager(sync.GetConnectionName());

            var task = reopened.Tasks.Single();
            Assert.Equal(Start, task.StartTime);
            Assert.Equal(Start.AddMinutes(-15), task.AlarmTime);
            Assert.True(task.IsRepeated);
            Assert.Equal(TimeUnit.Week, task.RepeatInterval);
            Assert.Equal(2, task.RepeatFrequency);
            Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Friday, task.RepeatDaysOfWeek);
            // Assert.Same shows that the note reached through the task is the very object GetNotes
            // returns.
            Assert.Same(reopened.GetNotes().Single(), task.Note);
            Assert.Equal("Seeds", task.Note.Content);
            // The note-to-task association also resolves back to the same task.
            Assert.Same(task, task.Note.Tasks.Single());
            Assert.Equal(defaultCategories + 1, reopened.GetCategories().Count);
            Assert.Equal("Home", reopened.GetCategories().Single(c => c.Id == categoryId).DisplayName);
        }

        [Fact]
        public void ASaveThroughAnotherSyncManagerIsAChangeUntilSynchronizeReadsIt()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTask(OpenWithNewSyncManager(sync.GetConnectionName()), "Elsewhere");

            using (var session = new Session(sync.GetDataLayer()))
            {
                // HasChanged reports a difference between the file and what this manager last
                // read. It stays true until Synchronize reads the change.
                Assert.True(sync.GetRefresher().HasChanged(session));
            }
            sync.Synchronize(false);

            Assert.Equal("Elsewhere", sync.Tasks.Single().Text);
            using (var session = new Session(sync.GetDataLayer()))
            {
                Assert.False(sync.GetRefresher().HasChanged(session));
            }
        }

        [Fact]
        public void ANewDatabaseGetsTheSchedulerLabelsAsCategoriesNumberedFromZero()
        {
            var labels = new AppointmentLabelCollection();
            labels.LoadDefaults();

            var sync = TestApp.OpenNewDatabase();

            Assert.Equal(labels.Count, sync.GetCategories().Count);
            foreach (var category in sync.GetCategories())
            {
                // Category ids index the default label collection, so category 0 carries the first
                // label's name.
                Assert.Equal(labels[category.Id].DisplayName, category.DisplayName);
            }
        }

        [Fact]
        public void TheRepeatEditorKeepsAMonthlyRepeatOnTheStartDayOfANewTask()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            using (var form = new Form())
            {
                var task = new Task(unitOfWork) { StartTime = Start, IsRepeated = true, RepeatInterval = TimeUnit.Month };
                var editor = new RepeatOptionsControl();
                // The editor is placed on a shown form before the task is set, so its child
                // controls exist when SetTask fills them.
                form.Controls.Add(editor);
                form.Show();
                editor.SetTask(task);

                editor.Commit();

                Assert.Equal(TimeUnit.Month, task.RepeatInterval);
                // The absolute mode is the one that keeps the repeat on the start day of the
                // month.
                Assert.Equal(RepeatMode.Absolute, task.RepeatMode);
            }
        }

        [Fact]
        public void AUnitOfWorkDisposedWithoutCommitChangesNothing()
        {
            var sync = TestApp.OpenNewDatabase();
            var id = SaveTask(sync, "Kept");
            // The file's whole text is compared, so any write at all would fail the test.
            var before = File.ReadAllText(sync.GetConnectionName());

            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                unitOfWork.GetObjectByKey<Task>(id).Text = "Changed";
                new Task(unitOfWork) { Text = "Added", StartTime = Start };
                // Category 0 exists in every new database.
                unitOfWork.GetObjectByKey<Category>(0).Delete();
            }
            sync.Synchronize(false);

            Assert.Equal(before, File.ReadAllText(sync.GetConnectionName()));
            Assert.Equal("Kept", sync.Tasks.Single().Text);
            Assert.Contains(sync.GetCategories(), c => c.Id == 0);
        }

        [Fact]
        public void ANestedCommitReachesTheFileOnlyWithItsParent()
        {
            var sync = TestApp.OpenNewDatabase();
            var id = SaveTask(sync, "Before");

            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                using (var nested = unitOfWork.BeginNestedUnitOfWork())
                {
                    nested.GetObjectByKey<Task>(id).Text = "After";
                    new Note(nested) { Title = "Added" };
                    // The nested commit passes changes only to the parent unit of work. The
                    // separate session below still reads the file's old state.
                    nested.CommitChanges();
                }
                Assert.Equal("After", unitOfWork.GetObjectByKey<Task>(id).Text);
                Assert.Equal("Added", unitOfWork.QueryInTransaction<Note>().Single().Title);
                using (var reader = new Session(sync.GetDataLayer()))
                {
                    Assert.Equal("Before", reader.GetObjectByKey<Task>(id).Text);
                    Assert.Empty(reader.Query<Note>());
                }

                // Only the parent's commit writes both the edit and the new note to the file.
                unitOfWork.CommitChanges();
            }

            using (var reader = new Session(sync.GetDataLayer()))
            {
                Assert.Equal("After", reader.GetObjectByKey<Task>(id).Text);
                Assert.Equal("Added", reader.Query<Note>().Single().Title);
            }
        }

        [Fact]
        public void DeletedObjectsStayInTheFileForSelectDeletedUntilPurged()
        {
            var sync = TestApp.OpenNewDatabase();
            var id = SaveTask(sync, "Done");
            int maxCategoryId = sync.GetCategories().Max(c => c.Id);
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                unitOfWork.GetObjectByKey<Task>(id).Delete();
                unitOfWork.GetObjectByKey<Category>(maxCategoryId).Delete();
                sync.SaveUnitOfWork(unitOfWork);
            }
            sync.Synchronize(false);

            Assert.Empty(sync.Tasks);
            Assert.DoesNotContain(sync.GetCategories(), c => c.Id == maxCategoryId);
            using (var session = new Session(sync.GetDataLayer()))
            {
                // SelectDeleted includes soft-deleted rows, and the task is still present with
                // IsDeleted set.
                Assert.True(new XPCollection<Task>(session) { SelectDeleted = true }.Single().IsDeleted);
                // A deleted category still counts toward the highest id, so its id is not reused
                // before a purge.
                Assert.Equal(maxCategoryId, CategoryStore.GetMaxCategoryId(session));
            }

            sync.PurgeDeleted();

            using (var session = new Session(sync.GetDataLayer()))
            {
                Assert.Empty(new XPCollection<Task>(session) { SelectDeleted = true });
                // After the purge the highest id drops by one. If the ids ran from 0 to n and n
                // was deleted, the maximum becomes n-1.
                Assert.Equal(maxCategoryId - 1, CategoryStore.GetMaxCategoryId(session));
            }
        }

        [Fact]
        public void AnUnreadableFileRaisesTheExceptionsTheCallersCatch()
        {
            var sync = TestApp.OpenNewDatabase();
            var goodPath = sync.GetConnectionName();
            var badPath = TestApp.NewDatabasePath();
            File.WriteAllText(badPath, "not a database");

            // Initialize wraps the database error in an InvalidOperationException. The manager
            // stays on the previous file and still has its categories.
            var opening = Assert.Throws<InvalidOperationException>(() => sync.Initialize(badPath));
            Assert.IsType<UnableToOpenDatabaseException>(opening.InnerException);
            Assert.Equal(goodPath, sync.GetConnectionName());
            Assert.NotEmpty(sync.GetCategories());

            using (var session = new Session(sync.GetDataLayer()))
            {
                // Importing from the same bad file wraps the same error in an ImportException
                // instead.
                var importing = Assert.Throws<ImportException>(() => new TaskLoader(sync).QueryTasks(badPath, session));
                Assert.IsType<UnableToOpenDatabaseException>(importing.InnerException);
            }
        }
    }
}
