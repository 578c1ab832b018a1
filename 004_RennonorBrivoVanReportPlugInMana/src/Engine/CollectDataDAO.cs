/*
 * Declares the data-access contract for CollectData records: a filtered DataSet query, insert,
 * update, delete by long key, and a single-entity lookup that concrete database classes implement.
 */
using System.Data;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:CollectDataDAO
	/// </summary>
	public abstract class CollectDataDAO
	{		
		public abstract DataSet GetDataSet(string strWhere);				
		public abstract void Add(CollectData collectData);
		public abstract void Update(CollectData collectData);
		public abstract void Delete(long id);

		public abstract CollectData GetCollectData(long id);
	}
}
