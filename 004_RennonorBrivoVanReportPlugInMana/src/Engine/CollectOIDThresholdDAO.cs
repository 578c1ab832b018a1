/*
 * Declares the data-access contract for CollectOIDThreshold records. Unlike the other contracts
 * its key is an int, so Delete and GetCollectOIDThreshold take int identifiers, and subclasses
 * supply the SQL.
 */
using System.Data;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:CollectOIDThresholdDAO
	/// </summary>
	public abstract class CollectOIDThresholdDAO
	{		
		public abstract DataSet GetDataSet(string strWhere);				
		public abstract void Add(CollectOIDThreshold collectOIDThreshold);
		public abstract void Update(CollectOIDThreshold collectOIDThreshold);
		public abstract void Delete(int id);

		public abstract CollectOIDThreshold GetCollectOIDThreshold(int id);
	}
}
