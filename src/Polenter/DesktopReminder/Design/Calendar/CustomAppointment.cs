/*
 * Extends the DevExpress scheduler appointment with a link to a task snapshot, and keeps that link
 * only on the base appointment of a series. Occurrences and exceptions pass reads and writes of
 * the link on to their pattern through GetBaseAppointment, so one recurring series shares one
 * snapshot. SetBinding keeps both sides in step: it detaches the old snapshot before storing the
 * new one, then attaches the new one to this appointment.
 */
using Polenter.DesktopReminder.Model;
using TaskSnapshots;
using System.Runtime.CompilerServices;

using System;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;

namespace Polenter.DesktopReminder.Design.Calendar
{
    public class CustomAppointment : Appointment
    {
        #region Members

        /// <summary>
        /// The task snapshot bound to this appointment
        /// </summary>
        private TaskSnapshot binding;
        #endregion

        #region Construktors

        /// <summary>
        /// Every constructor only forwards its arguments to the matching Appointment constructor
        /// and leaves the binding null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment()
        {
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type)
            : base(type)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(DateTime start, TimeSpan duration, string subject)
            : base(start, duration, subject)
        { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type, DateTime start, TimeSpan duration, string subject)
            : base(type, start, duration, subject)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type, DateTime start, TimeSpan duration, string subject, object id)
            : base(type, start, duration, subject, id)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type, DateTime start, DateTime end, string subject)
            : base(type, start, end, subject)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type, DateTime start, TimeSpan duration)
            : base(type, start, duration)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(AppointmentType type, DateTime start, DateTime end)
            : base(type, start, end)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(DateTime start, DateTime end, string subject)
            : base(start, end, subject)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(DateTime start, DateTime end)
            : base(start, end)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment(DateTime start, TimeSpan duration)
            : base(start, duration)
        { }

        #endregion
        
        #region Properties

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TaskSnapshot GetBinding()
        {
            // Only a base appointment reads its own field. For an occurrence, the call recurses
            // once to the pattern, which is itself a base appointment.
            if (IsBase)
            {
                return binding;
            }
            CustomAppointment baseAppointment=GetBaseAppointment();
            return baseAppointment.GetBinding();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetBinding(TaskSnapshot value)
        {
            if(!IsBase)
            {
                CustomAppointment baseAppointment=GetBaseAppointment();
                baseAppointment.SetBinding(value);
                return;
            }
            // Rebinding the same snapshot returns early, so that snapshot is not detached and then
            // reattached.
            if(binding==value)
            {
                return;
            }
            // Order matters when switching from snapshot A to snapshot B: A.SetAppointment(null)
            // runs first, the field becomes B, then B.SetAppointment(this) runs.
            if(binding!=null)
            {
                //remove old model
                binding.SetAppointment(null);
            }
            binding = value;
            if(binding!=null)
            {
                //assing the new model
                binding.SetAppointment(this);
            }
        }
        #endregion
        
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Assign(Appointment src)
        {
            base.Assign(src);

            var customAppointment = src as CustomAppointment;
            if(customAppointment!=null)
            {
                // The field is copied directly rather than through SetBinding, so the copied
                // snapshot's own link to an appointment is left as it was.
                binding=customAppointment.binding;
            }
        }

        /// <summary>
        /// Returns the base appointment to this appointment.
        /// If this appointment is a base appointment,
        /// this appointment is returned
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment GetBaseAppointment()
        {
            if(IsBase)
            {
                return this;
            }
            // For a non-base appointment, RecurrencePattern is the series pattern. The cast throws
            // InvalidCastException if that pattern is not a CustomAppointment.
            return ((CustomAppointment)(RecurrencePattern));
        }
        #endregion

    }
 

}
