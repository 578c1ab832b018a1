/*
 * Reads, inserts, updates and deletes CollectData rows in the Access database through OleDbHelper.
 * Each method builds its SQL text plus an OleDbParameter array and hands both to the helper. The
 * entity's DateTime.MinValue and a null CollectTime column map to each other both ways: Add and
 * Update write MinValue as DBNull, and GetCollectData reads DBNull back as MinValue. Add writes
 * the ID given to the new row back into the object it was passed, after the insert.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{ 
    /// <summary>
	///  数据访问类:CollectData
	/// </summary>
	public class CollectDataAccessDAO : CollectDataDAO
	{     
		/// <summary>
		/// Returns every column of CollectData, with strWhere pasted after "where" as raw SQL text
		/// and no parameters.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [ID],[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout] ");
            strSql.Append(" FROM CollectData ");
			// A blank or whitespace-only filter returns all rows; a null filter throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			OleDbHelper odh = new OleDbHelper();
            return odh.GetDataSet(strSql.ToString());

		}
    		/// <summary>
		/// 增加一条数据
		/// </summary>
		public override void Add(CollectData collectData)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CollectData(");
            strSql.Append("[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout])");
            strSql.Append(" values (");
            strSql.Append("@CollectorID,@CollectDataValue,@CollectTime,@OIDID,@PortID,@DeviceID,@CycleAmout);");

            // OLE DB binds these by position, not by name, so the array order must follow the
            // placeholder order in the insert text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8),
					new OleDbParameter("@CollectDataValue", OleDbType.Double,8),
					new OleDbParameter("@CollectTime", OleDbType.Date,8),
					new OleDbParameter("@OIDID", OleDbType.BigInt,8),
					new OleDbParameter("@PortID", OleDbType.BigInt,8),
					new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
					new OleDbParameter("@CycleAmout", OleDbType.BigInt,8)};
			parameters[0].Value = collectData.CollectorID;
            parameters[1].Value = collectData.CollectDataValue;
            // DateTime.MinValue is stored as a null, as Update stores it.
            if (collectData.CollectTime.Equals(DateTime.MinValue))
            {
                parameters[2].Value = DBNull.Value;
            }
            else
            {
                parameters[2].Value = collectData.CollectTime;
            }

			parameters[3].Value = collectData.OIDID;
			parameters[4].Value = collectData.PortID;
			parameters[5].Value = collectData.DeviceID;
			parameters[6].Value = collectData.CycleAmout;

			OleDbHelper odh = new OleDbHelper();
			// The insert and the ID lookup below run as two separate commands on separate
			// connections, with no transaction joining them.
			odh.ExecuteSql(strSql.ToString(),parameters);

            // The new ID is found by re-reading rows with the same CollectorID and value and
            // taking the largest ID; an equal row inserted by someone else can be picked up.
            OleDbParameter[] queryParameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8),
					new OleDbParameter("@CollectDataValue", OleDbType.Double,8)};
            queryParameters[0].Value = collectData.CollectorID;
            queryParameters[1].Value = collectData.CollectDataValue;
            DataSet ds = odh.GetDataSet("select [ID] FROM CollectData where CollectorID = @CollectorID And CollectDataValue = @CollectDataValue", queryParameters);
            // Starting at 0 means the ID stays 0 when no row matches, for example when the stored
            // double does not compare equal. With matching IDs 12 and 15, the loop keeps 15.
            long id = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["ID"]) > id)
                {
                    id = Convert.ToInt64(ds.Tables[0].Rows[i]["ID"]);
                }
            }
            
            // The passed object is changed in place; callers read the new ID from it after Add
            // returns.
            collectData.ID = id;

		}
        public override void Update(CollectData collectData)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CollectData set ");
            strSql.Append("[CollectorID]=@CollectorID,[CollectDataValue]=@CollectDataValue,[CollectTime]=@CollectTime,[OIDID]=@OIDID,[PortID]=@PortID,[DeviceID]=@DeviceID,[CycleAmout]=@CycleAmout");
			strSql.Append(" where ID=@ID ");

            // @ID comes last because the where clause is last in the statement and parameters bind
            // by position.
            OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8),
					new OleDbParameter("@CollectDataValue", OleDbType.Double,8),
					new OleDbParameter("@CollectTime", OleDbType.Date,8),
					new OleDbParameter("@OIDID", OleDbType.BigInt,8),
					new OleDbParameter("@PortID", OleDbType.BigInt,8),
					new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
					new OleDbParameter("@CycleAmout", OleDbType.BigInt,8),
					new OleDbParameter("@ID", OleDbType.BigInt,8)};

			parameters[0].Value = collectData.CollectorID;
            parameters[1].Value = collectData.CollectDataValue;
            if (collectData.CollectTime.Equals(DateTime.MinValue))
            {
                parameters[2].Value = DBNull.Value;
            }
            else
            {
                parameters[2].Value = collectData.CollectTime;
            }

			parameters[3].Value = collectData.OIDID;
			parameters[4].Value = collectData.PortID;
			parameters[5].Value = collectData.DeviceID;
			parameters[6].Value = collectData.CycleAmout;
			parameters[7].Value = collectData.ID;

			OleDbHelper odh = new OleDbHelper();
			// The affected row count is not checked, so an ID with no row updates nothing and
			// raises no error.
			odh.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long id)
		{
			
			// Deleting an ID that does not exist affects no rows and is not reported.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from CollectData ");
			strSql.Append(" where ID=@ID ");

			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.BigInt,8)			};
			parameters[0].Value = id;

			
			OleDbHelper odh = new OleDbHelper();
			odh.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// Returns null when no row has the ID; otherwise a new CollectData filled from the row,
		/// with a null CollectTime read as DateTime.MinValue.
		/// </summary>
		public override CollectData GetCollectData(long id)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [ID],[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout] from CollectData ");
			strSql.Append(" where ID=@ID ");

			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.BigInt,8)			};
			parameters[0].Value = id;

            CollectData collectData = new CollectData();
            OleDbHelper odh = new OleDbHelper();
            DataSet ds = odh.GetDataSet(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {

                // Every row is written into the same object, so if more than one row matched, the
                // last one's values are kept.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    collectData.ID = Convert.ToInt64(dr["ID"]);
                    collectData.CollectorID = Convert.ToInt64(dr["CollectorID"]);
                    // The direct cast needs the column to arrive as System.Double; a null value
                    // throws InvalidCastException, as do the Convert.ToInt64 calls below on
                    // DBNull.
                    collectData.CollectDataValue = (double)dr["CollectDataValue"];
                    if (dr["CollectTime"].Equals(System.DBNull.Value))
                    {
                        collectData.CollectTime = DateTime.MinValue;
                    }
                    else
                    {
                        collectData.CollectTime = (DateTime)dr["CollectTime"];
                    }

                    collectData.OIDID = Convert.ToInt64(dr["OIDID"]);
                    collectData.PortID = Convert.ToInt64(dr["PortID"]);
                    collectData.DeviceID = Convert.ToInt64(dr["DeviceID"]);
                    collectData.CycleAmout = Convert.ToInt64(dr["CycleAmout"]);

                }

                return collectData;
            }
            
		}
	}
}
