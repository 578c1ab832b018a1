using System;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using System.Threading;
using System.Configuration;
namespace Rennonor.BrivoVan.ReportCollectorService
{
	public class BrivoVanScheduleBatchTask:AbstractTask
	{
		private BrivoVanScheduleBatchThread brivoVanScheduleBatchThread=null;
		public BrivoVanScheduleBatchTask()
		{
		}

		public override void Work()
		{
			
			try
			{
				DataFactory factory=DataFactory.CreateFactory();
				TaskDAO taskDAO=factory.GetTaskDAO();

				Task t=taskDAO.GetTask(_TaskID);				

				// These setting keys are shared with BrivoVanScheduleBatchUpdateTask, so both tasks
				// target the same endpoint.
				string PortStr=ConfigurationSettings.AppSettings["BrivoVanScheduleBatchTask.port"];
				int port=Convert.ToInt32(PortStr);
				string ipAddressStr=ConfigurationSettings.AppSettings["BrivoVanScheduleBatchTask.IPAddress"];
				System.Net.IPAddress ipAddress=System.Net.IPAddress.Parse(ipAddressStr);

				// The thread receives this task's _TaskID along with the configured endpoint.
				brivoVanScheduleBatchThread=new BrivoVanScheduleBatchThread(_TaskID,port,ipAddress);
				// run executes on a separate thread, so Work returns at once. Setting or parse
				// errors above are logged by the catch.
				Thread thread=new Thread(new ThreadStart(brivoVanScheduleBatchThread.run));
				thread.Start();
				
			}
			catch(Exception e)
			{
				EventManage.WriteLog(EnumEventType.EventTypeSoftware,
					EnumEventSeverity.Error,
					"Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchTask.Work()",
					e.Message+e.StackTrace);
			}

		}

		public override void Stop()
		{
			// Stop only signals through RunFlag: a thread that has not sent yet sends nothing. After
			// a failed Work there is no thread to signal.
			if(brivoVanScheduleBatchThread!=null)
				brivoVanScheduleBatchThread.RunFlag=false;
		}
	}
}
