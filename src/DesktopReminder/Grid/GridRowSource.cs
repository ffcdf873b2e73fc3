/*
 * Lazily yields, in row order, every grid row object that is a Task; rows holding anything else
 * are skipped.
 */
using System.Collections.Generic;
using Polenter.DesktopReminder.Model;

namespace DesktopReminder.Grid
{
    internal partial class GridRowSource
    {
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        private IEnumerable<Task> GetRowTasks()
        {
            // Casting to object makes this a plain reference check, so no == overload runs.
            if ((object)gridView == null)
            {
                yield break;
            }

            for (int rowIndex = 0; rowIndex < gridView.RowCount; rowIndex++)
            {
                Task task = gridView.GetRow(rowIndex) as Task;
                if (task != null)
                {
                    yield return task;
                }
            }
        }
    }
}
