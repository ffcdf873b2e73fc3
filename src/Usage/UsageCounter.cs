/*
 * Counts running processes under the instance's own lock and raises BecameIdle whenever a
 * decrement leaves the count at zero. Increment, Decrement and IsBusy are synchronized on the
 * instance, so their read-modify-write steps do not interleave.
 */
using System;
using System.Runtime.CompilerServices;

namespace Usage
{
    internal class UsageCounter
    {
        private int countOFProcesses;

        #region [#]Count
        public int GetCount()
        {
            return this.countOFProcesses;
        }

        private void SetCount(int countOFProcesses)
        {
            this.countOFProcesses = countOFProcesses;
        }

        /// <summary>
        /// Synchronized methods lock on this instance, so concurrent increments cannot lose
        /// updates.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Increment()
        {
            this.SetCount(this.GetCount() + 1);
        }
        #endregion

        #region [#]Decrement
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Decrement()
        {
            // The count never drops below zero; a Decrement at zero leaves it at zero and still
            // raises BecameIdle.
            if (this.GetCount() > 0)
            {
                this.SetCount(this.GetCount() - 1);
            }

            if (this.GetCount() == 0)
            {
                // Handlers run while the instance lock is still held, so other threads'
                // synchronized calls on this counter wait until the handlers return.
                this.OnBecameIdle();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsBusy()
        {
            return this.GetCount() > 0;
        }
        #endregion
        #region [#]BecameIdle
        private EventHandler processesFinished;

        public event EventHandler BecameIdle
        {
            add 
            {
                EventHandler tempOriginal;
                EventHandler tempIncrement;

                // Lock-free subscribe: retries until the field still holds the delegate that was
                // read, so concurrent add and remove calls are not lost.
                do
                {
                    tempOriginal = processesFinished;

                    tempIncrement = tempOriginal + value;
                    
                } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref processesFinished, tempIncrement, tempOriginal) != tempOriginal);
            }
            remove 
            {
                EventHandler tempOriginal;
                EventHandler tempIncrement;

                do
                {
                    tempOriginal = processesFinished;

                    tempIncrement = tempOriginal - value;

                } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref processesFinished, tempIncrement, tempOriginal) != tempOriginal);
            }
        }
        #endregion
        protected virtual void OnBecameIdle()
        {
            EventHandler eventHandler = processesFinished;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
