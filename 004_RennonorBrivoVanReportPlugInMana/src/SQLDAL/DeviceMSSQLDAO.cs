/*
 * Maps rows of the Device table to Device entities and back through SQL Server, for the DeviceDAO
 * contract. Every method builds its statement in a StringBuilder, creates a fresh SqlService aimed
 * at Constant.SqlString and runs it on its own connection, so calls share no state. Add, Update,
 * Delete and GetDevice bind values through SqlParameter arrays whose order must match the index
 * assignments that follow, while GetDataSet appends caller text as its filter. GetDevice is the
 * reverse of Update: it reads the same eighteen columns back into a new entity.
 */
using System;
using System.Data;
using System.Text;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	#region CreateByCodeSmith

	/// <summary>
	/// Device数据访问类:Device
	/// </summary>
	public class DeviceMSSQLDAO : Rennonor.BrivoVan.ReportPlugInManagement.Engine.DeviceDAO
	{
		#region  BasicMethod

		/// <summary>
		/// Returns the whole Device table, or the rows matching strWhere, in the first table of a
		/// new DataSet; a null strWhere throws at Trim before any query is built.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [DeviceID],[SubmapID],[DeviceName],[TypeName],[IntfCount],[GetComm],[SetComm],[TrapComm],[Description],[State],[UpPortNum],[Property],[RectLeft],[RectTop],[RectWidth],[RectHeight],[PortNum],[Safeguard] ");
			strSql.Append(" FROM Device ");
			if(strWhere.Trim()!="")
			{
				// The filter text is appended verbatim with no parameters, so it must be a
				// complete SQL condition such as SubmapID = 3.
				strSql.Append(" where "+strWhere);
			}
            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            return helper.ExecuteSqlDataSet(strSql.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public override void Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Device device)
		{
			// DeviceID is absent from the column list and nothing reads a new ID back, so the
			// entity's DeviceID is left unchanged by the insert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Device(");
			strSql.Append("[SubmapID],[DeviceName],[TypeName],[IntfCount],[GetComm],[SetComm],[TrapComm],[Description],[State],[UpPortNum],[Property],[RectLeft],[RectTop],[RectWidth],[RectHeight],[PortNum],[Safeguard])");
			strSql.Append(" values (");
			strSql.Append("@SubmapID,@DeviceName,@TypeName,@IntfCount,@GetComm,@SetComm,@TrapComm,@Description,@State,@UpPortNum,@Property,@RectLeft,@RectTop,@RectWidth,@RectHeight,@PortNum,@Safeguard)");

            // Positions here fix the indexes used below, SubmapID at 0 through Safeguard at 16, so
            // adding a parameter in the middle shifts every later index. For VarChar parameters
            // the size is the most characters sent: a 40-character DeviceName goes out as its
            // first 30.
            SqlParameter[] parameters = {
					new SqlParameter("@SubmapID", SqlDbType.BigInt,8),
					new SqlParameter("@DeviceName", SqlDbType.VarChar,30),
					new SqlParameter("@TypeName", SqlDbType.VarChar,50),
					new SqlParameter("@IntfCount", SqlDbType.Int,4),
					new SqlParameter("@GetComm", SqlDbType.VarChar,20),
					new SqlParameter("@SetComm", SqlDbType.VarChar,20),
					new SqlParameter("@TrapComm", SqlDbType.VarChar,20),
					new SqlParameter("@Description", SqlDbType.VarChar,60),
					new SqlParameter("@State", SqlDbType.SmallInt,2),
					new SqlParameter("@UpPortNum", SqlDbType.VarChar,10),
					new SqlParameter("@Property", SqlDbType.SmallInt,2),
					new SqlParameter("@RectLeft", SqlDbType.Int,4),
					new SqlParameter("@RectTop", SqlDbType.Int,4),
					new SqlParameter("@RectWidth", SqlDbType.Int,4),
					new SqlParameter("@RectHeight", SqlDbType.Int,4),
					new SqlParameter("@PortNum", SqlDbType.Int,4),
					new SqlParameter("@Safeguard", SqlDbType.Int,4)};
			parameters[0].Value = device.SubmapID;
			parameters[1].Value = device.DeviceName;
			parameters[2].Value = device.TypeName;
			parameters[3].Value = device.IntfCount;
			parameters[4].Value = device.GetComm;
			parameters[5].Value = device.SetComm;
			parameters[6].Value = device.TrapComm;
			parameters[7].Value = device.Description;
			parameters[8].Value = device.State;
			parameters[9].Value = device.UpPortNum;
			parameters[10].Value = device.Property;
			parameters[11].Value = device.RectLeft;
			parameters[12].Value = device.RectTop;
			parameters[13].Value = device.RectWidth;
			parameters[14].Value = device.RectHeight;
			parameters[15].Value = device.PortNum;
			parameters[16].Value = device.Safeguard;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            helper.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public override void Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Device device)
		{
			// Overwrites every column of the row whose DeviceID matches device.DeviceID; there is
			// no partial update, so fields left at their defaults are written too.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Device set ");
			strSql.Append("[SubmapID]=@SubmapID,[DeviceName]=@DeviceName,[TypeName]=@TypeName,[IntfCount]=@IntfCount,[GetComm]=@GetComm,[SetComm]=@SetComm,[TrapComm]=@TrapComm,[Description]=@Description,[State]=@State,[UpPortNum]=@UpPortNum,[Property]=@Property,[RectLeft]=@RectLeft,[RectTop]=@RectTop,[RectWidth]=@RectWidth,[RectHeight]=@RectHeight,[PortNum]=@PortNum,[Safeguard]=@Safeguard");
			strSql.Append(" where DeviceID=@DeviceID ");

            // Same order as in Add, with DeviceID appended last at index 17 to feed the where
            // clause.
            SqlParameter[] parameters = {
					new SqlParameter("@SubmapID", SqlDbType.BigInt,8),
					new SqlParameter("@DeviceName", SqlDbType.VarChar,30),
					new SqlParameter("@TypeName", SqlDbType.VarChar,50),
					new SqlParameter("@IntfCount", SqlDbType.Int,4),
					new SqlParameter("@GetComm", SqlDbType.VarChar,20),
					new SqlParameter("@SetComm", SqlDbType.VarChar,20),
					new SqlParameter("@TrapComm", SqlDbType.VarChar,20),
					new SqlParameter("@Description", SqlDbType.VarChar,60),
					new SqlParameter("@State", SqlDbType.SmallInt,2),
					new SqlParameter("@UpPortNum", SqlDbType.VarChar,10),
					new SqlParameter("@Property", SqlDbType.SmallInt,2),
					new SqlParameter("@RectLeft", SqlDbType.Int,4),
					new SqlParameter("@RectTop", SqlDbType.Int,4),
					new SqlParameter("@RectWidth", SqlDbType.Int,4),
					new SqlParameter("@RectHeight", SqlDbType.Int,4),
					new SqlParameter("@PortNum", SqlDbType.Int,4),
					new SqlParameter("@Safeguard", SqlDbType.Int,4),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8)};
			parameters[0].Value = device.SubmapID;
			parameters[1].Value = device.DeviceName;
			parameters[2].Value = device.TypeName;
			parameters[3].Value = device.IntfCount;
			parameters[4].Value = device.GetComm;
			parameters[5].Value = device.SetComm;
			parameters[6].Value = device.TrapComm;
			parameters[7].Value = device.Description;
			parameters[8].Value = device.State;
			parameters[9].Value = device.UpPortNum;
			parameters[10].Value = device.Property;
			parameters[11].Value = device.RectLeft;
			parameters[12].Value = device.RectTop;
			parameters[13].Value = device.RectWidth;
			parameters[14].Value = device.RectHeight;
			parameters[15].Value = device.PortNum;
			parameters[16].Value = device.Safeguard;
			parameters[17].Value = device.DeviceID;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            // The row count is dropped, so an unknown DeviceID changes nothing and raises no
            // error.
            helper.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long deviceid)
		{
			
			// Removes the row with the given DeviceID; if none matches, the statement affects zero
			// rows and returns without error.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Device ");
			strSql.Append(" where DeviceID=@DeviceID ");

            SqlParameter[] parameters = {
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8)			};
			parameters[0].Value = deviceid;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            helper.ExecuteSql(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Device GetDevice(long deviceid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [DeviceID],[SubmapID],[DeviceName],[TypeName],[IntfCount],[GetComm],[SetComm],[TrapComm],[Description],[State],[UpPortNum],[Property],[RectLeft],[RectTop],[RectWidth],[RectHeight],[PortNum],[Safeguard] from Device ");
			strSql.Append(" where DeviceID=@DeviceID ");

            SqlParameter[] parameters = {
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8)			};
			parameters[0].Value = deviceid;

			// The entity is created before the query but handed back only when a row is found.
			Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Device device=new Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Device();
            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            DataSet ds = helper.ExecuteSqlDataSet(strSql.ToString(), parameters);
			// Zero rows gives null; otherwise the loop copies each row into the same entity, so
			// with duplicate DeviceIDs the last row's values win.
			if(ds.Tables[0].Rows.Count>0)
			{
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					// Convert.ToInt64 accepts any numeric column type, whereas the direct casts
					// below need the exact boxed type, int for Int columns and short for SmallInt,
					// or they throw InvalidCastException.
					device.DeviceID = Convert.ToInt64(row["DeviceID"]);
					device.SubmapID = Convert.ToInt64(row["SubmapID"]);
					// ToString turns a database null into an empty string, so text columns never
					// come back as null.
					device.DeviceName = row["DeviceName"].ToString();
					device.TypeName = row["TypeName"].ToString();
					// A database null in any cast column throws, since DBNull cannot be unboxed to
					// int or short.
					device.IntfCount=(int)row["IntfCount"];
					device.GetComm=row["GetComm"].ToString();
					device.SetComm=row["SetComm"].ToString();
					device.TrapComm=row["TrapComm"].ToString();
					device.Description=row["Description"].ToString();
					// State and Property are read as short, matching the SmallInt parameters used
					// to write them.
					device.State=(short)row["State"];
					device.UpPortNum=row["UpPortNum"].ToString();
					device.Property=(short)row["Property"];
					device.RectLeft=(int)row["RectLeft"];
					device.RectTop=(int)row["RectTop"];
					device.RectWidth=(int)row["RectWidth"];
					device.RectHeight=(int)row["RectHeight"];
					device.PortNum=(int)row["PortNum"];
					device.Safeguard=(int)row["Safeguard"];
				}
				return device;
			}
			else
			{
				return null;
			}
		}

		#endregion  BasicMethod
	}
	#endregion
}
