/*
 * Reads and writes rows of the Interface1 table in an OLE DB database, filling or reading
 * Interface1 entities for the Interface1DAO contract. Each method builds its SQL text in a
 * StringBuilder, creates a fresh OleDbHelper and hands it the text, along with an OleDbParameter
 * array where values are passed. No connection or state is kept between calls, so the methods can
 * be called in any order.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools; 
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	public class Interface1AccessDAO : Interface1DAO
	{
		public override DataSet GetDataSet(string strWhere) 
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [InterfaceID],[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment] ");
			strSql.Append(" FROM Interface1 ");
			// strWhere is appended verbatim after WHERE, so callers must pass valid SQL condition
			// text. An empty or all-blank string selects every row, and a null string throws on
			// Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			OleDbHelper helper= new OleDbHelper();
			return helper.GetDataSet(strSql.ToString());
		}
			
		/// <summary>
		/// 添加一条记录
		/// </summary>
		public override void Add(Interface1 interface1)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Interface1(");
			strSql.Append("[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment])");
			strSql.Append(" values (");
			// The OLE DB provider binds parameters by position, not by the @names, so the array
			// below must list them in the same order as the placeholders here. InterfaceID is left
			// out, and the entity's InterfaceID is not set after the insert.
			strSql.Append("@Portid,@DeviceID,@IPAddr,@IntfType,@SubnetMask,@State,@Comment)");

			OleDbParameter[] parameters = {
										new OleDbParameter("@Portid", OleDbType.VarChar,23),
										new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
										new OleDbParameter("@IPAddr", OleDbType.VarChar,20),
										new OleDbParameter("@IntfType", OleDbType.Integer,4),
										new OleDbParameter("@SubnetMask", OleDbType.VarChar,15),
										new OleDbParameter("@State", OleDbType.SmallInt,2),
										new OleDbParameter("@Comment", OleDbType.VarChar,20)};
			parameters[0].Value = interface1.Portid;
			parameters[1].Value = interface1.DeviceID;
			parameters[2].Value = interface1.IPAddr;
			parameters[3].Value = interface1.IntfType;
			parameters[4].Value = interface1.SubnetMask;
			parameters[5].Value = interface1.State;
			parameters[6].Value = interface1.Comment;

			OleDbHelper helper= new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);
		}		
		/// <summary>
		/// 更新一条记录
		/// </summary>
		public override void Update(Interface1 interface1)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Interface1 set ");
			strSql.Append("[Portid]=@Portid,[DeviceID]=@DeviceID,[IPAddr]=@IPAddr,[IntfType]=@IntfType,[SubnetMask]=@SubnetMask,[State]=@State,[Comment]=@Comment");
			// @InterfaceID comes last in the text, so it must also be the last array entry; moving
			// it earlier would bind the values to the wrong columns.
			strSql.Append(" where InterfaceID=@InterfaceID ");
			OleDbParameter[] parameters = {
										new OleDbParameter("@Portid", OleDbType.VarChar,23),
										new OleDbParameter("@DeviceID", OleDbType.BigInt,8),
										new OleDbParameter("@IPAddr", OleDbType.VarChar,20),
										new OleDbParameter("@IntfType", OleDbType.Integer,4),
										new OleDbParameter("@SubnetMask", OleDbType.VarChar,15),
										new OleDbParameter("@State", OleDbType.SmallInt,2),
										new OleDbParameter("@Comment", OleDbType.VarChar,20),
										new OleDbParameter("@InterfaceID", OleDbType.BigInt,8)};
			parameters[0].Value = interface1.Portid;
			parameters[1].Value = interface1.DeviceID;
			parameters[2].Value = interface1.IPAddr;
			parameters[3].Value = interface1.IntfType;
			parameters[4].Value = interface1.SubnetMask;
			parameters[5].Value = interface1.State;
			parameters[6].Value = interface1.Comment;
			parameters[7].Value = interface1.InterfaceID;

			OleDbHelper helper= new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);		
		}

		/// <summary>
		/// 删除一条记录
		/// </summary>
		public override void Delete(long interfaceid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Interface1 ");
			strSql.Append(" where InterfaceID=@InterfaceID ");
						
			OleDbParameter[] parameters = {
										new OleDbParameter("@InterfaceID", OleDbType.BigInt,8)};
			parameters[0].Value = interfaceid;
			OleDbHelper helper= new OleDbHelper();
			helper.ExecuteSql(strSql.ToString(),parameters);

		}		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override   Interface1 GetInterface1(long interfaceid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [InterfaceID],[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment] from Interface1 ");
			strSql.Append(" where InterfaceID=@InterfaceID ");

			OleDbParameter[] parameters = {
										new OleDbParameter("@InterfaceID", OleDbType.BigInt,8)};
			parameters[0].Value = interfaceid;

			Interface1  interface1 = new Interface1 ();			
			OleDbHelper helper= new OleDbHelper();
			DataSet ds=helper.GetDataSet(strSql.ToString(),parameters);
			// A key with no matching row gives null rather than an empty entity.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{				
				// If several rows share the InterfaceID, each one overwrites the fields, so the
				// last row wins.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					interface1.InterfaceID=Convert.ToInt64(row["InterfaceID"]);
					interface1.Portid= row["Portid"].ToString();
					interface1.DeviceID=Convert.ToInt64(row["DeviceID"]);
					interface1.IPAddr= row["IPAddr"].ToString();
					// These direct casts need the column to hold exactly an int and a short; any
					// other numeric type or DBNull throws InvalidCastException, whereas
					// Convert.ToInt64 above accepts any numeric column.
					interface1.IntfType=(int)row["IntfType"];
					interface1.SubnetMask= row["SubnetMask"].ToString();
					interface1.State=(short)row["State"];
					interface1.Comment= row["Comment"].ToString();
					
					}

				return interface1;
			}
		}



	}
}
