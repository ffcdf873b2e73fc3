/*
 * Row-handle helpers for DevExpress grid views. Most of them clamp a handle to the range
 * 0..RowCount-1 before focusing, scrolling or selecting, so a handle past the end lands on the
 * last row. FindSelectedRowIndex chooses a row to move to that is outside the current selection;
 * the other methods act on such handles.
 */
namespace App.Grid
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using DevExpress.XtraGrid.Views.Grid;

	internal static class GridViewExtensions
	{
		#region Public Methods and Operators

		/// <summary>
		/// Starts at defaultHandle and returns the first row that is not selected; if every row
		/// from there to the end is selected, it falls back to the row just above defaultHandle, or
		/// -1 if there is none. Example: RowCount 5, selected {2,3,4}, defaultHandle 2 gives 1.
		/// With no selection, defaultHandle is returned unchanged.
		/// </summary>
		public static int FindSelectedRowIndex(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView, int defaultHandle)
		{
			if (defaultHandle == -1)
			{
				return -1;
			}

			int[] selectedRows = gridView.GetSelectedRows();
			if (selectedRows.Length == 0)
			{
				return defaultHandle;
			}

			int rowHandle = defaultHandle;
			while (rowHandle < gridView.RowCount)
			{
				if (!Array.Exists(selectedRows, handle => handle == rowHandle))
				{
					return rowHandle;
				}

				rowHandle++;
			}

			if (defaultHandle <= 0)
			{
				return -1;
			}

			return defaultHandle - 1;
		}

		public static void FocusRow(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView, int rowHandle)
		{
			// A handle of 10 in a 4-row grid becomes 3; in an empty grid it becomes -1, and the
			// focus is left unchanged.
			if (rowHandle > gridView.RowCount - 1)
			{
				rowHandle = gridView.RowCount - 1;
			}

			if (rowHandle >= 0)
			{
				gridView.FocusedRowHandle = rowHandle;
			}
		}

		public static void ScrollToRow(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView, int rowHandle)
		{
			if (rowHandle > gridView.RowCount - 1)
			{
				rowHandle = gridView.RowCount - 1;
			}

			if (rowHandle < 0)
			{
				return;
			}

			// The view is scrolled only when the row is not already fully visible.
			if (gridView.IsRowVisible(rowHandle) != RowVisibleState.Visible)
			{
				gridView.MakeRowVisible(rowHandle, false);
			}
		}

		public static void ScrollToFirstHandle(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView, int[] rows)
		{
			// The scroll target is the first element of rows, whatever its order; an empty array
			// does nothing.
			if (rows.Length == 0)
			{
				return;
			}

			gridView.ScrollToRow(rows[0]);
		}

		public static void SelectRows(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView, IEnumerable<int> handles)
		{
			// BeginSelection and EndSelection batch the changes, and the finally block ensures
			// EndSelection runs even if selecting fails. Because of the clamping, several handles
			// past the end all select the last row.
			gridView.BeginSelection();
			try
			{
				gridView.ClearSelection();

				foreach (var handle in handles)
				{
					int newHandle = handle;
					if (newHandle > gridView.RowCount - 1)
					{
						newHandle = gridView.RowCount - 1;
					}

					if (newHandle >= 0)
					{
						gridView.SelectRow(newHandle);
					}
				}
			}
			finally
			{
				gridView.EndSelection();
			}
		}

		public static int GetFirstSelectedRow(this global::DevExpress.XtraGrid.Views.Grid.GridView gridView)
		{
			int[] selected = gridView.GetSelectedRows();
			// Returns -1 when nothing is selected.
			int selectedHandle = selected.Length > 0 ? selected.First() : -1;
			return selectedHandle;
		}

		#endregion
	}
}
