/*
 * Keeps a synchronized count of holders: Acquire increments, Release decrements without going
 * below zero, and IsHeld reports whether the count is positive.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;

namespace ReferenceCounting
{
    class ReferenceCounter
    {
        private int count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsHeld()
        {
            bool held = (this.count > 0);
            return held;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public void Acquire()
        {
            this.count++;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public void Release()
        {
            // Release calls at zero are ignored, so the count never goes negative.
            if (this.count > 0)
            {
                this.count--;
            }
        }
    }
}
