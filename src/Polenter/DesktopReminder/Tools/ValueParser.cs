/*
 * Parses text as an int, returning the default on failure, e.g. "abc" with 5 gives 5.
 */
namespace Polenter.DesktopReminder.Tools {
    public static class ValueParser {

        public static int ParseInt(string value, int defaultValue) {

            int parsedVal;
            return int.TryParse(value, out parsedVal) ? parsedVal : defaultValue;
        }
    }
}
