/*
 * Process entry point that hands a single CollectorService instance to the service control manager
 * through ServiceBase.Run.
 */
using System.ServiceProcess;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    static class Program
    {

        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] 
			{ 
				new CollectorService() 
			}; 
            ServiceBase.Run(ServicesToRun); 
        }        
    }
}
