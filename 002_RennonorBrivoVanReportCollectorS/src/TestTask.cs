using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using System.Threading;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    /// <summary>
    /// Loads the task, which it does not use, and starts TestThread on a separate thread.
    /// </summary>
    public class TestTask : AbstractTask
    {
        private TestThread testThread = null;


        public override void Work()
        {

            DataFactory df = DataFactory.CreateFactory();
            TaskDAO tDao = df.GetTaskDAO();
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
