using System;
using System.Windows.Forms;

namespace Ui
{
    /// <summary>
    /// Shows the wait cursor until disposed, then puts the previous cursor back.
    /// </summary>
    internal class DisposableScope : IDisposable
    {
        private readonly Cursor previousCursor;

        public DisposableScope()
        {
            previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previousCursor;
        }
    }
}
