/*
 * Checks the commands that the batch-schedule threads send over TCP. AddBatchTask first writes a
 * Once schedule and a batch task into the shared database so that a thread can load the task by
 * its ID. Exchange then catches the one message on a loopback listener, answers it and decrypts it
 * for comparison. Other tests show that an early Stop or a cleared RunFlag sends nothing, and that
 * a failed connection is logged while the service goes on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Rennonor.BrivoVan.ReportCollectorService;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    /// <summary>The commands that batch-schedule tasks send to the host's scheduler.</summary>
    [Collection("Database")]
    public class BatchScheduleTests
    {
        private readonly DataFactory factory = DataFactory.CreateFactory();
        public BatchScheduleTests(DatabaseFixture database) { }

        [Fact]
        public void StartCommandCarriesTheTaskParameters()
        {
            Task task = AddBatchTask("report=weekly", DateTime.Now.AddMinutes(1));
            string message = Exchange(port => new BrivoVanScheduleBatchThread(task.TaskID, port, IPAddress.Loopback).run(), "<protocol-key>");
            // The character just before the parameters is their length: "report=weekly" has 13
            // characters, so (char)13 precedes it.
            Assert.Equal("101  101  \u0001" + (char)13 + "report=weekly", message);

            // A parameter longer than 127 characters keeps its length character.
            string longParameters = "report=" + new string('x', 143);
            // "report=" plus 143 x's is 150 characters, above 127, yet it still gets one length
            // character, (char)150, which Exchange reads back intact because it decodes with code
            // page 28591.
            task = AddBatchTask(longParameters, DateTime.Now.AddMinutes(1));
            message = Exchange(port => new BrivoVanScheduleBatchThread(task.TaskID, port, IPAddress.Loopback).run(), "<protocol-key>");
            Assert.Equal("101  101  \u0001" + (char)150 + longParameters, message);
        }

        [Fact]
        public void RefreshCarriesTheParametersOfEveryBatchTask()
        {
            AddBatchTask("first", DateTime.Now.AddDays(1));
            AddBatchTask("second", DateTime.Now.AddDays(1));
            AddBatchTask(new string('y', 150), DateTime.Now.AddDays(1));
            string message = Exchange(port => new BrivoVanScheduleBatchUpdateThread(port, IPAddress.Loopback).run(), "CRYPT_KEY_PLACEHOLDER");
            Assert.StartsWith("101  101  \u0003", message);
            // Each parameter is preceded by its length: 5 for "first", 6 for "second" and 150 for
            // the 150 y's.
            Assert.Contains("\u0005first", message);
            Assert.Contains("\u0006second", message);
            Assert.Contains((char)150 + new string('y', 150), message);
        }

        [Fact]
        public void StopBeforeTheSendSendsNothingAndNeedsNoThread()
        {
            new BrivoVanScheduleBatchTask().Stop();
            new BrivoVanScheduleBatchUpdateTask().Stop();

            Task task = AddBatchTask("report=stopped", DateTime.Now.AddMinutes(1));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                BrivoVanScheduleBatchThread thread = new BrivoVanScheduleBatchThread(task.TaskID, ((IPEndPoint)listener.LocalEndpoint).Port, IPAddress.Loopback);
                // With RunFlag cleared, run() returns without connecting, and the 200 ms wait
                // gives any stray connection time to reach the listener before Pending is checked.
                thread.RunFlag = false;
                thread.run();
                Thread.Sleep(200);
                Assert.False(listener.Pending());
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void SchedulerDownIsLoggedAndTheServiceGoesOn()
        {
            // Due one second ago, so the service's first pass picks it up, and the test then waits
            // for the failed connection to be logged.
            AddBatchTask("nobody listens", DateTime.Now.AddSeconds(-1));
            // A null fixture is enough to borrow AddCollectorTask, and this collector task is also
            // due, showing that the pass still reaches it after the batch failure.
            Task collector = new CollectorServiceTests(null).AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 2, "1.3.6.1.4.1.2021.4.5.0");
            StartedService service = new StartedService();
            try
            {
                DateTime end = DateTime.Now.AddSeconds(20);
                while (factory.GetSystemEventLogDAO().GetDataSet("EventModule like '%BrivoVanScheduleBatchThread.run()%'").Tables[0].Rows.Count == 0)
                {
                    Assert.True(DateTime.Now < end, "no log of the failed connection");
                    Thread.Sleep(200);
                }
                Assert.NotEqual(Constant.TaskStartTimeInial, factory.GetTaskDAO().GetTask(collector.TaskID).TaskStartDate);
            }
            finally { service.Stop(); }
        }

        /// <summary>Receives one command on a free port, answers it and decrypts it with the sender's key.</summary>
        private static string Exchange(Action<int> send, string key)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread sender = new Thread(() => send(port));
            sender.Start();
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[4096];
                int n = stream.Read(buffer, 0, buffer.Length);
                // The one-byte answer is written before Join, so a sender that waits for a reply
                // is not left blocked while this thread waits for it to end.
                stream.Write(new byte[] { 1 }, 0, 1);
                sender.Join();
                listener.Stop();
                byte[] received = new byte[n];
                Array.Copy(buffer, received, n);
                // Code page 28591 maps each byte to the character with the same code, so a length
                // byte of 150 comes back as (char)150, where ASCII would not keep it.
                return Encoding.GetEncoding(28591).GetString(Crypt.DeCrypt(received, Encoding.ASCII.GetBytes(key)));
            }
        }

        private Task AddBatchTask(string parameters, DateTime nextRun)
        {
            Schedule schedule = new Schedule { ScheduleType = (int)EnumScheduleType.Once, ScheduleName = "batch", ScheduleTime = "", ValidUnit = "", UnvalidUnit = "", ScheduleStartDate = nextRun };
            // The schedule is added first so the task can take its ScheduleID.
            factory.GetScheduleDAO().Add(schedule);
            Task task = new Task { TaskName = "batch", TaskType = (int)EnumTaskType.BrivoVanScheduleBatch, Application = "BrivoVanScheduleBatch", ApplicationPath = "/opt/BrivoVanScheduleBatch", ApplicationPara = parameters, ScheduleID = schedule.ScheduleID, TaskStartDate = Constant.TaskStartTimeInial, TaskNextRunDate = nextRun, TaskCreateDate = DateTime.Now };
            factory.GetTaskDAO().Add(task);
            return task;
        }
    }
}
