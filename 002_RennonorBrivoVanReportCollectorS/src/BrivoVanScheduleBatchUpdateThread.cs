using System;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Event;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Data;

namespace Rennonor.BrivoVan.ReportCollectorService
{
	public class BrivoVanScheduleBatchUpdateThread:AbstractThread
	{
		private bool _RunFlag;
		private IPAddress _IpAddress;
		private int _Port;
		public BrivoVanScheduleBatchUpdateThread(int port,IPAddress ipAddress)
		{
			_Port=port;
			_IpAddress=ipAddress;
		}

		public bool RunFlag
		{
			get
			{
				return _RunFlag;
			}
			set
			{
				_RunFlag=value;
			}
		}
		

		public override void run()
		{
			try
			{
				DataFactory factory=DataFactory.CreateFactory();
				TaskDAO taskDAO=factory.GetTaskDAO();
				// Only task rows with TaskType 1 are collected into the batch message.
				DataSet taskDs=taskDAO.GetDataSet(" TaskType ="+(int)EnumTaskType.BrivoVanScheduleBatch);
				// With no matching rows, the run ends without opening a connection.
				if(taskDs==null||taskDs.Tables[0].Rows.Count==0)
				{
					return;
				}
				string allPara="";
				for(int i=0;i<taskDs.Tables[0].Rows.Count;i++)
				{
					string parBatch=taskDs.Tables[0].Rows[i]["ApplicationPara"].ToString().Trim();
					// Each parameter is preceded by one character holding its length. For example,
					// "abc" becomes (char)3 + "abc", so each length must fit in a single
					// character (up to 255, as Latin-1 encodes it below).
					allPara=allPara+Convert.ToChar(parBatch.Length)+parBatch;
				}
				
				Socket socket=new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				IPEndPoint serverEndPoint=new IPEndPoint(_IpAddress,_Port);

				try
				{
					socket.Connect(serverEndPoint);
					string cryptKey="CRYPT_KEY_PLACEHOLDER";
					// The header is "101", two spaces, "101", two spaces, then character 3,
					// followed by the length-prefixed parameters. The whole string is
					// Latin-1-encoded, one byte per character, and then encrypted.
					string message="101"+"  "+"101"+"  "+Convert.ToChar(3)+allPara;
					byte[] keyBytes=Encoding.ASCII.GetBytes(cryptKey);
					byte[] encryptBytes=Crypt.EnCrypt(Encoding.GetEncoding(28591).GetBytes(message),keyBytes);
					socket.Send(encryptBytes);

					byte[] buffer=new byte[1024];
					// The reply is read once, up to 1024 bytes, and its content is not inspected.
					socket.Receive(buffer);
				}
				catch(SocketException se)
				{
					EventManage.WriteLog(EnumEventType.Debug,EnumEventSeverity.Error,"Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchUpdateThread.run()",se.Message+se.StackTrace);
					return;
				}
				finally
				{			
					// Shutdown runs only on a connected socket, because it throws on an
					// unconnected one.
					if(socket.Connected)
					{
						socket.Shutdown(SocketShutdown.Both);
					}
					socket.Close();
				}

			}
			catch(Exception e)
			{
				EventManage.WriteLog(EnumEventType.Debug,EnumEventSeverity.Error,"Rennonor.BrivoVan.ReportCollectorService.BrivoVanScheduleBatchUpdateThread.run()",e.Message+e.StackTrace);
			}
			
		}
	}
}
