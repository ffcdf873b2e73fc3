/*
 * Converts text to an int, returning the caller's default when the text is null, not a number or
 * outside the int range.
 */
using System.Data.OleDb;
using Polenter.DesktopReminder.Properties;
using Polenter.DesktopReminder.Tools;
using System.Runtime.CompilerServices;

namespace Parsing
{
    static class IntParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ParseIntOrDefault(string text, int defaultValue)
        {
            int val;
            if (int.TryParse(text, out val))
                return val;
            else
                return defaultValue;
        }
    }
}
