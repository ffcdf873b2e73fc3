/*
 * Adapts a GridView to StreamPersistenceBase so its layout can be saved and restored through XML
 * files or the base's in-memory buffer. Loading from a file does more than the other paths: it
 * initializes the grid control first and clears any column filters the saved layout brought back,
 * all inside one update batch.
 */
using Persistence2;
using DevExpress.XtraGrid.Views.Grid;

namespace GridLayout
{
    /// <summary>
    /// Restores <see cref="DevExpress.XtraGrid.Views.Grid.GridView"/> using xml
    /// </summary>
    class GridLayoutPersistence : StreamPersistenceBase
    {
        private readonly GridView _GridView;

        public GridLayoutPersistence(GridView gridView)
        {
            _GridView = gridView;
        }

        protected override void LoadFromFile(string fileName)
        {
            // Makes the grid control initialize now, before the layout is applied to its view.
            _GridView.GridControl.ForceInitialize();
            // EndUpdate is in the finally block, so the view leaves update mode even when the
            // restore throws; the base then catches that exception and returns false.
            _GridView.BeginUpdate();
            try
            {
                _GridView.RestoreLayoutFromXml(fileName);
                // Runs after the restore, so filters stored in the file do not come back.
                _GridView.ClearColumnsFilter();
            }
            finally
            {
                _GridView.EndUpdate();
            }
        }

        protected override void SaveToFile(string fileName)
        {
            _GridView.SaveLayoutToXml(fileName);
        }


        /// <summary>
        /// Calls <see cref="DevExpress.XtraGrid.Views.Grid.GridView.RestoreLayoutFromStream"/>
        /// </summary>
        protected override void LoadFromStream(System.IO.MemoryStream stream)
        {
            // Unlike LoadFromFile, this path keeps any saved filters and opens no update batch.
            _GridView.RestoreLayoutFromStream(stream);
        }

        /// <summary>
        /// Calls <see cref="DevExpress.XtraGrid.Views.Grid.GridView.SaveLayoutToStream"/>
        /// </summary>
        protected override void SaveToStream(System.IO.MemoryStream stream)
        {
            _GridView.SaveLayoutToStream(stream);
        }
    }
}
