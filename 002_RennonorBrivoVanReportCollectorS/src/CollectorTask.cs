/*
 * Starts SNMP collection for a task. Work finds the first collector of the task's collector group,
 * marks it Running, sets its cycle number, saves it and hands it to a new CollectorThread that
 * runs for the group's Duration. Stop only clears that thread's RunFlag. Failures in Work are
 * logged, not thrown, and then no thread starts.
 */
using System;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    public class CollectorTask : AbstractTask
    {
        private CollectorThread collectorThread = null;

        public override void Work()
        {

            try
            {
                DataFactory df = DataFactory.CreateFactory();
                TaskDAO tDao = df.GetTaskDAO();
                CollectorGroupDAO cgDao = df.GetCollectorGroupDAO();
                CollectorDAO cDao = df.GetCollectorDAO();
                ReportPlugInManagement.DataEntity.Task task = tDao.GetTask(_TaskID);
                long cGroupID = task.CollectorGroupID;
                DataSet ds = cDao.GetDataSet(" CollectorGroupID = " + cGroupID);
                // Rows[0] throws when the group has no collector, and the catch below logs this.
                long collectorID = System.Convert.ToInt64(ds.Tables[0].Rows[0]["CollectorID"]);
                ReportPlugInManagement.DataEntity.CollectorGroup cg = cgDao.GetCollectorGroup(cGroupID);
                ReportPlugInManagement.DataEntity.Collector collector = cDao.GetCollector(collectorID);
                collector.CollectorStatus = (int)EnumCollectorStatus.Running;
                // A run with an empty memo advances the cycle number, so 4 becomes 5. With a memo
                // the number is kept, except that 0 is raised to 1, so a first run with a memo
                // still gets cycle 1.
                if (TaskMemo.Length <= 0)
                {
                    collector.CycleAmout = collector.CycleAmout + 1;
                }
                if (collector.CycleAmout == 0)
                {
                    collector.CycleAmout = 1;
                }
                cDao.Update(collector);
                // The same collector object is passed on, so the thread starts with the Running
                // status and cycle number just saved. The values 161, 2000 and 1 are its port,
                // timeout and retry count.
                collectorThread = new CollectorThread(collector, cg.Duration, _TaskID, 161, 2000, 1);
                collectorThread.start();
                Status = collectorThread.RunFlag.ToString();
            }
            catch (Exception e)
            {
                EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorTask.Work()", e.Message + e.StackTrace);
            }
        }

        public override void Stop()
        {
            if (collectorThread != null)
            {
                // The thread sees this only at its next loop check, after the current poll and
                // sleep finish.
                collectorThread.RunFlag = false;
                Status = collectorThread.RunFlag.ToString();
            }
        }
    }
}
