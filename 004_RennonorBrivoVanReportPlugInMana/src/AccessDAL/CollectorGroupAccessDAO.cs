/*
 * Reads and writes rows of the CollectorGroup table through OleDbHelper, as the Access-backed
 * implementation of CollectorGroupDAO. Each call builds SQL text, creates its own OleDbHelper and
 * runs one command, so calls share no connection or state. Add inserts a row, then queries by name
 * and IP address through GetDataSet to learn the generated CollectorGroupID, which it writes back
 * onto the entity it was given. GetDataSet appends its filter as raw SQL, while the other methods
 * pass values as parameters.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	/// <summary>
	/// 数据访问类:CollectorGroup
	/// </summary>
	public class CollectorGroupAccessDAO:CollectorGroupDAO
	{
		#region  BasicMethod

		/// <summary>
		/// 得到数据表
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			// Empty or whitespace-only strWhere selects all groups; any other text follows WHERE
			// unchanged, and a null strWhere throws at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [CollectorGroupID],[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave] ");
			strSql.Append(" FROM CollectorGroup ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			OleDbHelper oleDb = new OleDbHelper( );
			return oleDb.GetDataSet( strSql.ToString() );
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
        public override void Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectorGroup collectorGroup)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CollectorGroup(");
			strSql.Append("[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave])");
			strSql.Append(" values (");
			strSql.Append("@CollectorGroupName,@DomainID,@IPAddress,@Duration,@IfSave);");
			// This order must match the placeholder order in the SQL, since OLE DB binds
			// parameters by position; the declared sizes are 50 characters for the name and 20 for
			// the IP address.
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorGroupName", OleDbType.VarChar,50),
					new OleDbParameter("@DomainID", OleDbType.BigInt,8),
					new OleDbParameter("@IPAddress", OleDbType.VarChar,20),
					new OleDbParameter("@Duration", OleDbType.BigInt,8),
					new OleDbParameter("@IfSave", OleDbType.Integer,4)};
			parameters[0].Value = collectorGroup.CollectorGroupName;
			parameters[1].Value = collectorGroup.DomainID;
			parameters[2].Value = collectorGroup.IPAddress;
			parameters[3].Value = collectorGroup.Duration;
			parameters[4].Value = collectorGroup.IfSave;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );
			
			// The new row is looked up again by name and IP address; nulls become empty strings
			// and each single quote is doubled so the value stays inside its SQL literal, e.g.
			// Lab's becomes 'Lab''s'.
			DataSet ds = GetDataSet( " CollectorGroupName = '" + (collectorGroup.CollectorGroupName ?? "").Replace("'", "''") + "' And IPAddress = '" + (collectorGroup.IPAddress ?? "").Replace("'", "''") + "'" );
            long tempID = 0;
			// Of all groups with the same name and IP address, the highest ID is taken as the new
			// one: existing IDs 4 and 9 give 9. No match leaves 0.
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["CollectorGroupID"]) > tempID)
                    tempID = Convert.ToInt64(ds.Tables[0].Rows[i]["CollectorGroupID"]);
			}
            collectorGroup.CollectorGroupID =  tempID;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public override void Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectorGroup collectorGroup)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CollectorGroup set ");
			strSql.Append("[CollectorGroupName]=@CollectorGroupName,[DomainID]=@DomainID,[IPAddress]=@IPAddress,[Duration]=@Duration,[IfSave]=@IfSave");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			// @CollectorGroupID is listed last to line up with the WHERE clause, which follows the
			// SET list in the SQL.
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorGroupName", OleDbType.VarChar,50),
					new OleDbParameter("@DomainID", OleDbType.BigInt,8),
					new OleDbParameter("@IPAddress", OleDbType.VarChar,20),
					new OleDbParameter("@Duration", OleDbType.BigInt,8),
					new OleDbParameter("@IfSave", OleDbType.Integer,4),
					new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8)};
			parameters[0].Value = collectorGroup.CollectorGroupName;
			parameters[1].Value = collectorGroup.DomainID;
			parameters[2].Value = collectorGroup.IPAddress;
			parameters[3].Value = collectorGroup.Duration;
			parameters[4].Value = collectorGroup.IfSave;
			parameters[5].Value = collectorGroup.CollectorGroupID;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );

		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long collectorgroupid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CollectorGroup ");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8)			};
			parameters[0].Value = collectorgroupid;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );
		}



		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override CollectorGroup GetCollectorGroup(long collectorgroupid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [CollectorGroupID],[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave] from CollectorGroup ");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8)			};
			parameters[0].Value = collectorgroupid;


            CollectorGroup collectorGroup = new CollectorGroup();
			OleDbHelper oleDb = new OleDbHelper( );
			DataSet ds = oleDb.GetDataSet( strSql.ToString( ), parameters );
			// Returns null when no group has this ID.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// Each matching row overwrites the same entity, so the last row's values are
				// returned.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
                    collectorGroup.CollectorGroupID = Convert.ToInt64(row["CollectorGroupID"]);
                    collectorGroup.CollectorGroupName = row["CollectorGroupName"].ToString();
                    collectorGroup.DomainID = Convert.ToInt64(row["DomainID"]);
                    collectorGroup.IPAddress = row["IPAddress"].ToString();
                    collectorGroup.Duration = Convert.ToInt64(row["Duration"]);
                    // The (int) cast unboxes and succeeds only when IfSave comes back as a 32-bit
                    // integer; the long fields go through Convert and accept other numeric types.
                    collectorGroup.IfSave = (int)row["IfSave"];
				}
                return collectorGroup;
			}
		}




        #endregion  BasicMethod
    }
}
