/*
 * Adjusts DevExpress scheduler popup menus to the app's task model according to which menu is
 * being shown. BuildMenu hands the menu to one customizer per menu id, and each customizer hides
 * built-in items, renames captions or adds task items. The added items' handlers pass the click to
 * the injected task command handler or to the custom scheduler control. The constructor must run
 * the service injection before any method that uses taskCommands.
 */
using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Tasks.Commands;

namespace App.SchedulerMenus
{
    internal class SchedulerMenuBuilder
    {
        private readonly SchedulerPopupMenu menu;
        private readonly CustomSchedulerControl schedulerControl;
        /// <summary>
        /// Not assigned in this class; the Service attribute marks it for the InjectServices call
        /// in the constructor, and the appointment menu and handlers dereference it.
        /// </summary>
        [Service]
        private TaskCommandHandler taskCommands;

        public SchedulerMenuBuilder(SchedulerPopupMenu menu, CustomSchedulerControl schedulerControl)
        {
            this.menu = menu;
            this.schedulerControl = schedulerControl;
            AppServices.Instance.InjectServices(this);
        }

        /// <summary>
        /// Each customizer returns false unless menu.Id is its own menu id, so at most one of them
        /// changes the menu. The return value of the status customizer is not used.
        /// </summary>
        public void BuildMenu()
        {
            if (CustomizeAppointmentMenu())
            {
                return;
            }

            if (CustomizeDefaultMenu())
            {
                return;
            }

            if (CustomizeRulerMenu())
            {
                return;
            }

            CustomizeStatusMenu();
        }

        /// <summary>
        /// On the status submenu, this hides the label and status submenus.
        /// </summary>
        private Boolean CustomizeStatusMenu()
        {
            if (menu.Id != SchedulerMenuItemId.StatusSubMenu)
            {
                return false;
            }

            HidePopupMenu(SchedulerMenuItemId.LabelSubMenu);
            HidePopupMenu(SchedulerMenuItemId.StatusSubMenu);

            return true;
        }

        /// <summary>
        /// The ruler menu gets the same changes as the default menu, and CustomizeCurrentView is
        /// hidden as well.
        /// </summary>
        private Boolean CustomizeRulerMenu()
        {
            if (menu.Id != SchedulerMenuItemId.RulerMenu)
            {
                return false;
            }

            HideMenuItem(SchedulerMenuItemId.RestoreOccurrence);
            HideMenuItem(SchedulerMenuItemId.NewAllDayEvent);
            HideMenuItem(SchedulerMenuItemId.NewRecurringAppointment);
            HideMenuItem(SchedulerMenuItemId.CustomizeCurrentView);
            // The built-in new-appointment entry keeps its action but shows the new-task caption
            // from resources.
            SetMenuItemCaption(SchedulerMenuItemId.NewAppointment, Resources.Command_NewTask);

            return true;
        }

        private Boolean CustomizeDefaultMenu()
        {
            if (menu.Id != SchedulerMenuItemId.DefaultMenu)
            {
                return false;
            }

            HideMenuItem(SchedulerMenuItemId.RestoreOccurrence);
            HideMenuItem(SchedulerMenuItemId.NewAllDayEvent);
            HideMenuItem(SchedulerMenuItemId.NewRecurringAppointment);
            SetMenuItemCaption(SchedulerMenuItemId.NewAppointment, Resources.Command_NewTask);

            return true;
        }

        /// <summary>
        /// On an appointment, the built-in series, label, status and delete entries are hidden and
        /// are replaced with task commands.
        /// </summary>
        private Boolean CustomizeAppointmentMenu()
        {
            if (menu.Id != SchedulerMenuItemId.AppointmentMenu)
            {
                return false;
            }

            HideMenuItem(SchedulerMenuItemId.EditSeries);
            HidePopupMenu(SchedulerMenuItemId.LabelSubMenu);
            HidePopupMenu(SchedulerMenuItemId.StatusSubMenu);
            HideMenuItem(SchedulerMenuItemId.DeleteAppointment);

            var addItem = new SchedulerMenuItem(taskCommands.AddTaskItem.Caption, OnAddTask);
            // Add goes in at position 0 before Edit goes in at 1, so the menu starts with Add and
            // then Edit, above the built-in items.
            menu.Items.Insert(0, addItem);

            var selectedTasks = taskCommands.GetSelectedTasks();
            // Edit and Delete are enabled only when exactly one task is selected; with none or
            // with two selected, both are disabled.
            var singleSelection = selectedTasks.Length == 1;

            var editItem = new SchedulerMenuItem(taskCommands.EditTaskItem.Caption, OnEditTask);
            editItem.Enabled = singleSelection;
            menu.Items.Insert(1, editItem);

            var openItem = menu.GetMenuItemById(SchedulerMenuItemId.OpenAppointment);
            // The open entry might not be in the menu, so it is renamed only if the lookup finds
            // it.
            if (openItem != null)
            {
                openItem.Caption = taskCommands.OpenTaskItem.Caption;
            }

            var refreshItem = new SchedulerMenuItem(taskCommands.RefreshItem.Caption, OnRefresh);
            // Refresh and then Delete are appended after all the existing items.
            menu.Items.Add(refreshItem);

            var deleteItem = new SchedulerMenuItem(taskCommands.DeleteTaskItem.Caption, OnDeleteTask);
            deleteItem.Enabled = singleSelection;
            menu.Items.Add(deleteItem);

            return true;
        }

        private void OnDeleteTask(Object sender, EventArgs e)
        {
            taskCommands.DeleteSelectedTask();
        }

        private void OnRefresh(Object sender, EventArgs e)
        {
            taskCommands.RefreshActiveView();
        }

        private void OnAddTask(Object sender, EventArgs e)
        {
            // Adding goes through the scheduler's own new-appointment flow rather than through the
            // task command handler.
            schedulerControl.CreateNewAppointment();
        }

        private void OnEditTask(Object sender, EventArgs e)
        {
            Task task = taskCommands.GetFirstSelectedTask();

            // As the item's own button does in the calendar: a new task like this one, through
            // the scheduler's new-appointment flow.
            schedulerControl.CreateAppointmentFromTask(task);
        }

        /// <summary>
        /// The helpers skip any id that is missing from the menu, so the same customizer calls are
        /// harmless on menus that lack some entries.
        /// </summary>
        private void HideMenuItem(SchedulerMenuItemId menuItemId)
        {
            var menuItem = menu.GetMenuItemById(menuItemId);
            if (menuItem != null)
            {
                menuItem.Visible = false;
            }
        }

        private void SetMenuItemCaption(SchedulerMenuItemId menuItemId, String caption)
        {
            var menuItem = menu.GetMenuItemById(menuItemId);

            if (menuItem != null)
            {
                menuItem.Caption = caption;
            }
        }

        private void HidePopupMenu(SchedulerMenuItemId menuItemId)
        {
            // Submenus are found with GetPopupMenuById, because GetMenuItemById finds only plain
            // items.
            var popupMenu = menu.GetPopupMenuById(menuItemId);

            if (popupMenu != null)
            {
                popupMenu.Visible = false;
            }
        }
    }
}
