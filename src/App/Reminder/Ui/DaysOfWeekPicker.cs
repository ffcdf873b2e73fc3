/*
 * Maps a DevExpress checked list box onto a DaysOfWeek flag value. The constructor fills one item
 * per day index left by the limit filter, each carrying a single bit, then hooks ItemChecking.
 * SetSelectedDays writes a mask onto the check states, and GetSelectedDays ORs the checked bits
 * back; both share the isUpdating flag. A separately stored days value, set through SetDays,
 * decides which item may not be unchecked.
 */
using System;
using Polenter.DesktopReminder.Model;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DateUtilities;
using Resources3;
using TaskScheduling;
namespace App.Reminder.Ui {
#pragma warning disable
    internal class DaysOfWeekPicker {
        private readonly int dayLimit;
        private readonly CheckedListBoxControl daysListBox;
        private bool isUpdating;
        private DaysOfWeek days;

        public DaysOfWeekPicker(CheckedListBoxControl daysListBox, int dayLimit) {
            this.daysListBox = daysListBox;
            this.dayLimit = dayLimit;
            FillItems();
            AttachEvents();
        }
        
        public DaysOfWeek GetSelectedDays() {
            return ReadSelectedDays();
        }
        
        public void SetSelectedDays(DaysOfWeek c) {
            ApplySelectedDays(c);
        }
        
        public DaysOfWeek GetDays() {
            return days;
        }
        
        public void SetDays(DaysOfWeek c) {
            days = c;
        }

        private void AttachEvents() {
            this.daysListBox.ItemChecking +=
                new DevExpress.XtraEditors.Controls.ItemCheckingEventHandler(OnItemChecking);
        }
        
        /// <summary>
        /// Checking always passes through; only an uncheck is examined.
        /// </summary>
        private void OnItemChecking(object sender, DevExpress.XtraEditors.Controls.ItemCheckingEventArgs e) {
            if (e.NewValue == System.Windows.Forms.CheckState.Checked) {
                return;
            }
            int value = (int)((ListBoxItem)this.daysListBox.Items[e.Index]).Value;
            // The uncheck is cancelled when the item's bit equals the stored days value, not the
            // current selection.
            if (value == (int)GetDays()) {
                e.Cancel = true;
            }
        }
        
        private void FillItems() {
            this.daysListBox.Items.Clear();
            int[] dayIndexes = new int[] { 0, 1, 2, 3, 4, 5, 6 };
            // The seven indexes are narrowed by TaskScheduleHelpers.GetValuesBelow using dayLimit
            // before any item is created.
            dayIndexes = TaskScheduleHelpers.GetValuesBelow(dayIndexes, this.dayLimit);
            for (int i = 0; i < dayIndexes.Length; i++) {
                int dayIndex = dayIndexes[i];
                string name = DateHelper.DayNameByIndex(dayIndex);
                // Each day gets bit 2^(index+1), so index 0 gives 2 and index 6 gives 128, leaving
                // bit 1 unused.
                int value = Convert.ToInt32(Math.Pow(2d, dayIndex + 1));
                CheckedListBoxItem item = new CheckedListBoxItem(value, name);
                this.daysListBox.Items.Add(item);
            }
        }

        private void ApplySelectedDays(DaysOfWeek c) {
            // A call made while isUpdating is set is dropped without any change or error.
            if (this.isUpdating) {
                return;
            }
            this.isUpdating = true;
            int mask = (int)c;
            foreach (CheckedListBoxItem item in this.daysListBox.Items) {
                int value = (int)item.Value;
                // An item is checked only if its whole bit is in the mask; for mask 6, the items
                // with values 2 and 4 are checked and the one with value 8 is unchecked.
                if ((mask & value) == value) {
                    item.CheckState = CheckState.Checked;
                }
                else {
                    item.CheckState = CheckState.Unchecked;
                }
            }
            this.isUpdating = false;
        }
        
        private DaysOfWeek ReadSelectedDays() {
            if (this.isUpdating) {
                // Unlike ApplySelectedDays, a read made while isUpdating is set throws instead of
                // returning.
                throw new InvalidOperationException(StringTable.MdSjGGxXpi(0));
            }
            this.isUpdating = true;
            DaysOfWeek c = DaysOfWeek.Nothing;
            foreach (CheckedListBoxItem item in this.daysListBox.Items) {
                if (item.CheckState != CheckState.Checked) {
                    continue;
                }
                // Bits from checked items are ORed together, so with nothing checked the result
                // stays DaysOfWeek.Nothing.
                c |= (DaysOfWeek)item.Value;
            }
            this.isUpdating = false;
            return c;
        }
    }
}
