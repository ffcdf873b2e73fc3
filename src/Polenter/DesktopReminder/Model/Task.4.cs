/*
 * Defines a persisted reminder task: a start time, text, alarm settings, repeat settings and an
 * urgency window, stored through XPO property setters that raise change notifications by name.
 * Several getters repair out-of-range stored values when read, and OnSaving gives a new task its
 * key, drops a redundant alarm time and stamps the modification time. Non-persistent Context_
 * members hold values computed for display; UpdateContext must run before they show anything.
 * Equality combines the base object's equality with the string Id.
 */
namespace Polenter.DesktopReminder.Model
{
	using System;
	using System.Globalization;

	using DevExpress.Xpo;
	using DevExpress.XtraScheduler;

	using Polenter.DesktopReminder.Logic;
	using Polenter.DesktopReminder.Properties;
	using Polenter.DesktopReminder.Tools;

	/// <summary>
	/// Zadanie (które ma <see cref="StartTime">datę startu</see>, tekst oraz ustawienia związane z alarmem)
	/// </summary>
	public class Task : XPCustomObject
	{
		#region Properties
		public DayOfWeek DayOfWeek
		{
			get { return StartTime.DayOfWeek; }
		}

		public string DayOfWeekAsText
		{
			get { return CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(StartTime.DayOfWeek); }
		}

		public string StartDateAsText
		{
			get { return StartTime.ToShortDateString(); }
		}

		/// <summary>
		/// TimeSpan.MinValue is returned when no time of day is set, so callers can tell "no time"
		/// apart from midnight (TimeSpan.Zero).
		/// </summary>
		public TimeSpan TimeOfDay
		{
			get { return IsTimeOfDayDefined ? StartTime.TimeOfDay : TimeSpan.MinValue; }
		}

		/// <summary>
		/// Empty text rather than "0:00" when only a date is set, matching the TimeSpan.MinValue
		/// case of TimeOfDay.
		/// </summary>
		public string TimeOfDayAsText
		{
			get { return IsTimeOfDayDefined ? StartTime.ToShortTimeString() : string.Empty; }
		}

		public int WeekOfYear
		{
			get { return WeekCalculator.GetWeekOfYear(StartTime); }
		}

		public int Year
		{
			get { return StartTime.Year; }
		}

		public int Month
		{
			get { return StartTime.Month; }
		}

		/// <summary>
		/// Key(false) means XPO does not generate the key, so OnSaving assigns a GUID string when
		/// the Id is still null or empty.
		/// </summary>
		[Key(false)]
		public string Id
		{
			get { return taskId; }
			set { this.SetPropertyValue(Task.Stale.IdField, ref this.taskId, value); }
		}

		/// <summary>
		/// Początkowy czas rozpoczęcia
		/// </summary>
		public DateTime StartTime
		{
			get { return this.startTime; }
			set
			{
				// The dependent-property notifications are raised only when SetPropertyValue
				// reports that the stored value actually changed.
				if (SetPropertyValue(Task.Stale.StartTimeField, ref startTime, value))
				{
					OnChanged(Task.Stale.StartTimeDependentProperty1);
					OnChanged(Task.Stale.StartTimeDependentProperty2);
					OnChanged(Task.Stale.StartTimeDependentProperty3);
					OnChanged(Task.Stale.StartTimeDependentProperty4);
					OnChanged(Task.Stale.StartTimeDependentProperty5);
				}
			}
		}

		/// <summary>
		/// Tresć alarmu
		/// </summary>
		[Size(SizeAttribute.Unlimited)]
		public string Text
		{
			get { return this.text; }
			set { SetPropertyValue<string>(Task.Stale.TextField, ref this.text, value); }
		}

		public bool IsTimeOfDayDefined
		{
			get { return this.isTimeOfDayDefined; }
			set { SetPropertyValue<bool>(Task.Stale.IsTimeOfDayDefinedField, ref this.isTimeOfDayDefined, value); }
		}

		/// <summary>
		/// Określa czy alarm tylko wyświetla tekst czy jeszcze odtwarza dźwięk
		/// </summary>
		public AlarmMode AlarmMode
		{
			get { return this.alarmMode; }
			set { SetPropertyValue<AlarmMode>(Task.Stale.AlarmModeField, ref this.alarmMode, value); }
		}

