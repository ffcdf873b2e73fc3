/*
 * Supplies the current local or UTC time cut to whole seconds, or to whole minutes when rounded is
 * true.
 */
using System;
using DateProviders;
namespace Clocks
{
	internal class SystemClock : IDateSource
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime GetCurrentTime()
		{
			return this.GetCurrentTime(false);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime GetLastCheck()
		{
			// Returns UTC, unlike the parameterless GetCurrentTime, which returns local time.
			return this.UtcNow(false);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime GetCurrentTime(bool rounded)
		{
			return this.ToMinutesPrecision(rounded, DateTime.Now);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime UtcNow(bool rounded)
		{
			return this.ToMinutesPrecision(rounded, DateTime.UtcNow);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DateTime ToMinutesPrecision(bool rounded, DateTime t)
		{
			// Seconds are dropped, not rounded, so 14:37:52 becomes 14:37:00. In both branches
			// fractional seconds are lost, so 14:37:52.640 otherwise gives 14:37:52. The
			// constructor leaves Kind as Unspecified.
			if (rounded)
			{
				return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0);
			}
			return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
		}
	}
}
