/*
 * Stores a count of weeks, days, hours or minutes as a serializable value and converts it to a
 * TimeSpan.
 */
#region Declarations
using System;
#endregion

namespace Polenter.DesktopReminder.Model {
	[Serializable]
	public struct TimeOffset {
		private int count;
		private TimeUnit unit;
		#region Declarations
		public static readonly TimeOffset Zero = new TimeOffset(0, TimeUnit.Day);
		#endregion

		#region Constructors
		public TimeOffset(int count, TimeUnit unit) : this() {
			this.Count = count;
			this.Unit = unit;
		}
		#endregion

		#region Properties
		public int Count {
			get { return count; }
			set { count = value; }
		}

		public TimeUnit Unit {
			get { return unit; }
			set { unit = value; }
		}
		#endregion

		#region Public
		public TimeSpan ToTimeSpan() {
			// A zero count returns before the switch, so even an unknown unit does not throw.
			if (Count == 0) {
				return TimeSpan.Zero;
			}
			switch (Unit) {
				case TimeUnit.Week:
					// Weeks become days, so a count of 2 gives a 14-day span; negative counts give
					// negative spans.
					return new TimeSpan(Count * 7, 0, 0, 0);
				case TimeUnit.Day:
					return new TimeSpan(Count, 0, 0, 0);
				case TimeUnit.Hour:
					return new TimeSpan(0, Count, 0, 0);
				case TimeUnit.Minute:
					return new TimeSpan(0, 0, Count, 0);
				default:
					throw new InvalidOperationException(string.Format("TimeUnit {0} is unknown.", Unit));
			}
		}
		#endregion
	}
}
