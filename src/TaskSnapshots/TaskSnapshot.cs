/*
 * Holds the state of one task at a point in time: the task, its alarm time, status, time left
 * until it starts and its calendar appointment. The copy constructor and CopyFrom take all five
 * values from another snapshot, so a snapshot can be duplicated or refreshed in place.
 */
namespace TaskSnapshots {
    using System;
    using Polenter.DesktopReminder.Design.Calendar;
    using Model = Polenter.DesktopReminder.Model;

    class TaskSnapshot {

        Model.Task mTask;
                DateTime? mAlarmTime;
        Model.TaskStatus mStatus;
        TimeSpan? mTimeToStartTask;
        CustomAppointment mAppointment;

        public TaskSnapshot() {
        }

        /// <summary>
        /// Given null, this throws ArgumentNullException through CopyFrom.
        /// </summary>
        public TaskSnapshot(TaskSnapshot descriptor) {
            CopyFrom(descriptor);
        }

        public Model.Task GetCurrentTask() {
            return mTask;
        }

        /// <summary>
        /// Skips the assignment when the new task compares equal by == to the current one.
        /// </summary>
        public void SetCurrentTask(Model.Task task) {
            if (GetCurrentTask() == task)
                return;
            mTask = task;
        }

        public DateTime? AlarmTime {
            get {
                return mAlarmTime;
            }
            set {
                mAlarmTime = value;
            }
        }

        public Model.TaskStatus Status {
            get {
                return mStatus;
            }
            set {
                mStatus = value;
            }
        }

        public TimeSpan? TimeToStartTask {
            get {
                return mTimeToStartTask;
            }
            set {
                mTimeToStartTask = value;
            }
        }

        public CustomAppointment GetAppointment() {
            return mAppointment;
        }

        public void SetAppointment(CustomAppointment appointment) {
            mAppointment = appointment;
        }

        /// <summary>
        /// The null check comes before any assignment, so a null argument leaves this snapshot
        /// unchanged. Null values in the nullable AlarmTime and TimeToStartTask are copied as they
        /// are.
        /// </summary>
        public void CopyFrom(TaskSnapshot descriptor) {
            if (null == descriptor)
                throw new ArgumentNullException("descriptor");
            AlarmTime = descriptor.AlarmTime;
            Status = descriptor.Status;
            TimeToStartTask = descriptor.TimeToStartTask;
            SetAppointment(descriptor.GetAppointment());
            SetCurrentTask(descriptor.GetCurrentTask());
        }

    }

}