		/// <summary>
		/// A null alarm time means the alarm fires at StartTime, as GetAlarmTime shows.
		/// </summary>
		public DateTime? AlarmTime
		{
			get
			{
				if (alarmTime.HasValue == false) return alarmTime;

				// The alarm cannot be later than the start time.
				// It happens if the user manually edits the XML file
				if (alarmTime.Value.Ticks > this.startTime.Ticks)
				{
					// The clamp writes the field directly, so reading the property can change the
					// stored value without raising a change notification; for example, an alarm at
					// 11:00 on a task starting at 10:00 reads back as 10:00.
					this.alarmTime = this.startTime;
				}
				return this.alarmTime;
			}
			set { SetPropertyValue<DateTime?>(Task.Stale.AlarmTimeField, ref this.alarmTime, value); }
		}

		/// <summary>
		/// Ścieżka do pliku dźwiękowego
		/// </summary>
		public string AlarmSound
		{
			get { return this.alarmSound; }
			set { SetPropertyValue<string>(Task.Stale.AlarmSoundField, ref this.alarmSound, value); }
		}

		/// <summary>
		/// Okresowość powtarzania (co ile dni, tygodni lub miesięcy powtarzać)
		/// </summary>
		public TimeUnit RepeatInterval
		{
			get { return this.repeatInterval; }
			set { SetPropertyValue<TimeUnit>(Task.Stale.RepeatIntervalField, ref this.repeatInterval, value); }
		}

		/// <summary>
		/// Określa co ile dni, tygodni lub miesięcy ma być powtórzony alarm
		/// </summary>
		public int RepeatFrequency
		{
			get
			{
				// A stored frequency of 0 or -3 is corrected to 1 on read, so callers always get
				// at least "every 1 unit".
				if (repeatFrequency < 1) repeatFrequency = 1;
				return repeatFrequency;
			}
			set { SetPropertyValue(Task.Stale.RepeatFrequencyField, ref this.repeatFrequency, value); }
		}

		/// <summary>
		/// Określa sposób powtarzania alarmu (np. w kolejnych dniach tygodnia lub w określonych dniach tygodnia)
		/// </summary>
		public RepeatMode RepeatMode
		{
			get { return this.repeatMode; }
			set { SetPropertyValue<RepeatMode>(Task.Stale.RepeatModeField, ref this.repeatMode, value); }
		}

		/// <summary>
		/// Dni, w których powinien być powtórzony alarm
		/// </summary>
		public DaysOfWeek RepeatDaysOfWeek
		{
			get { return this.repeatDaysOfWeek; }
			set { SetPropertyValue<DaysOfWeek>(Task.Stale.RepeatDaysOfWeekField, ref this.repeatDaysOfWeek, value); }
		}

		/// <summary>
		/// Flaga czy alarm powinien być powtórzony
		/// </summary>
		public bool IsRepeated
		{
			get { return this.isRepeated; }
			set { SetPropertyValue<bool>(Task.Stale.IsRepeatedField, ref this.isRepeated, value); }
		}

		public int UrgencyCount
		{
			get
			{
				// Negative counts are corrected to 0 on read; the value is passed to
				// Extensions.GetTaskStatus in UpdateContext.
				if (urgencyCount < 0) urgencyCount = 0;
				return urgencyCount;
			}
			set { SetPropertyValue(Task.Stale.UrgencyCountField, ref this.urgencyCount, value); }
		}

		public TimeUnit UrgencyUnit
		{
			get
			{
				// Only Day, Week and Month are accepted; any other stored TimeUnit, including
				// Hour-like or undefined enum values, is replaced by Day on read.
				if (urgencyUnit != TimeUnit.Day && urgencyUnit != TimeUnit.Week && urgencyUnit != TimeUnit.Month) // the value was badly set in the file
				{
					urgencyUnit = TimeUnit.Day;
				}
				return urgencyUnit;
			}
			set { SetPropertyValue<TimeUnit>(Task.Stale.UrgencyUnitField, ref this.urgencyUnit, value); }
		}

