/*
 * Lets callers set and read the navigator's selection as a start date plus a whole number of days.
 */
using System;
using DevExpress.XtraScheduler;

namespace Polenter.DesktopReminder.Design.DateNavigating
{
    public class CustomDateNavigator : DateNavigator
    {
        public CustomDateNavigator()
        {
        }

        public void SetSelectionLength(int dayCount)
        {
            DateTime selectionEnd;
            DateTime selectionStart;
            selectionStart = SelectionStart;
            // End is start plus dayCount days, e.g. 3 gives an end three days later.
            selectionEnd = selectionStart.AddDays(dayCount);
            UpdateSelectionEnd(selectionEnd, true);
        }

        public int GetSelectionLength()
        {
            TimeSpan selectionEnd = SelectionEnd - SelectionStart;
            // Rounds to nearest, ties to even: 2.5 days gives 2.
            int num = Convert.ToInt32(selectionEnd.TotalDays);
            return num;
        }

        public void SelectDate(DateTime start, int dayCount)
        {
            DateTime selectionEnd;
            // Batches both selection changes; finally makes EndUpdate run even if one throws.
            BeginUpdate();
            try
            {
                SetSelection(start);
                selectionEnd = start.AddDays(dayCount);
                UpdateSelectionEnd(selectionEnd, true);
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
