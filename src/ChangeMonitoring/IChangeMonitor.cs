using System;

namespace ChangeMonitoring
{
    /// <summary>
    /// Tells when another process has changed the database file.
    /// </summary>
    internal interface IChangeMonitor
    {
        event EventHandler ChangeDetected;

        bool Enabled { get; set; }
    }
}
