/*
 * Copies a scheduler appointment into a Task. It maps the timing, the text, the category and, only
 * for recurring patterns, the repeat settings. Recurrence is mapped in a fixed order: the interval
 * comes from the recurrence type, and the week-day mapping may then replace it.
 */
using System;
using System.Text;
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Design.Calendar
{
  internal class AppointmentTaskMapper
  {
    private readonly CustomSchedulerStorage _storage;

    public AppointmentTaskMapper(CustomSchedulerStorage storage)
    {
      _storage = storage;
    }

    /// <summary>
    /// Fills Task t from appointment a. The appointment itself is never changed.
    /// </summary>
    public void MapAppointmentToTask(Appointment a, Task t)
    {
      t.IsRepeated = a.Type == AppointmentType.Pattern;
      t.IsTimeOfDayDefined = !a.AllDay;
      // All-day appointments keep only the date, so the start becomes midnight of that day.
      t.StartTime = t.IsTimeOfDayDefined ? a.Start : a.Start.Date;

      // Subject and description each take a line ending in Environment.NewLine, e.g. "Call" and
      // "Bring notes" give "Call\r\nBring notes\r\n"; if both are empty the text is an empty
      // string.
      var d = new StringBuilder();
      if (!string.IsNullOrEmpty(a.Subject))
        d.AppendLine(a.Subject);
      if (!string.IsNullOrEmpty(a.Description))
        d.AppendLine(a.Description);
      t.Text = d.ToString();

      // The scheduler label id is turned into a category id by the storage.
      t.LabelId = _storage.GetCategoryId(a.LabelId);

      if (t.IsRepeated)
        ApplyRecurrence(a.RecurrenceInfo, t);
    }

    /// <summary>
    /// ApplyWeekDays must run after the interval is set, because for EveryDay it overwrites the
    /// interval with Day.
    /// </summary>
    void ApplyRecurrence(RecurrenceInfo ri, Task t)
    {
      t.RepeatFrequency = ri.Periodicity;
      t.RepeatInterval = ToTimeUnit(ri.Type);
      ApplyWeekDays(t, ri.WeekDays);
      ApplyWeekOfMonth(t, ri.WeekOfMonth);
    }

    /// <summary>
    /// With no week of month set, the repeat is Absolute; any week-of-month value makes it
    /// Relative.
    /// </summary>
    static void ApplyWeekOfMonth(Task t, WeekOfMonth w)
    {
      if (w == WeekOfMonth.None)
        t.RepeatMode = RepeatMode.Absolute;
      else
        t.RepeatMode = RepeatMode.Relative;
    }

    /// <summary>
    /// The combined values are matched exactly first; any other mask is copied day by day, e.g.
    /// Monday|Friday gives Monday|Friday.
    /// </summary>
    static void ApplyWeekDays(Task t, WeekDays w)
    {
      if (w == WeekDays.EveryDay)
      {
        t.RepeatInterval = TimeUnit.Day;
        t.RepeatDaysOfWeek = DaysOfWeek.Nothing;
        return;
      }

      if (w == WeekDays.WeekendDays)
      {
        t.RepeatDaysOfWeek = DaysOfWeek.Saturday;
        t.RepeatDaysOfWeek |= DaysOfWeek.Sunday;
        return;
      }

      if (w == WeekDays.WorkDays)
      {
        t.RepeatDaysOfWeek = DaysOfWeek.Monday;
        t.RepeatDaysOfWeek |= DaysOfWeek.Tuesday;
        t.RepeatDaysOfWeek |= DaysOfWeek.Wednesday;
        t.RepeatDaysOfWeek |= DaysOfWeek.Thursday;
        t.RepeatDaysOfWeek |= DaysOfWeek.Friday;
        return;
      }

      t.RepeatDaysOfWeek = DaysOfWeek.Nothing;
      if ((w & WeekDays.Monday) == WeekDays.Monday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Monday;
      if ((w & WeekDays.Tuesday) == WeekDays.Tuesday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Tuesday;
      if ((w & WeekDays.Wednesday) == WeekDays.Wednesday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Wednesday;
      if ((w & WeekDays.Thursday) == WeekDays.Thursday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Thursday;
      if ((w & WeekDays.Friday) == WeekDays.Friday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Friday;
      if ((w & WeekDays.Saturday) == WeekDays.Saturday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Saturday;
      if ((w & WeekDays.Sunday) == WeekDays.Sunday)
        t.RepeatDaysOfWeek |= DaysOfWeek.Sunday;
    }

    /// <summary>
    /// Only Daily, Weekly and Monthly map directly; every other recurrence type falls through to
    /// Year.
    /// </summary>
    static TimeUnit ToTimeUnit(RecurrenceType rt)
    {
      switch (rt)
      {
        case RecurrenceType.Daily:
          return TimeUnit.Day;
        case RecurrenceType.Monthly:
          return TimeUnit.Month;
        case RecurrenceType.Weekly:
          return TimeUnit.Week;
        default:
          return TimeUnit.Year;
      }
    }
  }
}
