/*
 * Sends one batch request for a task to a TCP server. run loads the task and takes its
 * ApplicationPara as the payload, then frames it, encrypts it with a fixed key, sends it and waits
 * for a reply. The endpoint and task ID come from the constructor, and RunFlag is checked once,
 * before the socket is created. Socket errors and every other exception are logged, not rethrown,
 * and they end the run.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
namespace Rennonor.BrivoVan.ReportCollectorService
{
    public class BrivoVanScheduleBatchThread : AbstractThread
    {
        private bool _RunFlag = true;
        private IPAddress _IpAddress;
        private int _Port;
        private long _TaskID;

        public BrivoVanScheduleBatchThread(long taskID, int port, IPAddress ipAddress)
        {
            _TaskID = taskID;
            _Port = port;
            _IpAddress = ipAddress;
        }

        public bool RunFlag
        {
            get { return _RunFlag; }
            set { _RunFlag = value; }
        }

        public override void run()
        {
            try
            {
                // The task is read when the thread runs, not when it is constructed, so the
                // payload is whatever ApplicationPara holds at that moment.
                DataFactory df = DataFactory.CreateFactory();
                TaskDAO taskDAO = df.GetTaskDAO();
                Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Task task = taskDAO.GetTask(_TaskID);
                string applicationPara = task.ApplicationPara;
                // Stop before the send ends the run without sending.
                if (!_RunFlag) return;
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint serverEndPoint = new IPEndPoint(_IpAddress, _Port);
                try
                {
                    socket.Connect(serverEndPoint);
                    string protocol = "<protocol-key>";
                    string endFlag = "101  101  ";
                    byte[] sData;
                    byte[] rData = new byte[1024];

                    byte[] key = System.Text.Encoding.ASCII.GetBytes(protocol);
                    char action = System.Convert.ToChar(0x01);
                    // The payload length travels as a single character, and Latin-1 encodes each
                    // character up to 255 as one byte; for 300 the character becomes '?'.
                    char length = System.Convert.ToChar(applicationPara.Length);
                    // The frame is the fixed marker, action code 1, the length character, then the
                    // payload; for ApplicationPara "ABC" this is 10 + 1 + 1 + 3 = 15 characters,
                    // so 15 bytes go to the cipher. A payload over 65535 characters makes
                    // Convert.ToChar throw before this point, and the outer handler logs it.
                    string data = endFlag + action + length + applicationPara;
                    sData = Crypt.EnCrypt(System.Text.Encoding.GetEncoding(28591).GetBytes(data), key);
                    socket.Send(sData);
                    // This blocks until the server sends data or closes the connection, and reads
                    // at most 1024 bytes.
                    socket.Receive(rData);
                }
                catch (SocketException se)
                {
                    EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchThread.run()", se.Message + se.StackTrace);
                    // The finally block still runs after this return, so the socket is closed on a
                    // failed connect as well.
                    return;
                }
                finally
                {
                    // A socket whose Connect failed is not connected, so only Close runs for it.
                    if (socket.Connected)
                        socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions other than SocketException end up here, including those from the task
                // lookup, the length conversion and the encryption.
                EventManage.WriteLog(EnumEventType.Debug, EnumEventSeverity.Error, "Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchThread.run()", ex.Message + ex.StackTrace);
            }
        }
    }
}
