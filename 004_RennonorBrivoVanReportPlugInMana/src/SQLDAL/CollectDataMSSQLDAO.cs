/*
 * Implements CollectDataDAO against SQL Server for the CollectData table. Each method builds its
 * SQL text in a StringBuilder and binds values through SqlParameter objects. It then creates a
 * fresh SqlService set to Constant.SqlString to run the statement, so calls share no connection
 * state. DateTime.MinValue on the entity and NULL in the CollectTime column are mapped onto each
 * other in both directions. Add reports the new identity back into the passed object through an
 * output parameter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	/// <summary>
	/// 数据访问类:CollectDataMSSQLDAO
	/// </summary>
	public class CollectDataMSSQLDAO : CollectDataDAO
	{	



        /// <summary>
        /// strWhere is inserted verbatim as SQL text after " where ", so it must be a complete
        /// condition without that keyword. An empty or blank string returns every row, and a null
        /// one throws on Trim.
        /// </summary>
        public override DataSet GetDataSet(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [ID],[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout] ");
            strSql.Append(" FROM CollectData ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }

            SqlService sqlService = new SqlService();
            sqlService.ConnectionString = Constant.SqlString;
            return sqlService.ExecuteSqlDataSet(strSql.ToString());
        }

        /// <summary>
        /// The ID column is left out of the insert list, so the database assigns it; the batch then
        /// reads that value back.
        /// </summary>
        public override void Add(CollectData collectData)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CollectData(");
            strSql.Append("[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout])");
            strSql.Append(" values (");
            strSql.Append("@CollectorID,@CollectDataValue,@CollectTime,@OIDID,@PortID,@DeviceID,@CycleAmout);");
            // Copies the identity value produced by the insert into the output parameter @inputID,
            // which is read after execution.
            strSql.Append("Select @inputID = @@identity From CollectData;");

            // Placed last in the array, which is why the new ID is later read from
            // parameters[parameters.Length - 1].
            SqlParameter outPara = new SqlParameter("@inputID", SqlDbType.BigInt);
            outPara.Direction = ParameterDirection.Output;

            SqlParameter[] parameters = {
					new SqlParameter("@CollectorID", SqlDbType.BigInt,8),
					new SqlParameter("@CollectDataValue", SqlDbType.Float,8),
					new SqlParameter("@CollectTime", SqlDbType.DateTime,8),
					new SqlParameter("@OIDID", SqlDbType.BigInt,8),
					new SqlParameter("@PortID", SqlDbType.BigInt,8),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@CycleAmout", SqlDbType.BigInt,8),                    
                    outPara
                    };


            parameters[0].Value = collectData.CollectorID;
            parameters[1].Value = collectData.CollectDataValue;
            // The entity marks "no time" as DateTime.MinValue, so that value is sent as SQL NULL
            // rather than as a date below SQL datetime's lower bound.
            if (collectData.CollectTime.Equals(DateTime.MinValue))
            {
                parameters[2].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[2].Value = collectData.CollectTime;
            }

            parameters[3].Value = collectData.OIDID;
            parameters[4].Value = collectData.PortID;
            parameters[5].Value = collectData.DeviceID;
            parameters[6].Value = collectData.CycleAmout;

            SqlService sqlService = new SqlService();
            sqlService.ConnectionString = Constant.SqlString;
            sqlService.ExecuteSql(strSql.ToString(), parameters);
            // The cast needs ExecuteSql to have filled the output parameter with a non-null
            // bigint.
            collectData.ID = (long)parameters[parameters.Length - 1].Value;
            
        }
        /// <summary>
        /// Overwrites all seven data columns of the row whose ID equals collectData.ID. This method
        /// does not check how many rows changed.
        /// </summary>
        public override void Update(CollectData collectData)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CollectData set ");
            strSql.Append("[CollectorID]=@CollectorID,[CollectDataValue]=@CollectDataValue,[CollectTime]=@CollectTime,[OIDID]=@OIDID,[PortID]=@PortID,[DeviceID]=@DeviceID,[CycleAmout]=@CycleAmout");
            strSql.Append(" where ID=@ID ");

            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8),
					new SqlParameter("@CollectorID", SqlDbType.BigInt,8),
					new SqlParameter("@CollectDataValue", SqlDbType.Float,8),
					new SqlParameter("@CollectTime", SqlDbType.DateTime,8),
					new SqlParameter("@OIDID", SqlDbType.BigInt,8),
					new SqlParameter("@PortID", SqlDbType.BigInt,8),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@CycleAmout", SqlDbType.BigInt,8)};


            // Indices follow the array above: @ID is at index 0, so every data column sits one
            // slot later than in Add.
            parameters[0].Value = collectData.ID;
            parameters[1].Value = collectData.CollectorID;
            parameters[2].Value = collectData.CollectDataValue;
            if (collectData.CollectTime.Equals(DateTime.MinValue))
            {
                parameters[3].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[3].Value = collectData.CollectTime;
            }

            parameters[4].Value = collectData.OIDID;
            parameters[5].Value = collectData.PortID;
            parameters[6].Value = collectData.DeviceID;
            parameters[7].Value = collectData.CycleAmout;

            SqlService sqlService = new SqlService();
            sqlService.ConnectionString = Constant.SqlString;
            sqlService.ExecuteSql(strSql.ToString(), parameters);

        }
        /// <summary>
        /// Removes the row with the given ID; an ID that matches no row leaves the table unchanged.
        /// </summary>
        public override void Delete(long id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CollectData ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8)	};
            parameters[0].Value = id;


            SqlService sqlService = new SqlService();
            sqlService.ConnectionString = Constant.SqlString;
            sqlService.ExecuteSql(strSql.ToString(), parameters);

        }
        public override CollectData GetCollectData(long id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [ID],[CollectorID],[CollectDataValue],[CollectTime],[OIDID],[PortID],[DeviceID],[CycleAmout] from CollectData ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8)	};
            parameters[0].Value = id;

            CollectData collectData = new CollectData();
 

            SqlService sqlService = new SqlService();
            sqlService.ConnectionString = Constant.SqlString;
            DataSet ds = sqlService.ExecuteSqlDataSet(strSql.ToString(), parameters);
            // Returns null when no row has this ID; otherwise it returns an entity filled from the
            // result.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            // Each pass overwrites the same object, so if several rows came back, the last one's
            // values are kept.
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // The direct casts require bigint and float columns. A NULL in any column except
                // CollectTime would throw InvalidCastException.
                collectData.ID = (long)r["ID"];
                collectData.CollectorID = (long)r["CollectorID"];
                collectData.CollectDataValue = (double)r["CollectDataValue"];
                if (r["CollectTime"].Equals(DBNull.Value))
                {
                    collectData.CollectTime = DateTime.MinValue;
                }
                else
                {
                    collectData.CollectTime = (DateTime)r["CollectTime"];
                }
                collectData.OIDID = (long)r["OIDID"];
                collectData.PortID = (long)r["PortID"];
                collectData.DeviceID = (long)r["DeviceID"];
                collectData.CycleAmout = (long)r["CycleAmout"];
            }

            return collectData;

        }
	}
}
