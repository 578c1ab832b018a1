/*
 * Reads and writes rows of the Collector table in an Access database through OleDbHelper, and maps
 * rows to and from the Collector entity. The listing methods build SQL text, appending
 * caller-supplied or numeric filters, and return a raw DataSet. Add, Update, Delete and
 * GetCollector pass their values as OleDb parameters instead. Add, Update and GetCollector share
 * one convention: DateTime.MinValue in the entity stands for a null StartTime or EndTime. Add
 * recovers the new row's key by calling GetDataSet after the insert, and DeleteAllByCollector
 * calls GetCollector first, then removes dependent rows through the Access DAO factory before the
 * collector itself.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL 
{
	/// <summary>
	/// 数据访问类:Collector
	/// </summary>
	public class CollectorAccessDAO : Engine.CollectorDAO
	{
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public override DataSet GetDataSet(string strWhere)
        {
            // The column list is the same one GetCollector reads, so rows returned here can be
            // mapped to a Collector the same way.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CollectorID],[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout] ");
            strSql.Append(" FROM Collector ");
            // strWhere is appended verbatim as a SQL condition and must not be null, since Trim is
            // called on it; an empty or whitespace-only string returns every Collector row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            OleDbHelper oleDB = new OleDbHelper();
            return oleDB.GetDataSet(strSql.ToString());
        }
        /// <summary>
        /// Get Collector List
        /// </summary>
        public override DataSet GetCollectorList()
        {
            StringBuilder strSql = new StringBuilder();
            // The comma-separated FROM list with WHERE conditions is an inner join. A collector
            // appears only if its device, its group and at least one CollectOIDThreshold row with
            // a matching CollectOIDInfomation exist, and it appears once per such threshold row,
            // so two thresholds give two rows with the same CollectorID.
            strSql.Append("Select a.*, b.DeviceName, d.Meaning, e.Duration, e.DomainID From Collector a, Device b, CollectOIDThreshold c, CollectOIDInfomation d, CollectorGroup e");
            strSql.Append(" Where a.DeviceID = b.DeviceID");
            strSql.Append(" And a.CollectorID = c.CollectorID");
            strSql.Append(" And c.OIDID = d.ID");
            strSql.Append(" And a.CollectorGroupID = e.CollectorGroupID");
            strSql.Append(" Order By a.CollectorID");
            OleDbHelper oleDB = new OleDbHelper();
            return oleDB.GetDataSet(strSql.ToString());
        }
        /// <summary>
        /// Get Collector Run List
        /// </summary>
        public override DataSet GetCollectorRunList()
        {
            StringBuilder strSql = new StringBuilder();
            // This is an inner join from each collector to its group and from the group's DomainID
            // to Submap.SubmapID, so collectors whose group has no matching submap are left out.
            strSql.Append("Select a.*, b.DomainID, b.Duration, c.SubmapName From Collector a, CollectorGroup b, Submap c");
            strSql.Append(" Where a.CollectorGroupID = b.CollectorGroupID");
            strSql.Append(" And b.DomainID = c.SubmapID");
            // The enum is cast to int and written into the text as a literal, so only rows whose
            // CollectorStatus equals the Running value are returned.
            strSql.Append(" And a.CollectorStatus = " + (int)EnumCollectorStatus.Running);
            strSql.Append(" Order By a.CollectorGroupID");
            OleDbHelper oleDB = new OleDbHelper();
            return oleDB.GetDataSet(strSql.ToString());
        }
        /// <summary>
        /// Get CollectorDetailInfo
        /// </summary>
        /// <param name="collectorid"></param>
        /// <returns></returns>
        public override DataSet GetCollectorDetailInfo(long collectorid)
        {
            StringBuilder strSql = new StringBuilder();
            // Joins the collector to its device, the device's Interface1 rows and its thresholds,
            // giving one row per interface and threshold pair; a device with 2 interface rows and
            // a collector with 3 thresholds yields 6 rows.
            strSql.Append("Select a.DeviceID, c.IPAddr, b.TypeName, a.PortID, d.OIDID, e.Meaning From Collector a, Device b, Interface1 c, CollectOIDThreshold d, CollectOIDInfomation e");
            strSql.Append(" Where a.DeviceID = b.DeviceID");
            strSql.Append(" And a.DeviceID = c.DeviceID");
            strSql.Append(" And a.CollectorID = d.CollectorID");
            strSql.Append(" And d.OIDID = e.ID");
            // collectorid is a long, so concatenation puts a plain number into the SQL text.
            strSql.Append(" And a.CollectorID = " + collectorid);
            strSql.Append(" Order By a.DeviceID");
            OleDbHelper oleDB = new OleDbHelper();
            return oleDB.GetDataSet(strSql.ToString());
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public override void Add(Collector collector)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Collector(");
            strSql.Append("[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout])");
            strSql.Append(" values (");
            strSql.Append("@CollectorGroupID,@Name,@DeviceID,@PortID,@TimeInterval,@StartTime,@EndTime,@GetComm,@IfSetOID,@CollectorStatus,@CycleAmout);");

            // OleDb binds parameters by position, not by name, so this array must keep the order
            // of the placeholders in the VALUES list. CollectorID is not part of the insert and is
            // filled in afterwards.
            OleDbParameter[] parameters = {
                    new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8),
                    new OleDbParameter("@Name", OleDbType.VarChar,50),
                    new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
                    new OleDbParameter("@PortID", OleDbType.VarChar,50),
                    new OleDbParameter("@TimeInterval", OleDbType.Integer,4),
                    new OleDbParameter("@StartTime", OleDbType.Date,8),
                    new OleDbParameter("@EndTime", OleDbType.Date,8),
                    new OleDbParameter("@GetComm", OleDbType.VarChar,10),
                    new OleDbParameter("@IfSetOID", OleDbType.Integer,4),
                    new OleDbParameter("@CollectorStatus", OleDbType.Integer,4),
                    new OleDbParameter("@CycleAmout", OleDbType.BigInt,8)};
            parameters[0].Value = collector.CollectorGroupID;
            parameters[1].Value = collector.Name;
            parameters[2].Value = collector.DeviceID;
            parameters[3].Value = collector.PortID;
            parameters[4].Value = collector.TimeInterval;
            // An unset time is written as a database null, as Update writes it.
            if (collector.StartTime.Equals(DateTime.MinValue))
            {
                parameters[5].Value = DBNull.Value;
            }
            else
            {
                parameters[5].Value = collector.StartTime;
            }
            if (collector.EndTime.Equals(DateTime.MinValue))
            {
                parameters[6].Value = DBNull.Value;
            }
            else
            {
                parameters[6].Value = collector.EndTime;
            }
            parameters[7].Value = collector.GetComm;
            parameters[8].Value = collector.IfSetOID;
            parameters[9].Value = collector.CollectorStatus;
            parameters[10].Value = collector.CycleAmout;
            OleDbHelper oleDB = new OleDbHelper();
            oleDB.ExecuteSql(strSql.ToString(), parameters);

            // No key is read back from the insert, so the new row is looked up by group and name.
            // Single quotes in the name are doubled to keep the literal valid, and a null name is
            // matched as an empty string.
            DataSet ds = GetDataSet(" CollectorGroupID = " + collector.CollectorGroupID + " And Name = '" + (collector.Name ?? "").Replace("'", "''") + "'");
            long collectorid = 0;
            // Keeps the largest CollectorID among the matching rows: with matches 5 and 9 the
            // entity gets 9, and with no match it keeps 0.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["CollectorID"]) > collectorid)
                { 
                    collectorid = Convert.ToInt64(ds.Tables[0].Rows[i]["CollectorID"]);
                }
            }
            collector.CollectorID = collectorid;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public override void Update(Collector collector)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Collector set ");
            strSql.Append("[CollectorGroupID]=@CollectorGroupID,[Name]=@Name,[DeviceID]=@DeviceID,[PortID]=@PortID,[TimeInterval]=@TimeInterval,[StartTime]=@StartTime,[EndTime]=@EndTime,[GetComm]=@GetComm,[IfSetOID]=@IfSetOID,[CollectorStatus]=@CollectorStatus,[CycleAmout]=@CycleAmout");
            strSql.Append(" where CollectorID=@CollectorID ");

            // Binding is positional here too, so @CollectorID comes last because its placeholder
            // sits in the WHERE clause after all the SET placeholders.
            OleDbParameter[] parameters = {
                    new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8),
                    new OleDbParameter("@Name", OleDbType.VarChar,50),
                    new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
                    new OleDbParameter("@PortID", OleDbType.VarChar,50),
                    new OleDbParameter("@TimeInterval", OleDbType.Integer,4),
                    new OleDbParameter("@StartTime", OleDbType.Date,8),
                    new OleDbParameter("@EndTime", OleDbType.Date,8),
                    new OleDbParameter("@GetComm", OleDbType.VarChar,10),
                    new OleDbParameter("@IfSetOID", OleDbType.Integer,4),
                    new OleDbParameter("@CollectorStatus", OleDbType.Integer,4),
                    new OleDbParameter("@CycleAmout", OleDbType.BigInt,8),
                    new OleDbParameter("@CollectorID", OleDbType.BigInt,8)};
            parameters[0].Value = collector.CollectorGroupID;
            parameters[1].Value = collector.Name;
            parameters[2].Value = collector.DeviceID;
            parameters[3].Value = collector.PortID;
            parameters[4].Value = collector.TimeInterval;
            // DateTime.MinValue becomes a database null, the same rule Add uses and GetCollector
            // reverses.
            if (collector.StartTime.Equals(DateTime.MinValue))
            {
                parameters[5].Value = DBNull.Value;
            }
            else
            {
                parameters[5].Value = collector.StartTime;
            }
            if (collector.EndTime.Equals(DateTime.MinValue))
            {
                parameters[6].Value = DBNull.Value;
            }
            else
            {
                parameters[6].Value = collector.EndTime;
            }
            parameters[7].Value = collector.GetComm;
            parameters[8].Value = collector.IfSetOID;
            parameters[9].Value = collector.CollectorStatus;
            parameters[10].Value = collector.CycleAmout;
            parameters[11].Value = collector.CollectorID;
            OleDbHelper oleDB = new OleDbHelper();
            oleDB.ExecuteSql(strSql.ToString(), parameters);
		}
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public override void Delete(long collectorid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Collector ");
            strSql.Append(" where CollectorID=@CollectorID ");

            OleDbParameter[] parameters = {
                    new OleDbParameter("@CollectorID", OleDbType.BigInt,8)			};
            parameters[0].Value = collectorid;
            OleDbHelper oleDB = new OleDbHelper();
            oleDB.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Delete By Collector
        /// </summary>
        public override void DeleteAllByCollector(long collectorid)
        {
            // GetCollector returns null for an unknown ID, in which case reading CollectorGroupID
            // below throws before anything is deleted.
            Collector collector = GetCollector(collectorid);
            // The Access factory is chosen explicitly here, whatever data model the configuration
            // names.
            Engine.DataFactory df = Engine.DataFactory.CreateFactory(Engine.EnumDataModel.Access);

            Engine.CollectorGroupDAO collectorGroupDAL = df.GetCollectorGroupDAO();
            Engine.CollectDataDAO collectDataDAL = df.GetCollectDataDAO();
            Engine.CollectOIDThresholdDAO collectOIDThresholdDAL = df.GetCollectOIDThresholdDAO();
            Engine.TaskDAO taskDAL = df.GetTaskDAO();
            Engine.ScheduleDAO scheduleDAL = df.GetScheduleDAO();
            Engine.CommonDao commonAccessDAO = df.GetCommonDao();

            long collectorGroupID = collector.CollectorGroupID;
            
            // Child rows go first: collected data and thresholds for this collector are removed
            // before the collector and its group.
            string selectCommand = "Delete From CollectData Where CollectorID = " + collectorid;
            commonAccessDAO.ExecuteSql(selectCommand);
            selectCommand = "Delete From CollectOIDThreshold Where CollectorID = " + collectorid;
            commonAccessDAO.ExecuteSql(selectCommand);
            // Only the first Task row for the group is used, and its schedule and the task itself
            // are deleted; with no task row this step is skipped.
            DataSet ds = taskDAL.GetDataSet(" CollectorGroupID = " + collectorGroupID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                long taskID = Convert.ToInt64(ds.Tables[0].Rows[0]["TaskID"]);
                long scheduleID = Convert.ToInt64(ds.Tables[0].Rows[0]["ScheduleID"]);
                selectCommand = "Delete From Schedule Where ScheduleID = " + scheduleID;
                commonAccessDAO.ExecuteSql(selectCommand);
                selectCommand = "Delete From Task Where TaskID = " + taskID;
                commonAccessDAO.ExecuteSql(selectCommand);
            }
            // The collector row is deleted first, then the CollectorGroup row it pointed to, using
            // the group ID read at the start.
            selectCommand = "Delete From Collector Where CollectorID = " + collectorid;
            commonAccessDAO.ExecuteSql(selectCommand);
            selectCommand = "Delete From CollectorGroup Where CollectorGroupID = " + collectorGroupID;
            commonAccessDAO.ExecuteSql(selectCommand);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public override Collector GetCollector(long collectorid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [CollectorID],[CollectorGroupID],[Name],[DeviceID],[PortID],[TimeInterval],[StartTime],[EndTime],[GetComm],[IfSetOID],[CollectorStatus],[CycleAmout] from Collector ");
            strSql.Append(" where CollectorID=@CollectorID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@CollectorID", OleDbType.BigInt,8)			};
            parameters[0].Value = collectorid;
            Collector model = new Collector();
            OleDbHelper oleDB = new OleDbHelper();
            DataSet ds = oleDB.GetDataSet(strSql.ToString(), parameters);
            // An ID with no row yields null rather than an empty entity.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            // If several rows came back, the fields of the last one would remain in the model.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                model.CollectorID = Convert.ToInt64(dr["CollectorID"]);
                model.CollectorGroupID = Convert.ToInt64(dr["CollectorGroupID"]);
                model.Name = dr["Name"].ToString();
                model.DeviceID = Convert.ToInt64(dr["DeviceID"]);
                model.PortID = dr["PortID"].ToString();
                // The (int) casts unbox directly, so these columns must hold Int32 values.
                // Convert.ToInt64 is used for the long fields and accepts any numeric column type.
                model.TimeInterval = (int)dr["TimeInterval"];
                // A null time becomes DateTime.MinValue, the same marker Add and Update turn back
                // into a database null.
                if (dr["StartTime"].Equals(System.DBNull.Value))
                {
                    model.StartTime = DateTime.MinValue;
                }
                else
                {
                    model.StartTime = (DateTime)dr["StartTime"];
                }
                if (dr["EndTime"].Equals(System.DBNull.Value))
                {
                    model.EndTime = DateTime.MinValue;
                }
                else
                {
                    model.EndTime = (DateTime)dr["EndTime"];
                }
                model.GetComm = dr["GetComm"].ToString();
                model.IfSetOID = (int)dr["IfSetOID"];
                model.CollectorStatus = (int)dr["CollectorStatus"];
                model.CycleAmout = Convert.ToInt64(dr["CycleAmout"]);
            }
            return model;
        }
	}
}
