/*
 * Computes when a scheduled task should next run from its Schedule and last run time, where
 * Constant.TaskStartTimeInial marks a task that has not run yet. Once schedules return their start
 * date at ScheduleTime, Day schedules add ScheduleInterval days, and Week schedules scan forward
 * day by day for a weekday named in ValidUnit. A result still in the past is fed back in as the
 * last run until it reaches the future.
 */
using System;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// TaskManage 完成任务的调度管理。
	/// </summary>
	public class ScheduleManage
	{	
		public static DateTime GetNextRunDate(Schedule schedule,DateTime lastRunTime)
		{
			DateTime nextRunDate=lastRunTime;
			if(schedule.ScheduleType==(int)EnumScheduleType.Once)
			{
				// Once returns directly and skips the past-date check below.
				string strNextRunTime=schedule.ScheduleStartDate.ToShortDateString() + " " + schedule.ScheduleTime;
				return Convert.ToDateTime(strNextRunTime);
			}
			if(schedule.ScheduleType==(int)EnumScheduleType.Day)
			{
				if(lastRunTime!=Constant.TaskStartTimeInial)
				{
					nextRunDate=lastRunTime.AddDays(schedule.ScheduleInterval);
				}
				else
				{
					string strStartTime=schedule.ScheduleTime;
					DateTime dtStartTime=Convert.ToDateTime(System.DateTime.Now.ToShortDateString()+ " " +strStartTime);
					if(dtStartTime>DateTime.Now)
					{
						nextRunDate=dtStartTime;
					}
					else
					{
						nextRunDate=dtStartTime.AddDays(1);
					}
				}
			}
			if(schedule.ScheduleType==(int)EnumScheduleType.Week)
			{
				DateTime dtCalculateTime = DateTime.Now;

				if(lastRunTime!=Constant.TaskStartTimeInial)
				{
					dtCalculateTime = lastRunTime.AddDays(1);
				}
				else
				{
					string strStartTime=schedule.ScheduleTime;
					DateTime dtStartTime=Convert.ToDateTime(System.DateTime.Now.ToShortDateString()+ " " +strStartTime);
					if(dtStartTime>DateTime.Now)
					{
						dtCalculateTime=dtStartTime;
					}
					else
					{
						dtCalculateTime=dtStartTime.AddDays(1);
					}
				}
				DateTime dtCandidate=dtCalculateTime;
				string strWeek="";
				int index=0;
				while(index<schedule.ScheduleInterval*7)
				{
					// For example, with the last run on Monday at 09:00 and ValidUnit naming
					// Friday, the scan starts Tuesday at 09:00 and stops at index 3, Friday at
					// 09:00, keeping the time of day.
					dtCandidate=dtCalculateTime.AddDays(index);
					strWeek=dtCandidate.DayOfWeek.ToString();
					if(schedule.ValidUnit.IndexOf(strWeek)>=0)
					{
						nextRunDate=dtCandidate;
						break ;
					}
					index=index+1;
				}
			}

			if(nextRunDate<DateTime.Now)
			{
				// A date that does not move past the last run (no valid weekday, an interval of 0)
				// gives no next run, as a never-run task has.
				if(nextRunDate<=lastRunTime)
				{
					return Constant.TaskStartTimeInial;
				}
				nextRunDate= GetNextRunDate(schedule,nextRunDate);
			}	

			return nextRunDate;
		}
	}
}
