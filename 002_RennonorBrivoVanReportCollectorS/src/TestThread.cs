/*
 * Launches an external executable from a fixed working directory and ends as soon as the process
 * has started. A failure to start it is logged rather than thrown.
 */
using System;
using System.Diagnostics;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    public class TestThread : AbstractThread
    {
        private bool _RunFlag = true;

        public bool RunFlag
        {
            get { return _RunFlag; }
            set { _RunFlag = value; }
        }


        public override void run()
        {
            ProcessStartInfo psInfo = new ProcessStartInfo();
            psInfo.FileName = "TestApplication.exe";
            psInfo.Arguments = "";
            psInfo.WorkingDirectory = @"D:\Project\VS2008\TestApplication\bin\Debug";

            try
            {
                // The Process handle is released at once, so nothing waits for the process or ends it.
                using (Process p = Process.Start(psInfo)) { }
            }
            catch (Exception e)
            {
                EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.TestThread.run()", e.Message + e.StackTrace);
            }
        }
    }
}
