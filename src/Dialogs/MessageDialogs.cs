/*
 * Shows error, exception and question boxes through XtraMessageBox, each captioned with the
 * application's product name, and builds the tooltip for the mark-as-done action. ShowException
 * first hands the exception to TryShowOleDbException, which shows the inner OleDb message itself
 * for one error code. Only when that returns false is the exception's own message shown, so each
 * exception produces exactly one box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using DevExpress.Utils;
using System.Runtime.CompilerServices;
using DevExpress.Xpo.DB.Exceptions;
using Polenter.DesktopReminder.Properties;

namespace Dialogs
{
    static class MessageDialogs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowMessage(string message)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(message, Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowException(Exception ee)
        {
            if (TryShowOleDbException(ee))
            {
                return;
            }
            DevExpress.XtraEditors.XtraMessageBox.Show(ee.Message, Application.ProductName,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowQuestion(string prompt, MessageBoxButtons buttons)
        {
            // The caller's buttons are passed through and the chosen result is returned unchanged,
            // so callers compare it against the DialogResult values their buttons can produce.
            DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(prompt, Application.ProductName,
                                                             buttons,
                                                             MessageBoxIcon.Question);
            return result;
        }

        //if ee is related to OleDB e.g. because file is opend by another program the this method returns true
        //example message: Could not use 'C:\temp\20100321_1300c.reminders'; file already in use.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryShowOleDbException(Exception ee)
        {
            // Only an XPO SQL execution error that wraps an OleDbException qualifies; any other
            // exception, including one with no inner exception, falls back to the generic message.
            SqlExecutionErrorException db = ee as SqlExecutionErrorException;
            if (db == null)
                return false;
            OleDbException oleDbException = db.InnerException as OleDbException;
            if (oleDbException == null)
                return false;
            // ErrorCode is a signed int, so it is cast to uint to compare it with the literal,
            // which lies above int.MaxValue.
            if ((uint)oleDbException.ErrorCode == 0x80004005u)
            {
                ShowMessage(oleDbException.Message);
                return true;
            }
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SuperToolTip BuildMarkAsDoneTooltip()
        {
            var superTip = new SuperToolTipSetupArgs();
            var sb = new StringBuilder();
            sb.AppendLine(Resources.MarkAsDoneTip2);
            sb.AppendLine();
            // Puts an empty line between the two resource texts in the tooltip body.
            sb.AppendLine(Resources.MarkAsDoneTip3);
            superTip.Title.Text = Resources.MarkAsDoneTip1;
            superTip.Contents.Text = sb.ToString();
            superTip.AllowHtmlText = DefaultBoolean.True;
            var superToolTip1 = new SuperToolTip();
            superToolTip1.Setup(superTip);
            return superToolTip1;
        }
    }
}
