/*
 * Polls an SNMP v1 agent for every OID configured for one collector and stores each returned value
 * as a CollectData row. At the start of run, InitData resolves the agent address from the cached
 * device table, takes the community from the collector and builds the OID map. The poll then
 * repeats every TimeInterval seconds until RunFlag is cleared or the task's Duration since its
 * start date has passed; in the second case the task and the collector are saved as stopped. A
 * failed poll is logged and the loop goes on, while a failure before the loop ends the thread.
 */
using System;
using System.Data;
using SnmpSharpNet;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using System.Collections;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Cache;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    public class CollectorThread : AbstractThread
    {
        private string _IpAddress;
        private string _Community;
        private int _Port;
        private int _Timeout;
        private int _Retry;
        private Collector _Collector;
        private DateTime startTime;
        /// <summary>
        /// Maps each OID string sent in the request to its OIDID. When the collector has ports,
        /// every key carries a "." and port suffix, so replies can be matched by their exact OID.
        /// </summary>
        private Hashtable _OidList = new Hashtable();
        private bool _RunFlag = true;
        private long _Duration;
        private long _TaskID;

        /// <summary>
        /// The IP address, community and start time are not set here; InitData fills them when run
        /// begins.
        /// </summary>
        public CollectorThread(Collector collector, long duration, long taskID, int port, int timeout, int retry)
        {
            _Collector = collector;
            _Port = port;
            _Timeout = timeout;
            _Retry = retry;
            _Duration = duration;
            _TaskID = taskID;
        }


        public bool RunFlag
        {
            get { return _RunFlag; }
            set { _RunFlag = value; }
        }

        /// <summary>
        /// Any exception here is logged and swallowed, so fields keep their earlier values (the OID
        /// map stays empty on the first call) and run still goes on to poll.
        /// </summary>
        private void InitData()
        {
            try
            {
                DataFactory df = DataFactory.CreateFactory();
                TaskDAO tDao = df.GetTaskDAO();
                ReportPlugInManagement.DataEntity.Task task = tDao.GetTask(_TaskID);
                startTime = task.TaskStartDate;
                DataTable deviceTable = (DataTable)SystemCache.Get(SystemCacheKey.Interface1Key);
                DataRow[] drrs = deviceTable.Select("DeviceID = " + _Collector.DeviceID);
                // If no device row matches, _IpAddress keeps its earlier value.
                if (drrs.Length > 0)
                {
                    _IpAddress = drrs[0]["IPAddr"].ToString();
                }
                _Community = _Collector.GetComm;
                Hashtable tempOidList = new Hashtable();
                string[] portList = new string[1];
                int sizeOfList = 1;
                if (_Collector.PortID.Length > 0)
                {
                    portList = _Collector.PortID.Split(',');
                    sizeOfList = portList.Length;

                }

                CollectOIDThresholdDAO cDao = df.GetCollectOIDThresholdDAO();
                DataSet ds = cDao.GetDataSet("CollectorID = " + _Collector.CollectorID);
                int dsCount = ds.Tables[0].Rows.Count;
                DataTable oidTable = (DataTable)SystemCache.Get(SystemCacheKey.CollectOIDInfomationKey);
                for (int i = 0; i < dsCount; i++)
                {
                    long oidID = System.Convert.ToInt64(ds.Tables[0].Rows[i]["OIDID"]);
                    DataRow[] oidRow = oidTable.Select("ID = " + oidID);
                    // oidRow[0] throws if the cached OID table has no row with this ID, which
                    // aborts the whole map.
                    string OID = oidRow[0]["OID"].ToString();
                    if (_Collector.PortID.Length == 0)
                    {
                        tempOidList.Add(OID, oidID);
                    }
                    else
                    {
                        for (int t = 0; t < sizeOfList; t++)
                        {
                            // Hashtable.Add throws on a duplicate key, such as a port listed
                            // twice, so the whole map is discarded.
                            tempOidList.Add(OID + "." + portList[t], oidID);
                        }
                    }
                }
                // The map is replaced only after every row has been added, so a failure part way
                // never leaves a half-built map.
                _OidList = tempOidList;
            }
            catch (Exception e)
            {
                EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorThread.InitData()", e.Message + e.StackTrace);
            }
        }


        public override void run()
        {
            try
            {
                DataFactory df = DataFactory.CreateFactory();
                CollectDataDAO cDao = df.GetCollectDataDAO();
                InitData();
                OctetString community = new OctetString(_Community);
                AgentParameters param = new AgentParameters(community);
                param.Version = SnmpVersion.Ver1;
                IpAddress agent = new IpAddress(_IpAddress);
                Pdu pdu = new Pdu(PduType.Get);
                // The request PDU is built once and reused for every poll. The Hashtable's order
                // doesn't matter, because replies are matched by OID, not by position.
                foreach (DictionaryEntry de in _OidList)
                {
                    pdu.VbList.Add(de.Key.ToString());
                }

                while (_RunFlag)
                {
                    // With a start date of 10:00:00 and a Duration of 3600, the loop ends at the
                    // first check after 11:00:00. The check comes only after each sleep, so the
                    // stop can come up to one interval plus one poll late.
                    if (startTime.AddSeconds(_Duration) < DateTime.Now)
                    {
                        _RunFlag = false;
                        TaskDAO tDao = df.GetTaskDAO();
                        CollectorDAO colDao = df.GetCollectorDAO();
                        ReportPlugInManagement.DataEntity.Task task = tDao.GetTask(_TaskID);
                        task.TaskStatus = (int)EnumTaskStatus.Stop;
                        tDao.Update(task);
                        _Collector.CollectorStatus = (int)EnumCollectorStatus.Stop;
                        colDao.Update(_Collector);
                        break;
                    }

                    // The status is checked only on the in-memory collector object, which is set
                    // back to Running and saved whenever it reads otherwise.
                    if (_Collector.CollectorStatus != (int)EnumCollectorStatus.Running)
                    {
                        CollectorDAO colDao = df.GetCollectorDAO();
                        _Collector.CollectorStatus = (int)EnumCollectorStatus.Running;
                        colDao.Update(_Collector);
                    }
                    UdpTarget target = null;
                    try
                    {
                        // A new UDP target is opened for each poll and closed after it, also when
                        // the poll throws.
                        target = new UdpTarget((System.Net.IPAddress)agent, _Port, _Timeout, _Retry);

                        SnmpV1Packet result = (SnmpV1Packet)target.Request(pdu, param);
                        if (result != null)
                        {
                            // A reply with a nonzero error status is only written to the console,
                            // and nothing is stored for that poll.
                            if (result.Pdu.ErrorStatus != 0)
                            {
                                Console.WriteLine("Error in SNMP reply. Error {0} index {1}",
                                    result.Pdu.ErrorStatus,
                                    result.Pdu.ErrorIndex);
                            }
                            else
                            {

                                DataTable tempTable = (DataTable)SystemCache.Get(SystemCacheKey.CollectOIDInfomationKey);
                                for (int i = 0; i < result.Pdu.VbList.Count; i++)
                                {
                                    CollectData cd = new CollectData();
                                    cd.CollectorID = _Collector.CollectorID;
                                    // A value that does not parse as a number throws here. Rows
                                    // already added in this poll stay, the rest are skipped, and
                                    // the catch below logs the error.
                                    cd.CollectDataValue = System.Convert.ToSingle(result.Pdu.VbList[i].Value.ToString());
                                    cd.CycleAmout = _Collector.CycleAmout;
                                    cd.CollectTime = System.DateTime.Now;
                                    cd.DeviceID = _Collector.DeviceID;
                                    if (_Collector.PortID.Length == 0)
                                    {
                                        cd.PortID = 0;
                                        string tempOID = result.Pdu.VbList[i].Oid.ToString();
                                        // An OID missing from the map gives a null lookup, which
                                        // Convert.ToInt64 turns into OIDID 0.
                                        cd.OIDID = System.Convert.ToInt64(_OidList[tempOID]);
                                        cDao.Add(cd);
                                    }
                                    else
                                    {
                                        string tempOID = result.Pdu.VbList[i].Oid.ToString();
                                        int lastIndex = tempOID.LastIndexOf('.');
                                        cd.PortID = System.Convert.ToInt64(tempOID.Substring(lastIndex + 1));
                                        cd.OIDID = System.Convert.ToInt64(_OidList[tempOID]);
                                        cDao.Add(cd);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Console.WriteLine("No response received from SNMP agent.");
                        }
                    }
                    catch (Exception e)
                    {
                        EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorThread.run().SNMP", e.Message + e.StackTrace);
                    }
                    finally
                    {
                        if (target != null)
                            target.Close();
                    }
                    // A TimeInterval of 30 sleeps 30000 ms, and a RunFlag cleared by Stop is
                    // noticed only after this sleep.
                    System.Threading.Thread.Sleep(_Collector.TimeInterval * 1000);
                }

            }
            catch (Exception e)
            {
                // This is reached only by exceptions outside a single poll, such as building the
                // community, the agent address or the request, and the thread then ends without
                // marking the task stopped.
                EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.CollectorThread.run()", e.Message + e.StackTrace);
            }
        }
    }
}
