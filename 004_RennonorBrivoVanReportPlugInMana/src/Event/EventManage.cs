/*
 * Writes system event log entries through whichever data model the EnumDataModel app setting
 * selects. The two convenience overloads build a SystemEventLog, stamp EventTime with the local
 * DateTime.Now, and pass it to the overload that takes the entity. The shortest overload fills the
 * user name, source IP and both memos with empty strings. Logging is best effort: every failure is
 * swallowed, so callers never see an exception from it.
 */
using System;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Event
{
	/// <summary>
	/// Summary description for EventManage.
	/// </summary>
	public class EventManage
	{
        /// <summary>
        /// Write syslog
        /// </summary>
        /// <param name="systemEventLog"></param>
        public static void WriteLog(SystemEventLog systemEventLog)
        {
            // Factory creation, DAO lookup and the insert all sit inside the try, so a
            // configuration or database error is silent and the caller carries on.
            try
            {
                DataFactory factory = DataFactory.CreateFactory();
                SystemEventLogDAO systemEventLogDAO = factory.GetSystemEventLogDAO();
                systemEventLogDAO.Add(systemEventLog);
            }
            catch
            {
                //nothing，do nothing
            }
        }
        /// <summary>
        /// Write Log
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventSeverity"></param>
        /// <param name="eventModule"></param>
        /// <param name="eventDesc"></param>
        /// <param name="userName"></param>
        /// <param name="sourceIP"></param>
        /// <param name="memo1"></param>
        /// <param name="memo2"></param>
        public static void WriteLog( EnumEventType eventType, 
                                     EnumEventSeverity eventSeverity,  
                                     string eventModule,  
                                     string eventDesc,  
                                     string userName,  
                                     string sourceIP,  
                                     string memo1,
                                     string memo2
                                   )
        {
            SystemEventLog systemEventLog = new SystemEventLog();
            // Both enums are stored as their int values.
            systemEventLog.EventType = (int)eventType;
            systemEventLog.EventSeverity = (int)eventSeverity;
            // This is the local time of the call, taken before the row is written.
            systemEventLog.EventTime = DateTime.Now;
            systemEventLog.EventModule = eventModule;
            systemEventLog.EventDesc = eventDesc;
            systemEventLog.UserName = userName;
            systemEventLog.SourceIP = sourceIP;
            systemEventLog.Memo1 = memo1;
            systemEventLog.Memo2 = memo2;
            WriteLog(systemEventLog);
        }
        /// <summary>
        /// Write Log
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventSeverity"></param>
        /// <param name="eventModule"></param>
        /// <param name="eventDesc"></param>
        public static void WriteLog(EnumEventType eventType, EnumEventSeverity eventSeverity, string eventModule, string eventDesc)
        { 
            // Empty strings, not nulls, are passed for the optional fields.
            WriteLog(eventType, eventSeverity, eventModule, eventDesc, "", "", "", "");
        }
	}
}
