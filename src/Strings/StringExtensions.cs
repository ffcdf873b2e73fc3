/*
 * Adds a string split that trims whitespace from every piece.
 */
namespace Strings
{
    using System;
    using System.Data;
    using System.Linq;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraScheduler;
    using DevExpress.XtraScheduler.Commands;

    using Polenter.DesktopReminder.Model;


    internal static class StringExtensions
    {
        public static string[] SplitTrimmed(this string origin, char[] separators)
        {
            // A null string throws ArgumentNullException rather than returning an empty array.
            if (origin == null)
            {
                throw new ArgumentNullException("origin");
            }

            // Empty pieces are kept: "a, b,,c" split on ',' gives "a", "b", "", "c".
            string[] strings = origin.Split(separators);
            return strings.Select(s => s.Trim()).ToArray();
        }
    }
}
