/*
 * A scheduler control that can start a new appointment with a task attached.
 * CreateAppointmentFromTask parks the task in a field before it opens the control's
 * new-appointment flow. TakePendingTask hands the task out once and clears the field.
 */
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Model;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Design.Calendar
{
    public class CustomSchedulerControl:SchedulerControl
    {
        #region Variables

        /// <summary>
        /// This holds a task which will be use as DataSource for 
        /// a new appointment
        /// </summary>
        private Task newTaskDataSource;
        #endregion

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSchedulerControl():base()
        {

        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSchedulerControl(SchedulerStorage storage): base(storage)
        {

        }

        #endregion


        #region Internal Member

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Task TakePendingTask()
        {
            Task task = newTaskDataSource;
            // Clearing the field makes the handoff one-shot: a second call returns null until the
            // next CreateAppointmentFromTask.
            newTaskDataSource = null;
            return task;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateAppointmentFromTask(Task dataSource)
        {
            // The task is stored before CreateNewAppointment runs, so it can already be taken
            // during that call.
            newTaskDataSource=dataSource;
            base.CreateNewAppointment();
        }

        #endregion
    }
}
