/*
 * Drives the category commands of the task command handler from end to end and then checks the
 * stored categories, the calendar's appointment labels and the tasks that carried a category. Each
 * modal dialog is answered by a callback that sets editor fields and clicks buttons through
 * Members.Field. Every test starts from a new database from TestApp.OpenNewDatabase, so ids and
 * counts are measured against that file's default categories. An answer object must exist before
 * the command runs, because the command blocks in the dialog until the callback closes it.
 * MessageBoxAnswer watches the open forms with a WinForms timer so it can answer plain message
 * boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalendarSync;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Categories;
using Polenter.DesktopReminder.Design.Controls;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Synchronization2;
using Tasks.Commands;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class CategoryTests
    {

        /// <summary>
        /// Looks the handler up in the shared service registry on every call instead of keeping it
        /// in a field.
        /// </summary>
        private static TaskCommandHandler Handler()
        {
            return AppServices.Instance.GetService<TaskCommandHandler>();
        }

        /// <summary>
        /// Answers the category edit dialog by filling in the name, setting the colour and pressing
        /// OK. The returned object must stay alive, inside a using, around the command that opens
        /// the dialog.
        /// </summary>
        private static DialogAnswer<CategoryEditXtraForm> EditAnswer(string name, Color color)
        {
            return new DialogAnswer<CategoryEditXtraForm>(f =>
            {
                Field<TextEdit>(f, "nameEdit").Text = name;
                // The colour is set as the colour button's back colour, so the test chooses a
                // colour without opening a colour picker.
                Field<SimpleButton>(f, "colorButton").BackColor = color;
                Field<SimpleButton>(f, "okButton").PerformClick();
            });
        }

        /// <summary>
        /// Creates a category through the real dialog. The answer is disposed once CreateCategory
        /// returns. As the cancel test shows, the result is null when the dialog is cancelled.
        /// </summary>
        private static Category Create(string name, Color color)
        {
            using (EditAnswer(name, color))
            {
                return Handler().CreateCategory();
            }
        }

        /// <summary>
        /// Reads the category ids behind the calendar storage's appointment labels. The Cast throws
        /// if any label is not a CustomAppointmentLabel.
        /// </summary>
        private static int[] CalendarLabelCategoryIds()
        {
            var storage = AppServices.Instance.GetService<CalendarSyncController>().Storage();
            return storage.Appointments.Labels.Cast<CustomAppointmentLabel>().Select(l => l.CategoryId).ToArray();
        }

        /// <summary>
        /// Seeds one task for each label id through TaskCommandTests.Seed and returns the task ids
        /// in the same order. For labels 3, 3, 4, ids[0] and ids[1] carry label 3 and ids[2]
        /// carries label 4.
        /// </summary>
        private static string[] SeedTasksWithLabels(SyncManager sync, params int[] labelIds)
        {
            return labelIds.Select(id => TaskCommandTests.Seed(sync, t => t.LabelId = id).Id).ToArray();
        }

        [Fact]
        public void CreatingACategoryStoresItsNameAndColourUnderTheNextIdAndGivesTheCalendarALabel()
        {
            var sync = TestApp.OpenNewDatabase();
            // A new category takes the id after the highest one, so if the default ids run from 0
            // to n the created category must get n+1.
            int highest = sync.GetCategories().Max(c => c.Id);

            var created = Create("Garden", Color.Green);

            var stored = sync.GetCategories().Single(c => c.Id == created.Id);
            Assert.Equal(highest + 1, stored.Id);
            Assert.Equal("Garden", stored.DisplayName);
            // Colours are stored as ARGB integers, so the expected value goes through ToArgb.
            Assert.Equal(Color.Green.ToArgb(), stored.Color);
            Assert.Contains(stored.Id, CalendarLabelCategoryIds());
        }

        [Fact]
        public void TheBrowsersNewButtonListsAndSelectsTheCreatedCategory()
        {
            var sync = TestApp.OpenNewDatabase();
            string listed = null;

            // This answer runs while the browser is modal. The edit answer nested inside it
            // handles the dialog that the New button opens, so the two answers must be active in
            // this nesting order.
            using (new DialogAnswer<CategoryBrowserXtraForm>(browser =>
            {
                using (EditAnswer("Garden", Color.Green))
                {
                    Field<SimpleButton>(browser, "newButton").PerformClick();
                }
                var list = Field<CategoryListBox>(browser, "categoryListBox");
                // Name and item count are captured into one string because the browser closes
                // before the assertions run. For example "Garden/N", where N must equal the number
                // of stored categories, shows that the list holds every category and selects the
                // new one.
                listed = list.SelectedCategory.DisplayName + "/" + list.Items.Count;
                Field<SimpleButton>(browser, "closeButton").PerformClick();
            }))
            using (var browser = new CategoryBrowserXtraForm())
            {
                browser.ShowDialog();
            }

            Assert.Equal("Garden/" + sync.GetCategories().Count, listed);
        }

        [Fact]
        public void CancellingTheNewCategoryDialogStoresNothing()
        {
            var sync = TestApp.OpenNewDatabase();
            int count = sync.GetCategories().Count;

            Category created;
            using (new DialogAnswer<CategoryEditXtraForm>(f =>
            {
                Field<TextEdit>(f, "nameEdit").Text = "Never";
                // Pressing Cancel must make CreateCategory return null and leave the number of
                // categories unchanged.
                Field<SimpleButton>(f, "cancelButton").PerformClick();
            }))
            {
                created = Handler().CreateCategory();
            }

            Assert.Null(created);
            Assert.Equal(count, sync.GetCategories().Count);
        }

        [Fact]
        public void EditingACategoryRenamesAndRecoloursIt()
        {
            var sync = TestApp.OpenNewDatabase();

            using (EditAnswer("Renamed", Color.Red))
            {
                // Category 2 is one of the defaults of every new database. EditCategory returns
                // true when the dialog is confirmed.
                Assert.True(Handler().EditCategory(2));
            }

            var stored = sync.GetCategories().Single(c => c.Id == 2);
            Assert.Equal("Renamed", stored.DisplayName);
            Assert.Equal(Color.Red.ToArgb(), stored.Color);
        }

        [Fact]
        public void DeletingWithMoveMovesTheTasksToTheChosenCategory()
        {
            var sync = TestApp.OpenNewDatabase();
            // Two tasks are in category 3 and one is in category 4. Moving 3 to 5 gives the labels
            // 5, 5, 4, so only the deleted category's tasks move.
            var ids = SeedTasksWithLabels(sync, 3, 3, 4);

            using (new DialogAnswer<DeleteCategoryConfirmationXtraForm>(f =>
            {
                // Choosing a target in the combo and pressing Change takes the move branch of the
                // confirmation dialog.
                Field<CategoryComboBoxEdit>(f, "categoryComboBoxEdit").SelectedCategoryId = 5;
                Field<SimpleButton>(f, "changeButton").PerformClick();
            }))
            {
                Assert.True(Handler().DeleteCategory(3));
            }

            Assert.Equal(new[] { 5, 5, 4 }, ids.Select(id => sync.Tasks.Single(t => t.Id == id).LabelId).ToArray());
            Assert.DoesNotContain(sync.GetCategories(), c => c.Id == 3);
            // Deleting a category also removes the calendar label linked to it.
            Assert.DoesNotContain(3, CalendarLabelCategoryIds());
        }

        [Fact]
        public void DeletingWithDeleteDeletesTheCategorysTasks()
        {
            var sync = TestApp.OpenNewDatabase();
            // The tasks in category 4 go with it and the task in category 6 survives, so only
            // ids[2] remains.
            var ids = SeedTasksWithLabels(sync, 4, 4, 6);

            using (new DialogAnswer<DeleteCategoryConfirmationXtraForm>(f => Field<SimpleButton>(f, "deleteButton").PerformClick()))
            {
                Assert.True(Handler().DeleteCategory(4));
            }

            Assert.Equal(new[] { ids[2] }, sync.Tasks.Select(t => t.Id).ToArray());
            Assert.DoesNotContain(sync.GetCategories(), c => c.Id == 4);
        }

        [Fact]
        public void CancellingTheDeleteConfirmationKeepsCategoryAndTasks()
        {
            var sync = TestApp.OpenNewDatabase();
            var ids = SeedTasksWithLabels(sync, 4);

            using (new DialogAnswer<DeleteCategoryConfirmationXtraForm>(f => Field<SimpleButton>(f, "cancelButton").PerformClick()))
            {
                // Cancelling makes DeleteCategory return false and keeps both the category and its
                // task's label.
                Assert.False(Handler().DeleteCategory(4));
            }

            Assert.Contains(sync.GetCategories(), c => c.Id == 4);
            Assert.Equal(4, sync.Tasks.Single(t => t.Id == ids[0]).LabelId);
        }

        [Fact]
        public void ACategoryCreatedAfterDeletingTheHighestGetsAFreshId()
        {
            var sync = TestApp.OpenNewDatabase();
            // A category with no tasks is deleted after a yes/no message box instead of the
            // confirmation form. Answered proves that the box appeared.
            var doomed = Create("Short-lived", Color.Blue);
            using (var answer = new MessageBoxAnswer(DialogResult.Yes))
            {
                Assert.True(Handler().DeleteCategory(doomed.Id));
                Assert.True(answer.Answered);
            }

            var created = Create("Next", Color.Gray);

            Assert.DoesNotContain(sync.GetCategories(), c => c.Id == doomed.Id);
            // The deleted row still counts toward the next id until it is purged, so the next
            // category takes the deleted id plus one and does not reuse it.
            Assert.Equal(doomed.Id + 1, created.Id);
        }

        [Fact]
        public void DeletingAnEmptyCategoryAsksByItsNameAndAnsweredNoKeepsIt()
        {
            var sync = TestApp.OpenNewDatabase();

            // MessageBoxReader answers No and records the box's text, which must read "Delete
            // category " followed by the category's display name.
            using (var box = new UpdateTests.MessageBoxReader(DialogResult.No))
            {
                Assert.False(Handler().DeleteCategory(7));
                Assert.Equal("Delete category " + sync.GetCategories().Single(c => c.Id == 7).DisplayName, box.Text);
            }

            Assert.Contains(sync.GetCategories(), c => c.Id == 7);
        }
    }

    /// <summary>
    /// Answers the next message box (XtraMessageBox shows a MessageBox) while the code waits in it.
    /// </summary>
    internal sealed class MessageBoxAnswer : IDisposable
    {
        /// <summary>
        /// A WinForms timer raises Tick through the UI thread's message loop, which keeps running
        /// while a message box is modal. It checks for a box every 50 ms.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        public bool Answered { get; private set; }

        public MessageBoxAnswer(DialogResult answer)
        {
            timer.Tick += (s, e) =>
            {
                // The box is found by its runtime type name, and only visible ones count.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                // The Answered flag ignores any tick that is still queued after the answer.
                // Together with Stop, it means at most one box is answered per instance.
                if (form == null || Answered) return;
                Answered = true;
                timer.Stop();
                // Setting DialogResult on a modal form closes it and makes its ShowDialog return
                // that value.
                form.DialogResult = answer;
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Disposing ends the polling. If no box ever appeared, Answered stays false.
            timer.Dispose();
        }
    }
}
