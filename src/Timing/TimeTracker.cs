/*
 * Holds one timestamp that callers set and read. Until it is set it equals DateTime.MinValue, and
 * the class neither compares nor validates it.
 */
using System;
namespace Timing
{
	internal class TimeTracker
	{
		private DateTime _lastUpdated;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public DateTime GetLastUpdated()
		{
			return this._lastUpdated;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetLastUpdated(DateTime lastUpdated)
		{
			this._lastUpdated = lastUpdated;
		}
	}
}