		/// <summary>
		/// Numer koloru etykiety
		/// </summary>
		public int LabelId
		{
			get { return this.labelId; }
			set { SetPropertyValue(Task.Stale.LabelIdField, ref this.labelId, value); }
		}

		/// <summary>
		/// Numer pierwszego wystąpienia
		/// </summary>
		public int? FirstOccurence
		{
			get { return this.firstOccurence; }
			set { SetPropertyValue<int?>(Task.Stale.FirstOccurenceField, ref this.firstOccurence, value); }
		}

		/// <summary>
		/// Czas ostatniej modyfikacji zadania (UTC)
		/// </summary>
		public DateTime LastModifiedUtc
		{
			get { return this.lastModifiedUtc; }
			set { SetPropertyValue(Task.Stale.LastModifiedField, ref this.lastModifiedUtc, value); }
		}

		/// <summary>
		/// Held only in memory with a plain field, so assigning it raises no change notification
		/// and it is never saved.
		/// </summary>
		[NonPersistent]
		public Appointment Appointment
		{
			get { return this.appointment; }
			set { this.appointment = value; }
		}

		/// <summary>
		/// Czy nowo utworzone zadanie
		/// </summary>
		public bool IsNew
		{
			// A task counts as new until OnSaving has assigned it an Id.
			get
			{
				return string.IsNullOrEmpty(Id);
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Zwraca czas alarmu dla zadania.
		/// </summary>
		public DateTime GetAlarmTime()
		{
			// Going through the property applies the start-time clamp, so the returned time is
			// never later than StartTime.
			var alarmTimeValue = this.AlarmTime;

			if (!alarmTimeValue.HasValue) return this.StartTime;

			return this.AlarmTime.Value;
		}
		#endregion

		#region Overrider
		protected override void OnSaving()
		{
			if (this.IsNew)
			{
				this.Id = Guid.NewGuid().ToString();
			}

			// i tak nie do końca wiem czemu czasami w bazie danych jest jakaś ustawiona data dla pola AlarmTime (zamiast Nulla). Ponieważ nie umiem znaleźć przyczyny, postanowiłem, że po prostu przy zapisywaniu będę to poprawiał
			var alarmTimeValue = this.AlarmTime;
			// A stored alarm equal to the start time says nothing beyond the null default, so it
			// is cleared; for example, start 10:00 with alarm 11:00 first clamps to 10:00 and is
			// then saved as null, and GetAlarmTime still returns 10:00.
			if (alarmTimeValue.HasValue && this.AlarmTime.Value == this.StartTime)
			{
				this.AlarmTime = null;
			}

			// Stamped on every save, in UTC, after the other corrections so it reflects the final
			// saved state.
			LastModifiedUtc = DateTime.UtcNow;

			base.OnSaving();
		}
		#endregion

		#region AfterConstruction and FillFrom
		public override void AfterConstruction()
		{
			base.AfterConstruction();
		}
		
		/// <summary>
		/// Kopiuje właściwości z zadania podanego jako argument do tego obiektu
		/// </summary>
		/// <param name="source">Źródło kopiowania</param>
		/// <param name="includeId">Flaga czy skopiować identyfikator</param>
		public void FillFrom(Task source, bool includeId)
		{
			if (includeId)
			{
				this.Id = source.Id;
			}
			this.AlarmMode = source.AlarmMode;
			this.AlarmSound = source.AlarmSound;
			this.AlarmTime = source.AlarmTime;
			this.IsRepeated = source.IsRepeated;
			this.IsTimeOfDayDefined = source.IsTimeOfDayDefined;
			this.LabelId = source.LabelId;
			this.RepeatDaysOfWeek = source.RepeatDaysOfWeek;
			this.RepeatFrequency = source.RepeatFrequency;
			this.RepeatInterval = source.RepeatInterval;
			this.RepeatMode = source.RepeatMode;
			this.StartTime = source.StartTime;
			this.Text = source.Text;
			this.UrgencyCount = source.UrgencyCount;
			this.UrgencyUnit = source.UrgencyUnit;
			this.FirstOccurence = source.FirstOccurence;
		}
		#endregion

		#region Equality members (using Id)
		/// <summary>
		/// Two tasks are equal only when the base equality holds and their Id strings match; two
		/// null Ids count as matching.
		/// </summary>
		public bool Equals(Task other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;

			if (!base.Equals(other))
			{
				return false;
			}

			return Equals(other.taskId, taskId);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return Equals(obj as Task);
		}

		public override int GetHashCode()
		{
			// unchecked lets the multiplication by 397 wrap on overflow instead of throwing.
			unchecked
			{
				return (base.GetHashCode() * 397) ^ (taskId != null ? taskId.GetHashCode() : 0);
			}
		}

		/// <summary>
		/// The static object.Equals handles null on either side before calling the virtual
		/// Equals(object) defined above.
		/// </summary>
		public static bool operator ==(Task left, Task right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(Task left, Task right)
		{
			return !Equals(left, right);
		}
		#endregion

		#region Non persitent properties
		
		[NonPersistent]
		public DateTime? Context_AlarmTime
		{
			get { return contextAlarmTime; }
			set { SetPropertyValue<DateTime?>(Task.Stale.ContextAlarmTimeField, ref this.contextAlarmTime, value); }
		}

		/// <summary>
		/// Computed on each read from the task's current state, with no backing field.
		/// </summary>
		[NonPersistent]
		public string Context_Scheduled
		{
			get { return Extensions.GetScheduledState(this); }
		}

		[NonPersistent]
		public TaskStatus Context_Status
		{
			get { return contextStatus; }
			set { SetPropertyValue<TaskStatus>(Task.Stale.ContextStatusField, ref this.contextStatus, value); }
		}

		[NonPersistent]
		public int Context_StatusForSorting
		{
			// The enum's numeric value, so a grid can sort statuses by their declared order rather
			// than by their text.
			get { return (int)this.contextStatus; }
		}

		#endregion

		#region Non persistent properties
		[NonPersistent]
		public TimeSpan? Context_TimeToStartTask
		{
			get { return contextTimeToStartTask; }
			set { SetPropertyValue<TimeSpan?>(Task.Stale.ContextTimeToStartTaskField, ref contextTimeToStartTask, value); }
		}

		/// <summary>
		/// Zwraca jako tekst presje czasu jaki upłył od rozpoczęcia zadania (na potrzeby grida)
		/// </summary>
		public string Context_TimeToStartTaskAsText
		{
			get
			{
				// Null until UpdateContext has run, so the grid shows an empty cell.
				if (this.Context_TimeToStartTask == null)
				{
					return string.Empty;
				}

				var time = this.Context_TimeToStartTask.Value;
				int totalDays = Math.Abs(time.Days);

				// Whole days are shown when the task has no time of day or the span is at least a
				// day in either direction. The sign comes from TimeSpan.Days, which truncates
				// toward zero: a span of -27 hours gives Days = -1, totalDays = 1, and the
				// singular Resources.Day; a 12-hour span on a date-only task gives 0 with the
				// plural form.
				if (this.IsTimeOfDayDefined == false || totalDays > 0)
				{
					if (totalDays == 1)
					{
						return string.Format(Resources.SecondsArgTemplate_Arg0_Arg1, this.Context_TimeToStartTask.Value.Days, Resources.Day);
					}

					return string.Format(Resources.SecondsArgTemplate_Arg0_Arg1, this.Context_TimeToStartTask.Value.Days, Resources.Days);
				}

				// Reached only for spans under one day on tasks with a time of day; both templates
				// come from Stale.
				var result = DateTimeTools.TimeSpanToString(this.Context_TimeToStartTask.Value,
					Task.Stale.TimeToStartTaskTemplate1,
					Task.Stale.TimeToStartTaskTemplate2);

				return result;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Uaktualnia dodatkowe właściwości przechowywane w pamięci (nie w bazie danych)
		/// </summary>
		/// <param name="now">Aktualny czas</param>
		public void UpdateContext(DateTime now)
		{
			// Both values depend on the supplied time, so this must be called again whenever "now"
			// moves on for the Context_ properties to stay current.
			this.Context_Status = Extensions.GetTaskStatus(now, this.StartTime, this.UrgencyCount, this.UrgencyUnit);
			this.Context_TimeToStartTask = WeekCalculator.GetTimeToStartTask(now, this.StartTime, this.IsTimeOfDayDefined);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Any change to one of the four source property names also raises a notification for
		/// DependentProperty, after the base handler has run.
		/// </summary>
		protected override void OnChanged(string propertyName, object oldValue, object newValue)
		{
			base.OnChanged(propertyName, oldValue, newValue);

			if (String.Equals(propertyName, Task.Stale.DependencySourceProperty1)
				|| String.Equals(propertyName, Task.Stale.DependencySourceProperty2)
				|| String.Equals(propertyName, Task.Stale.DependencySourceProperty3)
				|| String.Equals(propertyName, Task.Stale.DependencySourceProperty4))
			{
				OnChanged(Task.Stale.DependentProperty);
			}
		}
		#endregion

		#region Section: Stale block

		private static partial class Stale
		{
			public static string IdField = "Id";
			public static string StartTimeField = "StartTime";
			public static string TextField = "Text";
			public static string IsTimeOfDayDefinedField = "IsTimeOfDayDefined";
			public static string AlarmModeField = "AlarmMode";
			public static string AlarmTimeField = "AlarmTime";
			public static string AlarmSoundField = "AlarmSound";
			public static string RepeatIntervalField = "RepeatInterval";
			public static string RepeatFrequencyField = "RepeatFrequency";
			public static string RepeatModeField = "RepeatMode";
			public static string RepeatDaysOfWeekField = "RepeatDaysOfWeek";
			public static string IsRepeatedField = "IsRepeated";
			public static string UrgencyCountField = "UrgencyCount";
			public static string UrgencyUnitField = "UrgencyUnit";
			public static string LabelIdField = "LabelId";
			public static string FirstOccurenceField = "FirstOccurence";
			public static string LastModifiedField = "LastModifiedUtc";
			public static string ContextAlarmTimeField = "Context_AlarmTime";
			public static string ContextStatusField = "Context_Status";
			public static string ContextTimeToStartTaskField = "Context_TimeToStartTask";
			public static string StartTimeDependentProperty1 = "StartTimeDependentProperty1";
			public static string StartTimeDependentProperty2 = "StartTimeDependentProperty2";
			public static string StartTimeDependentProperty3 = "StartTimeDependentProperty3";
			public static string StartTimeDependentProperty4 = "StartTimeDependentProperty4";
			public static string StartTimeDependentProperty5 = "StartTimeDependentProperty5";
			public static string DependencySourceProperty1 = "DependencySourceProperty1";
			public static string DependencySourceProperty2 = "DependencySourceProperty2";
			public static string DependencySourceProperty3 = "DependencySourceProperty3";
			public static string DependencySourceProperty4 = "DependencySourceProperty4";
			public static string DependentProperty = "DependentProperty";
			public static string TimeToStartTaskTemplate1 = "{0}";
			public static string TimeToStartTaskTemplate2 = "{0}";
		} // end of static block
		#endregion

		#region Private block

		private string taskId;
		private DateTime startTime;
		private string text;
		private bool isTimeOfDayDefined;
		private AlarmMode alarmMode;
		/// <summary>
		/// Null means "alarm at StartTime"; see GetAlarmTime and OnSaving.
		/// </summary>
		private DateTime? alarmTime;
		private string alarmSound;
		private bool isRepeated;
		private TimeUnit repeatInterval;
		private int repeatFrequency;
		private RepeatMode repeatMode;
		private DaysOfWeek repeatDaysOfWeek;
		private int urgencyCount;
		private TimeUnit urgencyUnit;
		private int labelId;
		private int? firstOccurence;
		/// <summary>
		/// The three context fields below are filled by UpdateContext or by callers and are never
		/// stored.
		/// </summary>
		private TimeSpan? contextTimeToStartTask;
		private TaskStatus contextStatus;
		private DateTime? contextAlarmTime;
		private DateTime lastModifiedUtc;
		private Appointment appointment;
		#endregion
	}
}
