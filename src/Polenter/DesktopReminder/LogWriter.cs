/*
 * Writes data to a TraceSource at information, warning or error level with fixed event ids 3, 2
 * and 1. TraceData is called only when the source's switch lets that level through.
 */
using System.Diagnostics;

namespace Polenter.DesktopReminder {
    public static class LogWriter {

        public static void Information(TraceSource source, object data) {

            // Checking the switch first skips TraceData entirely for levels the switch filters
            // out.
            if (source.Switch.ShouldTrace(TraceEventType.Information)) {
                source.TraceData(TraceEventType.Information, 3, data);
            }
        }

        public static void Warning(TraceSource source, object data) {

            if (source.Switch.ShouldTrace(TraceEventType.Warning)) {
                source.TraceData(TraceEventType.Warning, 2, data);
            }
        }

        public static void Error(TraceSource source, object data) {

            if (source.Switch.ShouldTrace(TraceEventType.Error)) {
                source.TraceData(TraceEventType.Error, 1, data);
            }
        }
    }
}
