/*
 * Adapts a SchedulerControl to StreamPersistenceBase, so the base can save and restore its layout
 * as XML files or as an in-memory snapshot. File loads are guarded by the base, which checks that
 * the file exists and turns exceptions into a false result, while save errors are swallowed.
 */
using Persistence2;
using DevExpress.XtraScheduler;

namespace Scheduling
{
    /// <summary>
    /// Restores <see cref="DevExpress.XtraScheduler.SchedulerControl"/> using xml
    /// </summary>
    class SchedulerLayoutPersistence : StreamPersistenceBase
    {
        private readonly SchedulerControl _SchedulerControl;

        public SchedulerLayoutPersistence(SchedulerControl schedulerControl)
        {
            _SchedulerControl = schedulerControl;
        }

        protected override void LoadFromFile(string fileName)
        {
            _SchedulerControl.RestoreLayoutFromXml(fileName);
        }
        protected override void SaveToFile(string fileName)
        {
            _SchedulerControl.SaveLayoutToXml(fileName);
        }


        /// <summary>
        /// Calls <see cref="DevExpress.XtraScheduler.SchedulerControl.RestoreLayoutFromStream"/>
        /// </summary>
        protected override void LoadFromStream(System.IO.MemoryStream stream)
        {
            // The base rewinds its buffer to position 0 before this call, so the whole saved
            // layout is read.
            _SchedulerControl.RestoreLayoutFromStream(stream);
        }

        /// <summary>
        /// Calls <see cref="DevExpress.XtraScheduler.SchedulerControl.SaveLayoutToStream"/>
        /// </summary>
        protected override void SaveToStream(System.IO.MemoryStream stream)
        {
            // Each call writes into a new empty stream created by SaveToBuffer.
            _SchedulerControl.SaveLayoutToStream(stream);
        }
    }
}
