/*
 * Maps Submap rows in SQL Server to Submap objects for listing, insert, update, delete and lookup
 * by ID. Every method builds its SQL text in a StringBuilder, creates a new SqlService, sets its
 * connection string from Constant.SqlString and runs the statement, so no connection or service
 * object is shared between calls. Apart from the caller-written filter in GetDataSet, values go
 * through typed SqlParameter objects, whose array positions must match the assignments below them.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	/// <summary>
	/// 数据访问类:Submap
	/// </summary>
	public class SubmapMSSQLDAO:SubmapDAO
	{
		/// <summary>
		/// 获取数据列表
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [SubmapID],[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID] ");
			strSql.Append(" FROM Submap ");
			// strWhere is inserted as raw SQL after WHERE, so it must be a complete condition such
			// as "ZoneID=3". An empty or whitespace-only string returns every row, and null throws
			// on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			SqlService service=new SqlService();
			service.ConnectionString=Constant.SqlString;
			return service.ExecuteSqlDataSet(strSql.ToString());
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public override void  Add(Submap submap)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Submap(");
			// SubmapID is left out of the column list and never read back, so the submap passed in
			// keeps whatever SubmapID it had.
			strSql.Append("[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID])");
			strSql.Append(" values (");
			strSql.Append("@Parentmapid,@ZoneID,@SubmapName,@DeviceCount,@LinkCount,@BackgroundFile,@SubmapType,@GatewayIP,@SubnetMask,@SubmapColor,@DomainID)");
			SqlParameter[] parameters ={					
					new SqlParameter("@Parentmapid",SqlDbType.BigInt,8),
					new SqlParameter("@ZoneID",SqlDbType.BigInt,8),
					new SqlParameter("@SubmapName",SqlDbType.VarChar,50),
					new SqlParameter("@DeviceCount",SqlDbType.Int,4),
					new SqlParameter("@LinkCount",SqlDbType.Int,4),
					new SqlParameter("@BackgroundFile",SqlDbType.VarChar,255),
					new SqlParameter("@SubmapType",SqlDbType.VarChar,50),
					new SqlParameter("@GatewayIP",SqlDbType.VarChar,20),
					new SqlParameter("@SubnetMask",SqlDbType.VarChar,50),
					new SqlParameter("@SubmapColor",SqlDbType.BigInt,8),
					new SqlParameter("@DomainID",SqlDbType.BigInt,8)};
			// Indexes follow the declaration order above, so index 0 is Parentmapid here, unlike
			// Update, where index 0 is SubmapID. Adding a column means adding both the parameter
			// and its assignment at the same position.
			parameters[0].Value = submap.Parentmapid;
			parameters[1].Value = submap.ZoneID;
			parameters[2].Value = submap.SubmapName;
			parameters[3].Value = submap.DeviceCount;
			parameters[4].Value = submap.LinkCount;
			parameters[5].Value = submap.BackgroundFile;
			parameters[6].Value = submap.SubmapType;
			parameters[7].Value = submap.GatewayIP;
			parameters[8].Value = submap.SubnetMask;
			parameters[9].Value = submap.SubmapColor;
			parameters[10].Value = submap.DomainID;

			SqlService service=new SqlService();
			service.ConnectionString=Constant.SqlString;
			service.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public override void  Update(Submap submap)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Submap set ");
			strSql.Append("[Parentmapid]=@Parentmapid,[ZoneID]=@ZoneID,[SubmapName]=@SubmapName,[DeviceCount]=@DeviceCount,[LinkCount]=@LinkCount,[BackgroundFile]=@BackgroundFile,[SubmapType]=@SubmapType,[GatewayIP]=@GatewayIP,[SubnetMask]=@SubnetMask,[SubmapColor]=@SubmapColor,[DomainID]=@DomainID");
			// Because the WHERE clause selects on SubmapID, all eleven other columns are
			// overwritten from the object, and fields left at their defaults on submap replace the
			// stored values.
			strSql.Append(" where SubmapID=@SubmapID ");
			SqlParameter[] parameters ={					
					new SqlParameter("@SubmapID",SqlDbType.BigInt,8),
					new SqlParameter("@Parentmapid",SqlDbType.BigInt,8),
					new SqlParameter("@ZoneID",SqlDbType.BigInt,8),
					new SqlParameter("@SubmapName",SqlDbType.VarChar,50),
					new SqlParameter("@DeviceCount",SqlDbType.Int,4),
					new SqlParameter("@LinkCount",SqlDbType.Int,4),
					new SqlParameter("@BackgroundFile",SqlDbType.VarChar,255),
					new SqlParameter("@SubmapType",SqlDbType.VarChar,50),
					new SqlParameter("@GatewayIP",SqlDbType.VarChar,20),
					new SqlParameter("@SubnetMask",SqlDbType.VarChar,50),
					new SqlParameter("@SubmapColor",SqlDbType.BigInt,8),
					new SqlParameter("@DomainID",SqlDbType.BigInt,8)};
			// Index 0 holds the key for the WHERE clause, and the remaining indexes are shifted by
			// one compared with Add.
			parameters[0].Value = submap.SubmapID;
			parameters[1].Value = submap.Parentmapid;
			parameters[2].Value = submap.ZoneID;
			parameters[3].Value = submap.SubmapName;
			parameters[4].Value = submap.DeviceCount;
			parameters[5].Value = submap.LinkCount;
			parameters[6].Value = submap.BackgroundFile;
			parameters[7].Value = submap.SubmapType;
			parameters[8].Value = submap.GatewayIP;
			parameters[9].Value = submap.SubnetMask;
			parameters[10].Value = submap.SubmapColor;
			parameters[11].Value = submap.DomainID;

			SqlService service=new SqlService();
			service.ConnectionString=Constant.SqlString;
			service.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long submapid)
		{
			StringBuilder strSql=new StringBuilder();
			// Removes at most the row with the given SubmapID; an ID with no row makes the DELETE
			// affect zero rows.
			strSql.Append("delete Submap ");
			strSql.Append(" where SubmapID=@SubmapID ");
			SqlParameter[] parameters ={
					new SqlParameter("@SubmapID",SqlDbType.BigInt,8)}; 
			parameters[0].Value = submapid;

			SqlService service=new SqlService();
			service.ConnectionString=Constant.SqlString;
			service.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Submap GetSubmap(long submapid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [SubmapID],[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID] from Submap ");
			strSql.Append(" where SubmapID=@SubmapID ");
			SqlParameter[] parameters ={
					new SqlParameter("@SubmapID",SqlDbType.BigInt,8)}; 
			parameters[0].Value = submapid;
			// The object is created before the query, but it is returned only when at least one
			// row comes back.
			Submap submap=new Submap();
			SqlService service=new SqlService();
			service.ConnectionString=Constant.SqlString;
			DataSet ds=service.ExecuteSqlDataSet(strSql.ToString(),parameters);

			// A missing ID gives null rather than an empty Submap, so callers must check for null.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// The filter is on SubmapID, so normally one row comes back; if more did, each
				// would overwrite the same object and the last row would win.
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					// The casts unbox directly, so BigInt columns must come back as long and Int
					// columns as int. A DBNull in any of them throws InvalidCastException, while a
					// DBNull in a string column becomes an empty string through ToString.
					submap.SubmapID = (long)row["SubmapID"];
					submap.Parentmapid = (long)row["Parentmapid"];
					submap.ZoneID = (long)row["ZoneID"];
					submap.SubmapName = row["SubmapName"].ToString();
					submap.DeviceCount = (int)row["DeviceCount"];
					submap.LinkCount = (int)row["LinkCount"];
					submap.BackgroundFile = row["BackgroundFile"].ToString();
					submap.SubmapType = row["SubmapType"].ToString();
					submap.GatewayIP = row["GatewayIP"].ToString();
					submap.SubnetMask = row["SubnetMask"].ToString();
					submap.SubmapColor = (long)row["SubmapColor"];
					submap.DomainID = (long)row["DomainID"];
				}
				return submap;
			}
		}

	}
}
