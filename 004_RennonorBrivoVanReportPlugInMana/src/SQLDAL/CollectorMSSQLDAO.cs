/*
 * Reads and writes Collector rows in SQL Server for the report plug-in, implementing the
 * CollectorDAO operations. Each method builds its SQL text in a StringBuilder, then opens a fresh
 * SqlService on Constant.SqlString and runs the statement, so no connection or state is kept
 * between calls. The query methods return DataSets, and the list methods join Collector to device,
 * group, OID and submap tables. Add, Update and GetCollector map a Collector entity to and from
 * parameters. An empty start or end time is DateTime.MinValue in the entity and NULL in the table,
 * and both directions keep that mapping.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	/// <summary>
	/// 数据访问类:Collector
	/// </summary>
	public class CollectorMSSQLDAO : CollectorDAO
	{    
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public override DataSet GetDataSet(string strWhere)
        {
            // Returns the twelve Collector columns. strWhere is inserted verbatim after "where",
            // so it must be a complete SQL condition. A blank or whitespace-only string returns
            // every row, and a null strWhere throws at Trim.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select [CollectorID],[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout] ");
            strSql.Append(" FROM Collector ");
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            return  mycom.ExecuteSqlDataSet(strSql.ToString());
        }
        public override DataSet GetCollectorList()
        {
            // The comma joins with WHERE conditions act as inner joins. A collector with no
            // matching Device, CollectOIDThreshold or CollectorGroup row is left out, and one with
            // several threshold rows appears once per threshold, each with that OID's Meaning.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select a.*, b.DeviceName, d.Meaning, e.Duration, e.DomainID From Collector a, Device b, CollectOIDThreshold c, CollectOIDInfomation d, CollectorGroup e");
            strSql.Append(" Where a.DeviceID = b.DeviceID");
            strSql.Append(" And a.CollectorID = c.CollectorID");
            strSql.Append(" And c.OIDID = d.ID");
            strSql.Append(" And a.CollectorGroupID = e.CollectorGroupID");
            strSql.Append(" Order By a.CollectorID");

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            return mycom.ExecuteSqlDataSet(strSql.ToString());
        }
        /// <summary>
        /// 返回运行中的性能报表数据
        /// </summary>
        public override DataSet GetCollectorRunList()
        {
            // Joins each collector to its group and to the Submap whose SubmapID equals the
            // group's DomainID, which adds the submap name. Ordering by group keeps the collectors
            // of one group next to each other.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select a.*, b.DomainID, b.Duration, c.SubmapName From Collector a, CollectorGroup b, Submap c");
            strSql.Append(" Where a.CollectorGroupID = b.CollectorGroupID");
            strSql.Append(" And b.DomainID = c.SubmapID");
            // The status is written as the integer value of EnumCollectorStatus.Running, so the
            // CollectorStatus column must hold the enum's numeric values.
            strSql.Append(" And a.CollectorStatus = " + (int)EnumCollectorStatus.Running);
            strSql.Append(" Order By a.CollectorGroupID");

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            return mycom.ExecuteSqlDataSet(strSql.ToString());
        }
        /// <summary>
        /// 获得某个运行中的报表的详细信息（主要是设备相关信息）
        /// </summary>
        public override DataSet GetCollectorDetailInfo(long collectorid)
        {
            StringBuilder strSql = new StringBuilder();
            // Yields one row per combination of the device's Interface1 rows and the collector's
            // threshold rows; for example, two interface rows and three OIDs give six rows.
            strSql.Append("Select a.DeviceID, c.IPAddr, b.TypeName, a.PortID, d.OIDID, e.Meaning From Collector a, Device b, Interface1 c, CollectOIDThreshold d, CollectOIDInfomation e");
            strSql.Append(" Where a.DeviceID = b.DeviceID");
            strSql.Append(" And a.DeviceID = c.DeviceID");
            strSql.Append(" And a.CollectorID = d.CollectorID");
            strSql.Append(" And d.OIDID = e.ID");
            // collectorid is a long, so appending it adds only digits to the SQL text.
            strSql.Append(" And a.CollectorID = " + collectorid);
            strSql.Append(" Order By a.DeviceID");

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            return mycom.ExecuteSqlDataSet(strSql.ToString());
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public override void Add(Collector collector)
        {

            // Sends the insert and the identity lookup as one batch, so the new key comes back
            // through @inputID in the same call.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Collector(");
            strSql.Append("[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout])");
            strSql.Append(" values (");
            strSql.Append("@CollectorGroupID,@Name,@DeviceID,@PortID,@TimeInterval,@StartTime,@EndTime,@GetComm,@IfSetOID,@CollectorStatus,@CycleAmout);");
            strSql.Append("Select @inputID = @@identity From Collector;");

            SqlParameter parameterID = new SqlParameter("@inputID", SqlDbType.BigInt);
            parameterID.Direction = ParameterDirection.Output;

            // The output parameter must stay last, because the new ID is read back from position
            // Length - 1.
            SqlParameter[] parameters = {
					new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8),
					new SqlParameter("@Name", SqlDbType.VarChar,50),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@PortID", SqlDbType.VarChar,50),
					new SqlParameter("@TimeInterval", SqlDbType.Int,4),
					new SqlParameter("@StartTime", SqlDbType.DateTime,8),
					new SqlParameter("@EndTime", SqlDbType.DateTime,8),
					new SqlParameter("@GetComm", SqlDbType.VarChar,10),
					new SqlParameter("@IfSetOID", SqlDbType.Int,4),
					new SqlParameter("@CollectorStatus", SqlDbType.Int,4),
					new SqlParameter("@CycleAmout", SqlDbType.BigInt,8),
                    parameterID
					};
            // Values are assigned by index, so they must follow the order of the parameter array
            // above.
            parameters[0].Value = collector.CollectorGroupID;
            parameters[1].Value = collector.Name;
            parameters[2].Value = collector.DeviceID;
            parameters[3].Value = collector.PortID;
            parameters[4].Value = collector.TimeInterval;

            // DateTime.MinValue marks an unset time and is stored as NULL; GetCollector turns NULL
            // back into MinValue.
            if (collector.StartTime.Equals(DateTime.MinValue))
            {
                parameters[5].Value = SqlDateTime.Null;
            }
            else
                parameters[5].Value = collector.StartTime;

            if (collector.EndTime.Equals(DateTime.MinValue))
            {
                parameters[6].Value = SqlDateTime.Null;
            }
            else
                parameters[6].Value = collector.EndTime;
            parameters[7].Value = collector.GetComm;
            parameters[8].Value = collector.IfSetOID;
            parameters[9].Value = collector.CollectorStatus;
            parameters[10].Value = collector.CycleAmout;

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            mycom.ExecuteSql(strSql.ToString(), parameters);

            // ExecuteSql has filled the output parameter by this point. The cast to long matches
            // its BigInt type, and the generated key is written back into the caller's entity.
            collector.CollectorID = (long)parameters[parameters.Length - 1].Value;
        }
        public override void Update(Collector collector)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("update Collector set ");
            strSql.Append("[CollectorGroupID]=@CollectorGroupID,[Name]=@Name,[DeviceID]=@DeviceID,[PortID]=@PortID,[TimeInterval]=@TimeInterval,[StartTime]=@StartTime,[EndTime]=@EndTime,[GetComm]=@GetComm,[IfSetOID]=@IfSetOID,[CollectorStatus]=@CollectorStatus,[CycleAmout]=@CycleAmout");
            strSql.Append(" where CollectorID=@CollectorID ");
            // Unlike Add, @CollectorID comes first here, so each field's index is one higher than
            // in Add; keep this array and the assignments below in step.
            SqlParameter[] parameters = {
					new SqlParameter("@CollectorID", SqlDbType.BigInt,8),
					new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8),
					new SqlParameter("@Name", SqlDbType.VarChar,50),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@PortID", SqlDbType.VarChar,50),
					new SqlParameter("@TimeInterval", SqlDbType.Int,4),
					new SqlParameter("@StartTime", SqlDbType.DateTime,8),
					new SqlParameter("@EndTime", SqlDbType.DateTime,8),
					new SqlParameter("@GetComm", SqlDbType.VarChar,10),
					new SqlParameter("@IfSetOID", SqlDbType.Int,4),
					new SqlParameter("@CollectorStatus", SqlDbType.Int,4),
					new SqlParameter("@CycleAmout", SqlDbType.BigInt,8)};
            // CollectorID only selects the row. Every other column is overwritten with the
            // entity's values, including any left at their defaults.
            parameters[0].Value = collector.CollectorID;
            parameters[1].Value = collector.CollectorGroupID;
            parameters[2].Value = collector.Name;
            parameters[3].Value = collector.DeviceID;
            parameters[4].Value = collector.PortID;
            parameters[5].Value = collector.TimeInterval;
            // Same MinValue-to-NULL rule as in Add.
            if (collector.StartTime.Equals(DateTime.MinValue))
            {
                parameters[6].Value = SqlDateTime.Null;
            }
            else
                parameters[6].Value = collector.StartTime;

            if (collector.EndTime.Equals(DateTime.MinValue))
            {
                parameters[7].Value = SqlDateTime.Null;
            }
            else
                parameters[7].Value = collector.EndTime;

            parameters[8].Value = collector.GetComm;
            parameters[9].Value = collector.IfSetOID;
            parameters[10].Value = collector.CollectorStatus;
            parameters[11].Value = collector.CycleAmout;

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            mycom.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 不需要即时删除收集器所对应的事件信息和数据信息，靠添加的资源过程，每天固定时间删除
        /// </summary>
        public override void Delete(long collectorid)
        {

            // Removes only the Collector row, whereas DeleteAllByCollector goes through a stored
            // procedure.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete Collector ");
            strSql.Append(" where CollectorID=@CollectorID ");
            SqlParameter[] parameters = {
					new SqlParameter("@CollectorID", SqlDbType.BigInt,8)			};
            parameters[0].Value = collectorid;

            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            mycom.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 依照收集器ID删除该收集器及与该收集器相关的所有对象
        /// </summary>
        public override void DeleteAllByCollector(long collectorid)
        {
            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            SqlParameter parameter = new SqlParameter("@CollectorID", SqlDbType.BigInt, 8);
            parameter.Value = collectorid;
            // The parameter must be added to this same SqlService instance before ExecuteSP is
            // called, since that call takes no parameter list of its own.
            mycom.AddParameter(parameter);
            mycom.ExecuteSP("s_Collector_DeleteCollectorByID");
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public override Collector GetCollector(long collectorid)
        {

            StringBuilder strSql=new StringBuilder();
            strSql.Append("select [CollectorID],[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout] from Collector ");
            strSql.Append(" where CollectorID=@CollectorID ");
            SqlParameter[] parameters = {
					new SqlParameter("@CollectorID", SqlDbType.BigInt,8)			};
            parameters[0].Value = collectorid;

            // The entity is created before the query but returned only when a row exists; when
            // nothing matches, the method returns null rather than an empty Collector.
            Collector collector=new Collector();
            SqlService mycom = new SqlService();
            mycom.ConnectionString = Constant.SqlString;
            DataSet ds=mycom.ExecuteSqlDataSet(strSql.ToString(),parameters);
            if(ds.Tables[0].Rows.Count==0)
            {
                return null;
            }
            else
            {
                // Each row is copied into the same object, so if several rows matched, the last
                // row's values remain.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The direct casts expect non-null bigint and int columns, and a NULL there
                    // fails the cast with an InvalidCastException. Only the two time columns are
                    // checked for DBNull.
                    collector.CollectorID=(long)dr["CollectorID"];
                    collector.CollectorGroupID=(long)dr["CollectorGroupID"];
                    collector.Name=dr["Name"].ToString();
                    collector.DeviceID=(long)dr["DeviceID"];
                    collector.PortID=dr["PortID"].ToString();
                    collector.TimeInterval=(int)dr["TimeInterval"];
                    // A NULL time becomes DateTime.MinValue, the same marker that Add and Update
                    // turn back into NULL.
                    if(dr["StartTime"].Equals(DBNull.Value))
                    {
                        collector.StartTime = DateTime.MinValue;
                    }
                    else
                        collector.StartTime=(DateTime)dr["StartTime"];
                    if(dr["EndTime"].Equals(DBNull.Value))
                    {
                        collector.EndTime = DateTime.MinValue;
                    }
                    else
                        collector.EndTime=(DateTime)dr["EndTime"];
                    collector.GetComm=dr["GetComm"].ToString();
                    collector.IfSetOID=(int)dr["IfSetOID"];
                    collector.CollectorStatus=(int)dr["CollectorStatus"];
                    collector.CycleAmout=(long)dr["CycleAmout"];

                }
                return collector;
            }
        }
	}
}
