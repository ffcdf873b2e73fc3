/*
 * Writes an object to a TraceSource at Information, Warning or Error level. Each method checks the
 * source's switch first, so nothing is written when that level is filtered out.
 */
using System.Diagnostics;

namespace Tracing {
    static class TraceLogger {
        /// <summary>
        /// category must not be null, because its Switch is read at once.
        /// </summary>
        public static void TraceInformation(TraceSource category, object data)
                    {
            if (category.Switch.ShouldTrace(TraceEventType.Information)) {
                // Each level has a fixed event id: 3 here, 2 for warnings and 1 for errors.
                category.TraceData(TraceEventType.Information, 3, data);
            }
        }
        public static void TraceWarning(TraceSource category, object data)
                    {
            if (category.Switch.ShouldTrace(TraceEventType.Warning)) {
                category.TraceData(TraceEventType.Warning, 2, data);
            }
        }
        public static void TraceError(TraceSource category, object data)
                    {
            if (category.Switch.ShouldTrace(TraceEventType.Error)) {
                category.TraceData(TraceEventType.Error, 1, data);
            }
        }
    }
}
