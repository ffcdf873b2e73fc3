/*
 * Holds three values for resolving the database at startup: the open status, the path tried and
 * the fallback default path. DatabaseResolver reads all three.
 */
using DevExpress.XtraEditors;

namespace Database {
    internal class DatabaseContext {
        /// <summary>
        /// Resolve switches on this value to decide whether to prompt and which prompt to show.
        /// </summary>
        dm.DatabaseOpenResult status;
        string databasePath;
        string defaultDatabasePath;

        public dm.DatabaseOpenResult Status {
            get { return status; }
            set { this.status = value; }
        }
        public string DatabasePath {
            get { return databasePath; }
            set { this.databasePath = value; }
        }
        public string DefaultDatabasePath {
            get { return defaultDatabasePath; }
            set { this.defaultDatabasePath = value; }
        }
    }
}
