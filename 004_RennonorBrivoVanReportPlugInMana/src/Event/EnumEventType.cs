using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Event
{
	/// <summary>
	///事件类型
	/// </summary>
	public enum EnumEventType
	{

		/// <summary>
		/// 参数空异常
		/// </summary>
		NullArgument = 0,

		/// <summary>
		/// 参数错误异常
		/// </summary>
		ErrorArgument,

		/// <summary>
		/// 异常
		/// </summary>
		Exception,

		/// <summary>
		/// IndexOutOfRange异常
		/// </summary>
		IndexOutOfRangeException,

		/// <summary>
		/// 提示，如登陆成功后记录登陆日志
		/// </summary>
		Information = 10,

		/// <summary>
		/// 调试，程序运行中捕获的异常
		/// </summary>
		Debug,

		/// <summary>
		/// 业务日志
		/// </summary>
		BusinessLog,

		/// <summary>
		/// 软件，与外部程序通信的错误
		/// </summary>
		EventTypeSoftware,

		/// <summary>
		/// 运行时，程序运行中未处理的异常
		/// </summary>
		Runtime,
	}
}
