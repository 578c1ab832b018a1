/*
 * Runs as a Windows service that, on start and then every ten seconds, reads the task table and
 * decides which report tasks to launch or stop. Each pass first refreshes the custom-report
 * schedule at a configured interval in minutes. It then walks every task row, and collector and
 * schedule-batch tasks that are due and not already held in an in-memory table keyed by task ID
 * are started. Their start date, next run date and Running status are written back before the
 * job's Work is called. After that, any held task whose row now has Stop status is stopped and
 * dropped from the table. The timer handler and OnStop lock on the timer object so a timed pass
 * and shutdown do not overlap, and after a stop the next pass starts from an empty table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Timers;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using DataEntity = Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportCollectorService
{
    /// <summary>
    /// Windows service that polls the task table on each timer tick, starts tasks that are due and
    /// stops those the database marks Stop.
    /// </summary>
    public class CollectorService : ServiceBase
    {
        /// <summary>
        /// Elapsed runs Work on a pool thread. OnStart sets a 10-second interval and starts it.
        /// </summary>
        private System.Timers.Timer timer1;
        private IContainer components = null;
        /// <summary>
        /// 当前正在采集数据的任务列表
        /// </summary>
        private Hashtable serviceTaskList = new Hashtable();
        /// <summary>
        /// 是否需要停止采集
        /// </summary>
        private bool flagStop = false;


        public CollectorService()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            } 
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timer1 = new System.Timers.Timer();
            ((ISupportInitialize)(this.timer1)).BeginInit();
            this.timer1.Enabled = false;
            this.timer1.Elapsed += new ElapsedEventHandler(this.timer1_Elapsed);
            this.ServiceName = "Service1";
            ((ISupportInitialize)(this.timer1)).EndInit();
        }

        /// <summary>
        /// The first pass runs synchronously, before the timer starts, so the first tick comes ten
        /// seconds after that pass returns; this pass does not take the lock the timer handler
        /// uses.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            //基础工作设置 
            timer1.Interval = 10000;

            Work();
            timer1.Start();
        }


        /// <summary>
        /// 更新定制报告调度 
        /// </summary>
        private void UpdateBrivoVanScheduleBatchTask()
        {
            try
            {
                // A missing setting gives null, which Convert.ToInt32 turns into 0, so the refresh
                // then runs on every pass; a non-numeric value throws and is logged by the catch
                // below.
                int UpdateTaskMinutes = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["BrivoVanScheduleBatchUpdateTask.Minutes"]);
                // Example: with an interval of 30 and a last refresh at 09:00, the first pass
                // after 09:30 refreshes again.
                if (BrivoVanScheduleBatchUpdateTask.lastUpdateTime.AddMinutes(UpdateTaskMinutes) < DateTime.Now)
                {
                    // The time is stored before Work runs, so a refresh that throws still waits
                    // the full interval before it is tried again.
                    BrivoVanScheduleBatchUpdateTask.lastUpdateTime = DateTime.Now;
                    BrivoVanScheduleBatchUpdateTask manageTask = new BrivoVanScheduleBatchUpdateTask();
                    manageTask.Work();
                }
            }
            catch (Exception ex)
            {
                EventManage.WriteLog(EnumEventType.BusinessLog, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorService.UpdateBrivoVanScheduleBatchTask()", ex.Message + ex.StackTrace);
            }
             
        }

        private void Work()
        {
            // When the check returns false the whole pass is skipped, including the refresh and
            // the cleanup of stopped tasks.
            if (!JudgeReportPlugin.JudgeReportDatabase()) return;

            #region 更新定制报告调度
            UpdateBrivoVanScheduleBatchTask();
            #endregion


            //允许进行任务调度
            if (flagStop)
            {
                // flagStop is set only by OnStop, which has already stopped every held task, so
                // the old table is dropped and each task is judged afresh from its row.
                this.serviceTaskList = new Hashtable();
                flagStop = false;
            }

            try
            {
                // One factory per pass supplies the four DAOs used for the rest of the pass.
                DataFactory dataFactory = DataFactory.CreateFactory();

                TaskDAO taskDAO = dataFactory.GetTaskDAO();
                ScheduleDAO scheduleDAO = dataFactory.GetScheduleDAO();
                CollectorGroupDAO collectorGroupDAO = dataFactory.GetCollectorGroupDAO();
                CollectorDAO collectorDAO = dataFactory.GetCollectorDAO();

                #region 采集任务
                DataSet ds = taskDAO.GetDataSet("");
                DataTable dtAllTask = ds.Tables[0];

                if (dtAllTask != null && dtAllTask.Rows.Count > 0)
                {
                    for (int i = 0; i < dtAllTask.Rows.Count; i++)
                    {
                        long taskID = Convert.ToInt64(dtAllTask.Rows[i]["TaskID"]);
                        long collectorGroupID = Convert.ToInt64(dtAllTask.Rows[i]["CollectorGroupID"]);
                        long scheduleID = Convert.ToInt64(dtAllTask.Rows[i]["ScheduleID"]);
                        int taskStatus = Convert.ToInt32(dtAllTask.Rows[i]["TaskStatus"]);

                        bool flagIsRun = false; //是否需要做变更 
                        bool flagTimeOut = false;

                        //尚未执行，且调度策略已执行完毕，或者 调度策略相同
                        if (!serviceTaskList.ContainsKey(taskID))
                        {

                            // Only tasks not yet held are reloaded as entities, so they can be
                            // changed and written back with Update; held tasks cost no further
                            // reads here.
                            DataEntity.Task task = taskDAO.GetTask(taskID);
                            DataEntity.Schedule schedule = scheduleDAO.GetSchedule(scheduleID);

                            if (task.TaskType == (int)EnumTaskType.CollectorTask)                       
                            {   //采集任务

                                if (schedule.ScheduleType == (int)EnumScheduleType.Once)                       
                                {   //单次执行 
                                    // A start date equal to the TaskStartTimeInial sentinel means
                                    // the one-off task has never started; it starts on the first
                                    // pass at or after its next run date.
                                    if (task.TaskStartDate == Constant.TaskStartTimeInial
                                           && task.TaskNextRunDate <= DateTime.Now)
                                    {
                                        task.TaskStartDate = DateTime.Now;
                                        task.TaskStatus = (int)EnumTaskStatus.Running;
                                        taskDAO.Update(task);
                                        flagIsRun = true;
                                    }
                                    else if (task.TaskStartDate <= DateTime.Now && task.TaskStartDate != Constant.TaskStartTimeInial)
                                    {
                                        #region 设置超时任务过期
                                        DataEntity.CollectorGroup collectorGroup = collectorGroupDAO.GetCollectorGroup(task.CollectorGroupID);
                                        // A one-off task that has started but is not held is
                                        // started again only while its start plus the group's
                                        // Duration in seconds is still ahead. Example: with a
                                        // start at 10:00 and a Duration of 600, a pass at 10:05
                                        // resumes it and one at 10:11 leaves it alone. Its row is
                                        // not updated in this case.
                                        if (task.TaskStartDate.AddSeconds(collectorGroup.Duration) > DateTime.Now)
                                        {
                                            flagIsRun = true;
                                            flagTimeOut = true;
                                        }

                                        #endregion
                                    }

                                }
                                else
                                {   //定时执行
                                    DateTime dt = Constant.TaskStartTimeInial;

                                    //1.修改调度策略
                                    if (task.TaskNextRunDate == Constant.TaskStartTimeInial)
                                    {
                                        // A periodic task with no next run date only gets its
                                        // first date saved in this pass and is skipped; it can
                                        // start on a later pass.
                                        dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);

                                        task.TaskNextRunDate = dt;
                                        taskDAO.Update(task);
                                        continue;
                                    }
                                    else if (task.TaskNextRunDate <= DateTime.Now)
                                    {
                                        dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);
                                        // GetNextRunDate already returns a date after now, so after
                                        // a downtime the start is the first missed run. For a daily
                                        // schedule with a next run on Monday 08:00 and a pass on
                                        // Wednesday 10:30, the start is Monday 08:00 and the next
                                        // run Thursday 08:00.
                                        while (dt <= DateTime.Now)
                                        {
                                            task.TaskNextRunDate = dt;
                                            dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);
                                        }

                                        //2.采集调度时间已到 
                                        task.TaskStartDate = task.TaskNextRunDate;
                                        // The due run becomes the start date and dt, which after
                                        // the loop is later than now, the next run date; both are
                                        // saved with Running status before the job starts.
                                        task.TaskNextRunDate = dt;

                                        task.TaskStatus = (int)EnumTaskStatus.Running;
                                        taskDAO.Update(task);
                                        flagIsRun = true;
                                    }
                                    else if (task.TaskStartDate <= DateTime.Now && task.TaskStartDate != Constant.TaskStartTimeInial)
                                    {
                                        #region 设置超时任务过期
                                        DataEntity.CollectorGroup collectorGroup = collectorGroupDAO.GetCollectorGroup(task.CollectorGroupID);
                                        // The same Duration window as for one-off tasks applies
                                        // when a started periodic task is not yet due again.
                                        if (task.TaskStartDate.AddSeconds(collectorGroup.Duration) > DateTime.Now)
                                        {
                                            flagIsRun = true;
                                            flagTimeOut = true;
                                        }

                                        #endregion


                                    }
                                }

                            }
                            else if (task.TaskType == (int)EnumTaskType.BrivoVanScheduleBatch)
                            {   //定制报告调度
                                // Schedule-batch tasks follow the collector rules except that
                                // there is no Duration check, so a batch task that has started and
                                // is not held is not resumed.
                                if (schedule.ScheduleType == (int)EnumScheduleType.Once)
                                {   //单次执行 
                                    if (task.TaskStartDate == Constant.TaskStartTimeInial
                                           && task.TaskNextRunDate <= DateTime.Now)
                                    {
                                        task.TaskStartDate = DateTime.Now;
                                        task.TaskStatus = (int)EnumTaskStatus.Running;
                                        taskDAO.Update(task);
                                        flagIsRun = true;
                                    }

                                }
                                else
                                {   //定时执行
                                    DateTime dt = Constant.TaskStartTimeInial;

                                    //1.修改调度策略
                                    if (task.TaskNextRunDate == Constant.TaskStartTimeInial)
                                    {
                                        dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);

                                        task.TaskNextRunDate = dt;
                                        taskDAO.Update(task);
                                        continue;
                                    }
                                    else if (task.TaskNextRunDate <= DateTime.Now)
                                    {
                                        dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);
                                        while (dt <= DateTime.Now)
                                        {
                                            task.TaskNextRunDate = dt;
                                            dt = ScheduleManage.GetNextRunDate(schedule, task.TaskNextRunDate);
                                        }

                                        //2.采集调度时间已到 
                                        task.TaskStartDate = task.TaskNextRunDate;
                                        task.TaskNextRunDate = dt;

                                        task.TaskStatus = (int)EnumTaskStatus.Running;
                                        taskDAO.Update(task);
                                        flagIsRun = true;
                                    }
                                }

                            }
                            else
                            {   //其他报表
                            }

                            // Tasks of other types never set flagIsRun, so they are neither
                            // started nor held.
                            if (flagIsRun)
                            {
                                #region 执行动作
                                AbstractTask JobTask = null;

                                switch (task.TaskType)
                                {
                                    case (int)EnumTaskType.CollectorTask:
                                        JobTask = new CollectorTask();
                                        break;
                                    case (int)EnumTaskType.BrivoVanScheduleBatch:
                                        JobTask = new BrivoVanScheduleBatchTask();
                                        break;
                                }


                                // JobTask is not null here, because flagIsRun is only set in the
                                // Collector and BrivoVanScheduleBatch branches.
                                JobTask.TaskID = taskID;
                                if (flagTimeOut)
                                {
                                    // TaskMemo is set to the text "True" only for a resumed task.
                                    JobTask.TaskMemo = flagTimeOut.ToString();
                                }
                                // Listed before Work, so if Work throws the task stays listed and
                                // is not restarted until its row reaches Stop.
                                serviceTaskList.Add(taskID, JobTask);
                                JobTask.Work();
                                

                                #endregion
                            }
                        }
                        
                    }
                }
                #endregion

                #region 清除执行结束的任务
                // This runs after the scheduling loop, so a task started in this pass whose row
                // already has Stop status is stopped in the same pass.
                if (this.serviceTaskList != null && this.serviceTaskList.Count > 0)
                {
                    // A listed task is only stopped and removed once its database row has status
                    // Stop.
                    DataSet dsNew = taskDAO.GetDataSet(" TaskStatus = " + (int)EnumTaskStatus.Stop);
                    DataTable dtNewAllTask = dsNew.Tables[0];
                    // IDs are gathered first and removed after the foreach, because a Hashtable
                    // cannot be changed while it is being enumerated.
                    long[] taskIDList = new long[this.serviceTaskList.Count];
                    int taskIDCount = 0;

                    foreach (DictionaryEntry de in this.serviceTaskList)
                    {
                        long taskID = Convert.ToInt32(de.Key);
                        AbstractTask task = (AbstractTask)de.Value;

                        DataRow[] drTemp = dtNewAllTask.Select("TaskID = " + taskID);
                        // Requires exactly one Stop row for the ID.
                        if (drTemp.Length == 1)
                        {
                            task.Stop();
                            taskIDList[taskIDCount] = taskID;
                            taskIDCount++;
                        }
                    }

                    if (taskIDCount > 0)
                    {
                        for (int i = 0; i < taskIDCount; i++)
                        {
                            this.serviceTaskList.Remove(taskIDList[i]);
                        }
                    }

                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure ends the pass and is logged; tasks started earlier in the pass stay
                // started and held, and the cleanup of stopped tasks waits for the next pass.
                EventManage.WriteLog(EnumEventType.BusinessLog, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorService.Work()", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each held task is stopped, but the table itself is left in place; flagStop makes the
        /// next Work replace it.
        /// </summary>
        protected override void OnStop()
        {
            // Waits for a running pass, so the list is not changed while it is enumerated.
            lock (timer1)
            {
                flagStop = true;
                // Stopping the timer disables it, so a tick raised just before this finds Enabled
                // false and skips Work.
                timer1.Stop();
                if (this.serviceTaskList != null && this.serviceTaskList.Count > 0)
                {
                    foreach (DictionaryEntry de in this.serviceTaskList)
                    {
                        AbstractTask task = (AbstractTask)de.Value;
                        task.Stop();
                    }
                }
            }
        }


        private void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            // One pass at a time: a tick that comes while a pass or OnStop runs is skipped, and
            // so is one that was raised before OnStop stopped the timer.
            if (!System.Threading.Monitor.TryEnter(timer1)) return;
            try
            {
                if (timer1.Enabled) Work();
            }
            finally
            {
                System.Threading.Monitor.Exit(timer1);
            }
        }

    }
}
