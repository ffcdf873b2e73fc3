using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Internal;
using Polenter.DesktopReminder.Model;
using AppointmentScheduling;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Design.Calendar
{
    /// <summary>
    /// Scheduler storage that keeps labels in line with task categories and appointments in line
    /// with tasks.
    /// </summary>
    public class CustomSchedulerStorage : SchedulerStorage
    {
        #region Members
        private TaskAppointmentMapper converter;
        #endregion Members

        public CustomSchedulerStorage()
        {
            Init();
        }


        #region Properties

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TaskAppointmentMapper GetConverter()
        {
            // The mapper is created on first use and reused after that.
            if (converter == null)
            {
                converter = new TaskAppointmentMapper(this);
            }
            return converter;
        }
        #endregion Properties
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            // Initialize the appointment factory.
            SetAppointmentFactory(new CustomAppointmentFactory());
        }

        /// <summary>
        /// Gets the corresponding Label for a given category
        /// </summary>
        /// <param name="categoryId">The id of the category</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel GetLabelForCategory(int categoryId)
        {
            // The cast throws InvalidCastException if the collection holds any other label type.
            // An unknown category throws below instead of returning null.
            CustomAppointmentLabel matchingLabel= this.Appointments.Labels.Cast<CustomAppointmentLabel>().FirstOrDefault(l => l.CategoryId == categoryId);
                
            if (matchingLabel == null)
            {
                throw new InvalidOperationException("No label found for categoryId=" + categoryId);
            }
            return matchingLabel;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetLabelIndexForCategory(int categoryId)
        {
            var matchingLabel = GetLabelForCategory(categoryId);
            // This index is only valid until the labels are rebuilt by UpdateLabels.
            int index = Appointments.Labels.IndexOf(matchingLabel);
            return index;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCategoryId(int labelId)
        {
            // labelId is a position in Labels, not a category id. An out-of-range value throws.
            var label = (CustomAppointmentLabel)(Appointments.Labels[labelId]);
            return label.CategoryId;
        }

        /// <summary>
        /// Synchronize the Labels with the given categories
        /// </summary>
        /// <param name="categories">The metalabels which decide which labels
        /// should be created</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLabels(IEnumerable<Category> categories)
        {
            // Both the storage and the label collection are put in update mode, so clearing and
            // refilling is seen as one change.
            BeginUpdate();
            AppointmentLabelCollection labels = Appointments.Labels;
            labels.BeginUpdate();
            labels.Clear();
            foreach (Category category in categories)
            {
                CustomAppointmentLabel label = new CustomAppointmentLabel(category);
                labels.Add(label);
            }
            labels.EndUpdate();
            EndUpdate();
        }

        /// <summary>
        /// Synchronizes the inner managed appointments with the managed tasks.
        /// All inner appointments are replaced
        /// </summary>
        /// <param name="tasks"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAppointments(IEnumerable<Model.Task> tasks)
        {
            // EndUpdate runs in finally, so the storage leaves update mode even if converting a
            // task throws.
            BeginUpdate();
            try
            {
                // Every appointment is discarded and rebuilt. An empty task list leaves the
                // calendar empty.
                Appointments.Clear();
                foreach (Model.Task task in tasks)
                {
                    Appointment appointment = GetConverter().CreateAppointmentFromTask(task);
                    Appointments.Add(appointment);
                }
            }
            finally
            {
                EndUpdate();
            }
                       
        }
        /// <summary>
        /// Updates the data of the corresponding appointment to a given task
        /// or creates a new appointment.
        /// </summary>
        /// <param name="task">The task to which the corresponding appointment sould be updated
        /// or for which a new appointment should be created if it doesn't exist</param>
        /// <param name="forceCreateAppointment">force creation of a new appointment which replaces
        /// the existing one</param>
        /// <returns>The updated or created appointment, never null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointment UpdateAppointment(Model.Task task, bool forceCreateAppointment)
        {
            // The appointment is rebuilt when the task has none, when a rebuild is forced, or when
            // the repeat setting no longer matches the type. A repeated task needs a Pattern and a
            // single task needs a Normal appointment. The type is not converted in place.
            if (task.Appointment == null || forceCreateAppointment
                || (task.IsRepeated && task.Appointment.Type != AppointmentType.Pattern)
                || (!task.IsRepeated && task.Appointment.Type != AppointmentType.Normal))
            {
                // The outdated appointment is removed before the new one is added, so the task
                // never shows twice.
                if (task.Appointment != null)
                {
                    //remove the outdated appointment
                    Appointments.Remove(task.Appointment);
                }
                //create new appointment
                CustomAppointment customAppointment = GetConverter().CreateAppointmentFromTask(task);
                Appointments.Add(customAppointment);
                return customAppointment;
            }

            //update the existing appointment
            GetConverter().ApplyTaskToAppointment(task.Appointment, task);
            // Otherwise the existing appointment was updated in place, so callers keep the same
            // object.
            return task.Appointment;
        }

        #endregion Methods
    }
}
