/*
 * Exception for task errors whose text form is a fixed prefix, the message, then the stack trace
 * on the next line.
 */
using System;
using System.Runtime.CompilerServices;

namespace App.Tasks.Errors
{
    internal class TaskException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskException(string c)
            : base(c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "CouldNotReloadException.Message" + Message + @"
" + StackTrace;
        }
    }
}
