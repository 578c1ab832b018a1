using System;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Configuration;
namespace Rennonor.BrivoVan.ReportCollectorService
{
	public class BrivoVanScheduleBatchUpdateTask:AbstractTask
	{
		private BrivoVanScheduleBatchUpdateThread brivoVanScheduleBatchUpdateThread=null;
		public static DateTime lastUpdateTime=DateTime.Now;

		public BrivoVanScheduleBatchUpdateTask()
		{
		}

		public override void Work()
		{			
			try
			{
				// Port and address come from the same setting keys that BrivoVanScheduleBatchTask
				// reads, so both tasks send to one server. If IPAddress.Parse throws on a missing
				// or malformed address, the catch below logs it.
				string PortStr=ConfigurationSettings.AppSettings["BrivoVanScheduleBatchTask.port"];
				int port=Convert.ToInt32(PortStr);
				string ipAddressStr=ConfigurationSettings.AppSettings["BrivoVanScheduleBatchTask.IPAddress"];
				IPAddress ipAddress=IPAddress.Parse(ipAddressStr);

				brivoVanScheduleBatchUpdateThread=new BrivoVanScheduleBatchUpdateThread(port,ipAddress);
				// run executes on its own thread, so Work returns without waiting for the send.
				Thread thread=new Thread(new ThreadStart(brivoVanScheduleBatchUpdateThread.run));
				thread.Start();				
			}
			catch(Exception e)
			{
				EventManage.WriteLog(EnumEventType.EventTypeSoftware,
					EnumEventSeverity.Error,
					"Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchUpdateThread.Work()",
					e.Message+e.StackTrace);
			}
		}

		public override void Stop()
		{
			// Stop only clears RunFlag. After a failed Work there is no thread to signal.
			if(brivoVanScheduleBatchUpdateThread!=null)
				brivoVanScheduleBatchUpdateThread.RunFlag=false;
		}
	
	}
}
