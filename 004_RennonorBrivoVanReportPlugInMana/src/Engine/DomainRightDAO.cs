/*
 * Declares the data-access contract for DomainRight records: filtered DataSet query, insert,
 * update, delete by long key and single lookup, implemented per database as in
 * DomainRightMSSQLDAO.
 */
using System.Data;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:DomainRightDAO
	/// </summary>
	public abstract class DomainRightDAO
	{		
		public abstract DataSet GetDataSet(string strWhere);				
		public abstract void Add(DomainRight domainRight);
		public abstract void Update(DomainRight domainRight);
		public abstract void Delete(long id);

		public abstract DomainRight GetDomainRight(long id);
	}
}
