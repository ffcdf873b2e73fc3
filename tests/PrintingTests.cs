/*
 * Printing tests for the task list and the calendar, each run through the print preview. SaveTasks
 * puts a number of tasks into a new database and reloads it. EnterTaskList builds the task list
 * tab the way the main form enters it. PrintPreview, or an inline DialogAnswer, starts
 * SchedulerPrinter.PrintDocument, closes the preview and returns its link so the tests can read
 * page text, headers, fonts and column widths.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.UI;
using Polenter.DesktopReminder.Design;
using Polenter.DesktopReminder.Design.Printing;
using Polenter.DesktopReminder.Design.Printing.Controls;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using SchedulerPrinting;
using Synchronization2;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class PrintingTests
    {
        /// <summary>
        /// Tasks are "Errand 0" to "Errand count-1", each one day after the last at the same time
        /// of day; with 120 tasks the last is "Errand 119".
        /// </summary>
        private static void SaveTasks(SyncManager sync, int count)
        {
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                for (int i = 0; i < count; i++)
                    new Task(unitOfWork) { Text = "Errand " + i, StartTime = new DateTime(2030, 3, 4, 9, 0, 0).AddDays(i), IsTimeOfDayDefined = true };
                // Saved in a single unit of work, then synchronized with true, so the reloaded
                // sync.Tasks includes the new rows.
                sync.SaveUnitOfWork(unitOfWork);
            }
            sync.Synchronize(true);
        }

        /// <summary>
        /// What the Print item (OnPrintClicked) runs, with the preview answered: the preview's pages.
        /// </summary>
        private static PrintableComponentLink PrintPreview()
        {
            // Filled by the preview callback; closing the preview lets PrintDocument return, and
            // the link is still readable afterwards.
            PrintableComponentLink link = null;
            using (new DialogAnswer<PrintPreviewForm>(f => { link = f.Link; f.Close(); }))
                AppServices.Instance.GetService<SchedulerPrinter>().PrintDocument();
            return link;
        }

        /// <summary>The task list tab as the main form opens it, showing the database's tasks.</summary>
        private static TasksXtraUserControl EnterTaskList(SyncManager sync, Form host)
        {
            // The host is shown before Initialize and TabEnter, so the control has handles when
            // the tab sets up its grid.
            var tasks = new TasksXtraUserControl { Dock = DockStyle.Fill };
            host.Controls.Add(tasks);
            host.Show();
            // Placeholder bar items fill the menus the main form would pass in.
            tasks.Initialize(new BarSubItem(), new BarSubItem(), new BarButtonItem());
            tasks.SetTaskDataSource(sync.Tasks);
            // A fresh ribbon and status bar act as the context the main form gives a tab on entry.
            tasks.TabEnter(new RibbonTabContext { Ribbon = new RibbonControl(), StatusBar = new RibbonStatusBar() });
            return tasks;
        }

        [Fact]
        public void TaskListPrintsEveryTaskTextUnderTheDatabaseName()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTasks(sync, 3);
            using (var calendar = new CalendarTab())
            using (var host = new Form())
            {
                // from the calendar tab over to the task list
                calendar.Control.TabExit();
                // Leaving the calendar first means the task list, not the calendar, is the active
                // tab when printing starts.
                var tasks = EnterTaskList(sync, host);

                var link = PrintPreview();

                // All pages joined, so a task counts as printed wherever it lands.
                var text = string.Join("\n", Enumerable.Range(0, link.PageCount).Select(link.GetPageText));
                Assert.All(sync.Tasks, t => Assert.Contains(t.Text, text));
                // The first page header shows the database file name without its folder.
                Assert.Equal(Path.GetFileName(sync.GetConnectionName()), link.Pages[0].Header[0]);
                // Leaves the tab again so it does not stay active for later tests.
                tasks.TabExit();
            }
        }

        [Fact]
        public void LongTaskListPrintsOnNumberedPages()
        {
            var sync = TestApp.OpenNewDatabase();
            // 120 tasks are more than one page holds, so page numbering is exercised.
            SaveTasks(sync, 120);
            using (var calendar = new CalendarTab())
            using (var host = new Form())
            {
                // from the calendar tab over to the task list
                calendar.Control.TabExit();
                var tasks = EnterTaskList(sync, host);

                var link = PrintPreview();

                Assert.True(link.PageCount > 1);
                // The last task must be on the last page, so no row was dropped when paging.
                Assert.Contains("Errand 119", link.GetPageText(link.PageCount - 1));
                // The last line of the last page ends with the page count twice; with 3 pages it
                // ends in "3 of 3".
                Assert.EndsWith(link.PageCount + " of " + link.PageCount, link.GetPageLines(link.PageCount - 1).Last());
                tasks.TabExit();
            }
        }

        [Fact]
        public void CalendarPrintsItsViewWithTheStyleOptionsBesideThePagesAndKeepsTheView()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTasks(sync, 3);
            using (var calendar = new CalendarTab())
            {
                // Month view is chosen because it prints with the weekly style, whose options
                // control is looked up below.
                calendar.Click<SwitchToMonthViewItem>();
                // Moves the view onto the seeded tasks so their appointments appear in the
                // printout.
                calendar.Scheduler.GoToDate(new DateTime(2030, 3, 5));

                string before = null, after = null;
                using (new DialogAnswer<PrintPreviewForm>(f =>
                {
                    // The Month view prints weekly, so the weekly options stand beside the pages.
                    var options = f.Controls.OfType<WeeklyPrintOptionsControl>().Single();
                    // The text is read before and after the checkbox change from the same link, so
                    // the link must be rebuilt in place when an option changes.
                    before = PageTexts(f.Link);
                    Field<CheckEdit>(options, "weekendsCheckEdit").Checked = false;
                    after = PageTexts(f.Link);
                    f.Close();
                }))
                    AppServices.Instance.GetService<SchedulerPrinter>().PrintDocument();

                // The tasks are still printed after the change, so only the weekend columns were
                // removed.
                Assert.All(sync.Tasks, t => Assert.Contains(t.Text, after));
                Assert.Contains("Saturday", before);
                Assert.DoesNotContain("Saturday", after);
                // Printing must leave the scheduler in the view it was in before.
                Assert.Equal(SchedulerViewType.Month, calendar.Scheduler.ActiveViewType);
            }
        }

        [Fact]
        public void CalendarPrintsAppointmentsInTheFontChosenBesideThePages()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTasks(sync, 1);
            using (var calendar = new CalendarTab())
            using (var chosen = new Font(FontFamily.GenericSerif, 16f))
            {
                calendar.Click<SwitchToMonthViewItem>();
                calendar.Scheduler.GoToDate(new DateTime(2030, 3, 5));

                PrintedLine printed = null;
                using (new DialogAnswer<PrintPreviewForm>(f =>
                {
                    var options = f.Controls.OfType<WeeklyPrintOptionsControl>().Single();
                    // The font box lives in the print style control nested inside the weekly
                    // options.
                    var fontBox = Field<ComboBoxEdit>(Field<PrintStyleControl>(options, "printStyleControl"), "cmbApptTextFont");
                    // what the font dialog's OK hands the box
                    fontBox.EditValue = Activator.CreateInstance(typeof(PrintStyleControl).GetNestedType("FontValue", BindingFlags.NonPublic), chosen);
                    // Only one task is seeded, so exactly one printed line contains its text.
                    printed = f.Link.Pages.SelectMany(p => p.Body).Single(l => l.Text.Contains("Errand 0"));
                    f.Close();
                }))
                    AppServices.Instance.GetService<SchedulerPrinter>().PrintDocument();

                // Same instance, not just an equal font: the chosen font object itself is used for
                // the appointments.
                Assert.Same(chosen, printed.Font);
            }
        }

        [Fact]
        public void AnEndPickedBeforeTheStartBecomesAndShowsTheHourAfterTheStart()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTasks(sync, 1);
            using (var calendar = new CalendarTab())
            {
                calendar.Click<SwitchToMonthViewItem>();
                TimeSpan start = TimeSpan.Zero, end = TimeSpan.Zero;
                object shown = null;
                using (new DialogAnswer<PrintPreviewForm>(f =>
                {
                    var interval = Field<TimeIntervalControl>(f.Controls.OfType<WeeklyPrintOptionsControl>().Single(), "timeInterval");
                    var endBox = Field<ImageComboBoxEdit>(interval, "cboEnd");
                    // Setting the end to the start time makes an empty interval, which the control
                    // has to correct.
                    endBox.EditValue = interval.Start;
                    start = interval.Start;
                    end = interval.End;
                    shown = endBox.EditValue;
                    f.Close();
                }))
                    AppServices.Instance.GetService<SchedulerPrinter>().PrintDocument();

                // The end becomes the start plus one hour; with a start of 8:00 the end reads
                // 9:00.
                Assert.Equal(start.Add(TimeSpan.FromHours(1)), end);
                // The combo box also shows the corrected end, not the value typed in.
                Assert.Equal(end, shown);
            }
        }

        [Fact]
        public void TaskListPrintsItsColumnsAtTheWidthsTheGridShowsAfterWeekIsShown()
        {
            var sync = TestApp.OpenNewDatabase();
            SaveTasks(sync, 3);
            using (var calendar = new CalendarTab())
            using (var host = new Form { Width = 1000 })
            {
                calendar.Control.TabExit();
                var tasks = EnterTaskList(sync, host);
                // Messages are pumped before and after showing the column so the grid finishes its
                // layout before the widths are read.
                Application.DoEvents();
                // what the grid's Customize window does when Week is ticked
                Field<GridColumn>(Field<TaskListControl>(tasks, "_taskListControl"), "colWeekNumber").Visible = true;
                Application.DoEvents();

                var link = PrintPreview();

                // The grid control's single inner DataGridView holds the widths as shown on
                // screen.
                var grid = Field<GridView>(tasks, "tasksGridView").GridControl.Controls.OfType<DataGridView>().Single();
                // Ordered by DisplayIndex, the left-to-right order on screen, which is the order
                // the printed header uses.
                var shown = grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Width);
                // The printed column widths must equal the on-screen widths, including the newly
                // shown Week column.
                Assert.Equal(shown, link.Pages[0].Body.First(l => l.Kind == PrintedLineKind.ColumnHeader).Widths);
                tasks.TabExit();
            }
        }

        /// <summary>
        /// Joins every page's text with newlines, so one Contains check covers the whole printout.
        /// </summary>
        private static string PageTexts(PrintableComponentLink link)
        {
            return string.Join("\n", Enumerable.Range(0, link.PageCount).Select(link.GetPageText));
        }
    }
}
