/*
 * Edits a task's urgency count and time unit in a dialog. On load, LoadData copies the task's
 * values into the count and unit combo boxes. When OK is clicked, CheckValid runs first; only if
 * it sets no error does SaveData write the values back to the task and close the dialog with
 * DialogResult.OK. Cancel never calls SaveData, so the task keeps its old values.
 */
using System;
using DevExpress.XtraEditors;
using Parsing;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Design.Editing
{
    public partial class UrgencyEditXtraForm : XtraForm
    {
        /// <summary>
        /// The task is edited in place, so the caller sees new values as soon as OK succeeds.
        /// </summary>
        private readonly Task _task;

        public UrgencyEditXtraForm(Task task)
        {
            _task = task;
            InitializeComponent();
        }

        private int UrgencyCount
        {
            get
            {
                // An empty count box reads as 0, so clearing it saves UrgencyCount 0.
                if (timeEditCount.Text.Length == 0)
                {
                    return 0;
                }
                return IntParser.ParseIntOrDefault(timeEditCount.Text, 0);
            }
            set { timeEditCount.Text = value.ToString(); }
        }

        private TimeUnit UrgencyUnit
        {
            get
            {
                // Combo index 1 maps to Week and 2 to Month; any other index, including -1 for no
                // selection, falls back to Day.
                if (urgencyUnitComboBox.SelectedIndex == 1)
                {
                    return TimeUnit.Week;
                }

                if (urgencyUnitComboBox.SelectedIndex == 2)
                {
                    return TimeUnit.Month;
                }

                return TimeUnit.Day;
            }
            set
            {
                switch (_task.UrgencyUnit)
                {
                    case TimeUnit.Week:
                        urgencyUnitComboBox.SelectedIndex = 1;
                        break;

                    case TimeUnit.Month:
                        urgencyUnitComboBox.SelectedIndex = 2;
                        break;

                    default:
                        urgencyUnitComboBox.SelectedIndex = 0;
                        break;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadData();
        }

        private void LoadData()
        {
            UrgencyCount = _task.UrgencyCount;
            UrgencyUnit = _task.UrgencyUnit;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (CheckValid())
            {
                SaveData();
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private bool CheckValid()
        {
            errorProvider.ClearErrors();

            int temp;
            // Empty text is accepted and reads as 0. Only non-empty text that Int32.TryParse
            // rejects, such as "abc", sets an error, and that keeps the dialog open.
            if ((timeEditCount.Text.Length > 0) && (!Int32.TryParse(timeEditCount.Text, out temp)))
            {
                errorProvider.SetError(timeEditCount, Properties.Resources.Errors_InvalidValue);
            }

            return !errorProvider.HasErrors;
        }

        private void SaveData()
        {
            _task.UrgencyCount = UrgencyCount;
            _task.UrgencyUnit = UrgencyUnit;
        }
    }
}
