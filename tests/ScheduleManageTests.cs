/*
 * Checks ScheduleManage.GetNextRunDate for daily, weekly and once schedules. No database is
 * needed, so this class is not in the Database collection. Times are built from DateTime.Now.
 * Daily and weekly results keep the last run's time of day, because whole days are added to the
 * last run instead of moving to ScheduleTime. Constant.TaskStartTimeInial stands both for the last
 * run of a task that never ran and for the result when there is no next run.
 */
using System;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    public class ScheduleManageTests
    {
        [Fact]
        public void DailyScheduleRunsIntervalDaysAfterLastRunAndSkipsMissedRuns()
        {
            Schedule schedule = new Schedule { ScheduleType = (int)EnumScheduleType.Day, ScheduleInterval = 2, ScheduleTime = "10:30:00" };
            DateTime lastRun = DateTime.Now.AddHours(-1);
            // With an interval of 2 and a last run an hour ago, the next run is exactly two days
            // later at the last run's time of day, not at 10:30.
            Assert.Equal(lastRun.AddDays(2), ScheduleManage.GetNextRunDate(schedule, lastRun));

            // A last run ten days ago gives the first run of the series that is still ahead.
            DateTime longAgo = DateTime.Now.AddDays(-10).AddMinutes(1);
            Assert.Equal(longAgo.AddDays(10), ScheduleManage.GetNextRunDate(schedule, longAgo));
        }

        [Fact]
        public void DailyScheduleNeverRunStartsAtItsTimeTodayOrTomorrow()
        {
            DateTime inOneHour = DateTime.Now.AddHours(1);
            Schedule schedule = new Schedule { ScheduleType = (int)EnumScheduleType.Day, ScheduleInterval = 1, ScheduleTime = inOneHour.ToString("HH:mm:ss") };
            // Passing TaskStartTimeInial as the last run means the task never ran, so the
            // schedule's own time of day decides.
            DateTime next = ScheduleManage.GetNextRunDate(schedule, Constant.TaskStartTimeInial);
            Assert.True(next > DateTime.Now);
            // ScheduleTime is an hour ahead, so the result is today at that time, or tomorrow if
            // the hour crosses midnight; that is why the upper bound is one day.
            Assert.True(next <= DateTime.Now.AddDays(1));
            Assert.Equal(inOneHour.ToString("HH:mm:ss"), next.ToString("HH:mm:ss"));
        }

        [Fact]
        public void WeeklyScheduleRunsOnTheNextChosenWeekday()
        {
            DateTime lastRun = DateTime.Now.AddMinutes(-5);
            // The day three days after the last run is the only chosen weekday, so with an
            // interval of 1 the result lands on that day and keeps the last run's time.
            DayOfWeek wanted = lastRun.AddDays(3).DayOfWeek;
            Schedule schedule = new Schedule { ScheduleType = (int)EnumScheduleType.Week, ScheduleInterval = 1, ScheduleTime = "08:00:00", ValidUnit = wanted.ToString() };
            Assert.Equal(lastRun.AddDays(3), ScheduleManage.GetNextRunDate(schedule, lastRun));
        }

        [Fact]
        public void ScheduleThatNeverMovesOnHasNoNextRun()
        {
            DateTime lastRun = DateTime.Now.AddHours(-1);
            Schedule noWeekday = new Schedule { ScheduleType = (int)EnumScheduleType.Week, ScheduleInterval = 1, ScheduleTime = "08:00:00", ValidUnit = "" };
            // An empty ValidUnit leaves no weekday to choose, so no next run is found.
            Assert.Equal(Constant.TaskStartTimeInial, ScheduleManage.GetNextRunDate(noWeekday, Constant.TaskStartTimeInial));
            Schedule everyZeroDays = new Schedule { ScheduleType = (int)EnumScheduleType.Day, ScheduleInterval = 0, ScheduleTime = "08:00:00" };
            // An interval of 0 never moves forward, so it also gives TaskStartTimeInial.
            Assert.Equal(Constant.TaskStartTimeInial, ScheduleManage.GetNextRunDate(everyZeroDays, lastRun));
        }

        [Fact]
        public void OnceScheduleRunsAtItsStartDateAndTime()
        {
            Schedule schedule = new Schedule { ScheduleType = (int)EnumScheduleType.Once, ScheduleStartDate = new DateTime(2030, 5, 6), ScheduleTime = "07:08:09" };
            // A once schedule joins ScheduleStartDate with ScheduleTime: 6 May 2030 plus 07:08:09.
            Assert.Equal(new DateTime(2030, 5, 6, 7, 8, 9), ScheduleManage.GetNextRunDate(schedule, Constant.TaskStartTimeInial));
        }
    }
}
