/*
 * Reads and writes the Submap table through OleDbHelper: a filtered list, insert, update by
 * SubmapID, delete by SubmapID, and a single-row load into a Submap entity. Every method builds
 * its SQL text, creates a new OleDbHelper and runs one statement. Values travel as OleDb
 * parameters, except in GetDataSet, whose filter is pasted into the text.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	/// <summary>
	/// 数据访问类:Submap
	/// </summary>
	public class SubmapAccessDAO:SubmapDAO
	{
		/// <summary>
		/// 获取数据列表
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			// The twelve columns listed here are the same, and in the same order, as in GetSubmap.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [SubmapID],[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID] ");
			strSql.Append(" FROM Submap ");
			// A filter that is empty or only spaces adds no where clause; otherwise it is appended
			// as written, e.g. ZoneID = 3 ends the text with where ZoneID = 3.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			OleDbHelper helper = new OleDbHelper();
			return helper.GetDataSet(strSql.ToString());
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public override void  Add(Submap submap)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Submap(");
			// SubmapID is not in the column list, so Add never writes its value.
			strSql.Append("[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID])");
			strSql.Append(" values (");
			strSql.Append("@Parentmapid,@ZoneID,@SubmapName,@DeviceCount,@LinkCount,@BackgroundFile,@SubmapType,@GatewayIP,@SubnetMask,@SubmapColor,@DomainID)");
			// The eleven parameters follow the placeholder order of the values list. The sizes
			// give the declared maximum of the text columns, e.g. 20 for GatewayIP and 255 for
			// BackgroundFile.
			OleDbParameter[] parameters ={					
					new OleDbParameter("@Parentmapid",OleDbType.BigInt,8),
					new OleDbParameter("@ZoneID",OleDbType.BigInt,8),
					new OleDbParameter("@SubmapName",OleDbType.VarChar,50),
					new OleDbParameter("@DeviceCount",OleDbType.Integer,4),
					new OleDbParameter("@LinkCount",OleDbType.Integer,4),
					new OleDbParameter("@BackgroundFile",OleDbType.VarChar,255),
					new OleDbParameter("@SubmapType",OleDbType.VarChar,50),
					new OleDbParameter("@GatewayIP",OleDbType.VarChar,20),
					new OleDbParameter("@SubnetMask",OleDbType.VarChar,50),
					new OleDbParameter("@SubmapColor",OleDbType.BigInt,8),
					new OleDbParameter("@DomainID",OleDbType.BigInt,8)};
			// Each index matches the parameter at the same position above, from 0 for Parentmapid
			// through 10 for DomainID.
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

			OleDbHelper helper = new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public override void  Update(Submap submap)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Submap set ");
			strSql.Append("[Parentmapid]=@Parentmapid,[ZoneID]=@ZoneID,[SubmapName]=@SubmapName,[DeviceCount]=@DeviceCount,[LinkCount]=@LinkCount,[BackgroundFile]=@BackgroundFile,[SubmapType]=@SubmapType,[GatewayIP]=@GatewayIP,[SubnetMask]=@SubnetMask,[SubmapColor]=@SubmapColor,[DomainID]=@DomainID");
			strSql.Append(" where SubmapID=@SubmapID ");
			// OleDb binds parameters by position, so SubmapID, last in the text, is last here.
			OleDbParameter[] parameters ={					
					new OleDbParameter("@Parentmapid",OleDbType.BigInt,8),
					new OleDbParameter("@ZoneID",OleDbType.BigInt,8),
					new OleDbParameter("@SubmapName",OleDbType.VarChar,50),
					new OleDbParameter("@DeviceCount",OleDbType.Integer,4),
					new OleDbParameter("@LinkCount",OleDbType.Integer,4),
					new OleDbParameter("@BackgroundFile",OleDbType.VarChar,255),
					new OleDbParameter("@SubmapType",OleDbType.VarChar,50),
					new OleDbParameter("@GatewayIP",OleDbType.VarChar,20),
					new OleDbParameter("@SubnetMask",OleDbType.VarChar,50),
					new OleDbParameter("@SubmapColor",OleDbType.BigInt,8),
					new OleDbParameter("@DomainID",OleDbType.BigInt,8),
					new OleDbParameter("@SubmapID",OleDbType.BigInt,8)};
			// Values may be assigned in any order, because only the position in the array decides
			// which placeholder a value binds to; so SubmapID sits at index 11 and is set first
			// without harm.
			parameters[11].Value = submap.SubmapID;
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

			OleDbHelper helper = new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long submapid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Submap ");
			strSql.Append(" where SubmapID=@SubmapID ");
			// With a single parameter there is no order to keep. Deleting an ID that matches no
			// row changes nothing.
			OleDbParameter[] parameters ={
					new OleDbParameter("@SubmapID",OleDbType.BigInt,8)}; 
			parameters[0].Value = submapid;

			OleDbHelper helper = new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Submap GetSubmap(long submapid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [SubmapID],[Parentmapid],[ZoneID],[SubmapName],[DeviceCount],[LinkCount],[BackgroundFile],[SubmapType],[GatewayIP],[SubnetMask],[SubmapColor],[DomainID] from Submap ");
			strSql.Append(" where SubmapID=@SubmapID ");
			OleDbParameter[] parameters ={
					new OleDbParameter("@SubmapID",OleDbType.BigInt,8)}; 
			parameters[0].Value = submapid;
			Submap submap=new Submap();
			OleDbHelper helper = new OleDbHelper();
			DataSet ds=helper.GetDataSet(strSql.ToString(),parameters);

			// No matching row gives null, not an empty Submap, so callers must check the result.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// The loop copies every matched row into the same object, so if several rows
				// matched, the last one's values are returned.
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					// BigInt columns go through Convert.ToInt64 and text columns through ToString,
					// while DeviceCount and LinkCount are unboxed directly and so must come back
					// as Int32 values.
					submap.SubmapID = Convert.ToInt64(row["SubmapID"]);
					submap.Parentmapid = Convert.ToInt64(row["Parentmapid"]);
					submap.ZoneID = Convert.ToInt64(row["ZoneID"]);
					submap.SubmapName = row["SubmapName"].ToString();
					submap.DeviceCount = (int)row["DeviceCount"];
					submap.LinkCount = (int)row["LinkCount"];
					submap.BackgroundFile = row["BackgroundFile"].ToString();
					submap.SubmapType = row["SubmapType"].ToString();
					submap.GatewayIP = row["GatewayIP"].ToString();
					submap.SubnetMask = row["SubnetMask"].ToString();
					submap.SubmapColor = Convert.ToInt64(row["SubmapColor"]);
					submap.DomainID = Convert.ToInt64(row["DomainID"]);
				}
				return submap;
			}
		}

	}
}
