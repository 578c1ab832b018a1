/*
 * Declares the data-access contract for Interface1 records keyed by long. Interface1AccessDAO
 * implements it against an OLE DB database with the same five operations.
 */
using System.Data;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:Interface1DAO
	/// </summary>
	public abstract class Interface1DAO
	{		
		public abstract DataSet GetDataSet(string strWhere);				
		public abstract void Add(Interface1 interface1);
		public abstract void Update(Interface1 interface1);
		public abstract void Delete(long id);

		public abstract Interface1 GetInterface1(long id);
	}
}
