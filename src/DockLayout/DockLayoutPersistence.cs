/*
 * Adapts a DockManager to StreamPersistenceBase, so the base's file and buffer methods save and
 * restore its dock layout as XML files or in-memory streams. The base checks that the file exists
 * and swallows exceptions around the file overrides, but not around the stream ones.
 */
using Persistence2;
using DevExpress.XtraBars.Docking;

namespace DockLayout
{
    /// <summary>
    /// Restores <see cref="DevExpress.XtraBars.Docking.DockManager"/> using xml
    /// </summary>
    class DockLayoutPersistence : StreamPersistenceBase
    {
        private readonly DockManager _DockManager;

        public DockLayoutPersistence(DockManager dockManager)
        {
            _DockManager = dockManager;
        }

        protected override void LoadFromFile(string fileName)
        {
            _DockManager.RestoreLayoutFromXml(fileName);
        }
        protected override void SaveToFile(string fileName)
        {
            _DockManager.SaveLayoutToXml(fileName);
        }


        /// <summary>
        /// Calls <see cref="DevExpress.XtraBars.Docking.DockManager.RestoreLayoutFromStream"/>
        /// </summary>
        protected override void LoadFromStream(System.IO.MemoryStream stream)
        {
            // SaveToBuffer and TryLoadFromBuffer share one buffer; the base seeks it back to
            // position 0 before this call, so the restore reads the saved layout from its start.
            _DockManager.RestoreLayoutFromStream(stream);
        }

        /// <summary>
        /// Calls <see cref="DevExpress.XtraBars.Docking.DockManager.SaveLayoutToStream"/>
        /// </summary>
        protected override void SaveToStream(System.IO.MemoryStream stream)
        {
            // Each SaveToBuffer hands in a new empty stream, so an earlier snapshot is replaced
            // rather than added to.
            _DockManager.SaveLayoutToStream(stream);
        }
    }
}
