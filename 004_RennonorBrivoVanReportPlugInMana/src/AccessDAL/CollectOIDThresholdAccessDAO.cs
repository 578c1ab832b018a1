/*
 * Reads and writes rows of the CollectOIDThreshold table through OleDbHelper, as the Access-backed
 * implementation of CollectOIDThresholdDAO. Each method builds its SQL in a StringBuilder, creates
 * its own OleDbHelper and runs one command, so calls share no connection or state. Add calls
 * GetDataSet afterwards to read back the ID the database assigned. GetDataSet takes its filter as
 * raw SQL text, while the other methods pass values as parameters.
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
	/// 数据访问类:CollectOIDThreshold
	/// </summary>
	public class CollectOIDThresholdAccessDAO:CollectOIDThresholdDAO
	{
		#region  BasicMethod

		/// <summary>
		/// 得到数据表
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			// Returns every row when strWhere is empty or only whitespace; otherwise strWhere is
			// appended after WHERE unchanged, e.g. "OIDID = 5". A null strWhere throws at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[CollectorID],[OIDID],[ThresholdValue] ");
			strSql.Append(" FROM CollectOIDThreshold ");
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
        public override void Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDThreshold collectOIDThreshold)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CollectOIDThreshold(");
			strSql.Append("[CollectorID],[OIDID],[ThresholdValue])");
			strSql.Append(" values (");
			strSql.Append("@CollectorID,@OIDID,@ThresholdValue);");
			// OLE DB binds parameters by position, so this array must stay in the same order as
			// the placeholders in the VALUES list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8),
					new OleDbParameter("@OIDID", OleDbType.BigInt,8),
					new OleDbParameter("@ThresholdValue", OleDbType.VarChar,10)};
			parameters[0].Value = collectOIDThreshold.CollectorID;
			parameters[1].Value = collectOIDThreshold.OIDID;
			parameters[2].Value = collectOIDThreshold.ThresholdValue;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );
			
			// The insert yields no key, so the new row is found again by its CollectorID and OIDID
			// pair; the numbers are concatenated directly, giving e.g. " CollectorID = 12 And
			// OIDID = 40".
			DataSet ds = GetDataSet( " CollectorID = " + collectOIDThreshold.CollectorID + " And OIDID = " + collectOIDThreshold.OIDID );
            int tempID = 0;
			// Keeps the largest ID among the matches, so when an earlier row has the same pair the
			// highest ID is used: IDs 3 and 7 give 7. If nothing matches, the ID stays 0.
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["ID"]) > tempID)
                    tempID = Convert.ToInt32(ds.Tables[0].Rows[i]["ID"]);
			}
            collectOIDThreshold.ID =  tempID;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public override void Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDThreshold collectOIDThreshold)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CollectOIDThreshold set ");
			strSql.Append("[CollectorID]=@CollectorID,[OIDID]=@OIDID,[ThresholdValue]=@ThresholdValue");
			strSql.Append(" where ID=@ID ");
			// @ID comes last in both the array and the SQL, because OLE DB matches by position and
			// the WHERE clause follows the SET list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8),
					new OleDbParameter("@OIDID", OleDbType.BigInt,8),
					new OleDbParameter("@ThresholdValue", OleDbType.VarChar,10),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
			parameters[0].Value = collectOIDThreshold.CollectorID;
			parameters[1].Value = collectOIDThreshold.OIDID;
			parameters[2].Value = collectOIDThreshold.ThresholdValue;
			parameters[3].Value = collectOIDThreshold.ID;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );

		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CollectOIDThreshold ");
			strSql.Append(" where ID=@ID ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			OleDbHelper oleDb = new OleDbHelper( );
			oleDb.ExecuteSql( strSql.ToString( ), parameters );
		}



		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override CollectOIDThreshold GetCollectOIDThreshold(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[CollectorID],[OIDID],[ThresholdValue] from CollectOIDThreshold ");
			strSql.Append(" where ID=@ID ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
			parameters[0].Value = id;


            CollectOIDThreshold collectOIDThreshold = new CollectOIDThreshold();
			OleDbHelper oleDb = new OleDbHelper( );
			DataSet ds = oleDb.GetDataSet( strSql.ToString( ), parameters );
			// Callers get null, not an empty entity, when no row has this ID.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// If several rows share the ID, each overwrites the same entity in turn and the
				// last one is returned.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
                    // The (int) cast unboxes, so it works only when the provider returns ID as a
                    // 32-bit integer; the other numeric columns go through Convert and accept any
                    // numeric type.
                    collectOIDThreshold.ID = (int)row["ID"];
                    collectOIDThreshold.CollectorID = Convert.ToInt64(row["CollectorID"]);
                    collectOIDThreshold.OIDID = Convert.ToInt64(row["OIDID"]);
                    collectOIDThreshold.ThresholdValue = row["ThresholdValue"].ToString();
				}
                return collectOIDThreshold;
			}
		}




        #endregion  BasicMethod
    }
}
