/*
 * Helpers for a multi-line editor that insert text at the caret, move the caret to a line, and
 * test whether the caret starts a line. Caret offsets are rebuilt from the Lines array as each
 * line's length plus one Environment.NewLine.
 */
using System;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;

namespace TextEditing
{
    internal static class MemoEditExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InsertTextAtCaret(
            this MemoEdit memoEdit, 
            string text, 
            bool startOnNewLine, 
            bool selectInsertedText)
        {
            // This is captured before the insertion replaces the selection, so the inserted text
            // can be reselected from its original start.
            int start = memoEdit.SelectionStart;
            if (startOnNewLine && !IsCaretAtLineBoundary(memoEdit))
            {
                // The added prefix is counted in text.Length below, so the selection then covers
                // the newline as well.
                text = Environment.NewLine + text;
            }
            memoEdit.SelectedText = text;
            if (selectInsertedText)
            {
                memoEdit.SelectionStart = start;
                memoEdit.SelectionLength = text.Length;
            }
            memoEdit.Focus();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCaretToLine(MemoEdit memoEdit, int lineIndex)
        {
            // An out-of-range index leaves the caret unchanged, and a negative index puts it at 0.
            if (lineIndex < memoEdit.Lines.Length)
            {
                int newLineLength = Environment.NewLine.Length;
                int position = 0;
                for (int i = 0; i < lineIndex; i++)
                {
                    // For the lines "ab" and "cde" with a two-character newline, line index 1
                    // yields offset 4.
                    position += memoEdit.Lines[i].Length + newLineLength;
                }
                memoEdit.SelectionStart = position;
                memoEdit.SelectionLength = 0;
                memoEdit.ScrollToCaret();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCaretAtLineBoundary(MemoEdit memoEdit)
        {
            int caret = memoEdit.SelectionStart;
            if (caret == 0)
            {
                return true;
            }
            int newLineLength = Environment.NewLine.Length;
            int position = 0;
            string[] lines = memoEdit.Lines;
            for (int n = 0; n < lines.Length; n++)
            {
                position += lines[n].Length + newLineLength;
                if (caret == position)
                {
                    return true;
                }
                // Once the running offset passes the caret, the caret is inside line n, so a caret
                // at the end of a line's text, just before its newline, also returns false.
                if (caret < position)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
