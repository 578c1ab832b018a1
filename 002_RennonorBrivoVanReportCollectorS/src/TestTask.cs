using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using System.Threading;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    /// <summary>
    /// Loads the task and starts TestThread on a separate thread; the DAOs here are created but not
    /// used.
    /// </summary>
    public class TestTask : AbstractTask
    {
        private TestThread testThread = null;


        public override void Work()
        {

            DataFactory df = DataFactory.CreateFactory();
            TaskDAO tDao = df.GetTaskDAO();
            ScheduleDAO sDao = df.GetScheduleDAO();
            CollectorGroupDAO cgDao = df.GetCollectorGroupDAO();
            CollectorDAO cDao = df.GetCollectorDAO();
            ReportPlugInManagement.DataEntity.Task task = tDao.GetTask(_TaskID);
            testThread = new TestThread();
            Thread t = new Thread(testThread.run);
            t.Start();
        }

        /// <summary>
        /// Does nothing if Work has not created the thread.
        /// </summary>
        public override void Stop()
        {
            if (testThread != null)
                testThread.RunFlag = false;
        }
    }
}
