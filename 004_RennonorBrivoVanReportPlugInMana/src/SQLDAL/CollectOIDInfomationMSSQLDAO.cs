/*
 * Implements CollectOIDInfomationDAO against SQL Server through SqlService, creating a new helper
 * on every call. Each helper is given Constant.SqlString as its connection string. Each method
 * builds SQL text, binds SqlParameter values by name, and either executes a statement or fills a
 * DataSet, with nothing shared between calls. Add is the only method that changes the entity it
 * receives: it writes the newly generated identity back into ID. GetCollectOIDInfomation returns
 * null when no row has the given ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	#region CreateByCodeSmith

	/// <summary>
	/// CollectOIDInfomation数据访问类:CollectOIDInfomation
	/// </summary>
	public class CollectOIDInfomationMSSQLDAO:CollectOIDInfomationDAO
	{
		#region  BasicMethod

		/// <summary>
		/// Returns the nine columns for rows matching strWhere, which is appended as-is after
		/// "where". A blank string returns every row, and null throws on Trim.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute] ");
			strSql.Append(" FROM CollectOIDInfomation ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            SqlService helper = new SqlService();
            // Every method sets this same connection string before executing, so all calls go to
            // the database named by Constant.SqlString.
            helper.ConnectionString = Constant.SqlString;
            return helper.ExecuteSqlDataSet(strSql.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public override void Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDInfomation collectOIDInfomation)
		{
			// Sends a two-statement batch: the insert, then a select that copies @@identity into
			// the output parameter @inputID.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CollectOIDInfomation(");
            strSql.Append("[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute])");
			strSql.Append(" values (");
            strSql.Append("@OID,@OIDType,@RelateDeviceType,@Meaning,@IfDevice,@IfPercent,@IfPublic,@IfAbsolute);");
            // The select runs over the table, so the assignment repeats once per row with the same
            // @@identity value. The row just inserted guarantees at least one assignment.
            strSql.Append("Select @inputID = @@identity From CollectOIDInfomation;");//返回刚插入记录的标识值

            // The Output direction lets SQL Server hand @inputID back after execution; BigInt
            // matches the long cast used to read it below.
            SqlParameter parameterID = new SqlParameter("@inputID", SqlDbType.BigInt);
            parameterID.Direction = ParameterDirection.Output;
            // parameterID is placed last so that parameters[parameters.Length - 1] reads it back.
            // Its Value is left unset before the call.
            SqlParameter[] parameters = {
					new SqlParameter("@OID", SqlDbType.VarChar,50),
					new SqlParameter("@OIDType", SqlDbType.Int,4),
					new SqlParameter("@RelateDeviceType", SqlDbType.VarChar,200),
					new SqlParameter("@Meaning", SqlDbType.VarChar,50),
					new SqlParameter("@IfDevice", SqlDbType.Int,4),
					new SqlParameter("@IfPercent", SqlDbType.Int,4),
					new SqlParameter("@IfPublic", SqlDbType.Int,4),
					new SqlParameter("@IfAbsolute", SqlDbType.Int,4),
                    parameterID};
			parameters[0].Value = collectOIDInfomation.OID;
			parameters[1].Value = collectOIDInfomation.OIDType;
			parameters[2].Value = collectOIDInfomation.RelateDeviceType;
			parameters[3].Value = collectOIDInfomation.Meaning;
			parameters[4].Value = collectOIDInfomation.IfDevice;
			parameters[5].Value = collectOIDInfomation.IfPercent;
			parameters[6].Value = collectOIDInfomation.IfPublic;
			parameters[7].Value = collectOIDInfomation.IfAbsolute;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            helper.ExecuteSql(strSql.ToString(), parameters);
            // Reads the value written into the output parameter. (long) is an unboxing cast, so a
            // DBNull value there would throw InvalidCastException.
            collectOIDInfomation.ID = (long)parameters[parameters.Length - 1].Value;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public override void Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDInfomation collectOIDInfomation)
		{
			// Overwrites all eight data columns of the row whose ID matches, and never changes ID
			// itself. @ID comes first in this array, unlike in Add, which SqlClient allows because
			// it matches parameters by name.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CollectOIDInfomation set ");
			strSql.Append("[OID]=@OID,[OIDType]=@OIDType,[RelateDeviceType]=@RelateDeviceType,[Meaning]=@Meaning,[IfDevice]=@IfDevice,[IfPercent]=@IfPercent,[IfPublic]=@IfPublic,[IfAbsolute]=@IfAbsolute");
			strSql.Append(" where ID=@ID ");

            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8),
					new SqlParameter("@OID", SqlDbType.VarChar,50),
					new SqlParameter("@OIDType", SqlDbType.Int,4),
					new SqlParameter("@RelateDeviceType", SqlDbType.VarChar,200),
					new SqlParameter("@Meaning", SqlDbType.VarChar,50),
					new SqlParameter("@IfDevice", SqlDbType.Int,4),
					new SqlParameter("@IfPercent", SqlDbType.Int,4),
					new SqlParameter("@IfPublic", SqlDbType.Int,4),
					new SqlParameter("@IfAbsolute", SqlDbType.Int,4)};
			// Every data field sits one index later than in Add because @ID occupies slot 0.
			parameters[0].Value = collectOIDInfomation.ID;
			parameters[1].Value = collectOIDInfomation.OID;
			parameters[2].Value = collectOIDInfomation.OIDType;
			parameters[3].Value = collectOIDInfomation.RelateDeviceType;
			parameters[4].Value = collectOIDInfomation.Meaning;
			parameters[5].Value = collectOIDInfomation.IfDevice;
			parameters[6].Value = collectOIDInfomation.IfPercent;
			parameters[7].Value = collectOIDInfomation.IfPublic;
			parameters[8].Value = collectOIDInfomation.IfAbsolute;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            helper.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public override void Delete(long id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// "delete CollectOIDInfomation" without FROM is valid T-SQL. An unmatched id deletes
			// nothing, and the count is discarded.
			strSql.Append("delete CollectOIDInfomation ");
			strSql.Append(" where ID=@ID ");

            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8)			};
			parameters[0].Value = id;

            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            helper.ExecuteSql(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDInfomation GetCollectOIDInfomation(long id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute] from CollectOIDInfomation ");
			strSql.Append(" where ID=@ID ");

            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt,8)			};
			parameters[0].Value = id;

			Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDInfomation collectOIDInfomation=new Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectOIDInfomation();
            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            DataSet ds = helper.ExecuteSqlDataSet(strSql.ToString(), parameters);
			// Tables[0] is read without a check, so ExecuteSqlDataSet must return at least one
			// table.
			if(ds.Tables[0].Rows.Count>0)
			{
				// Should several rows share an ID, later rows overwrite earlier ones and the last
				// one wins.
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					// The unboxing casts need the columns to arrive exactly as Int64 and Int32.
					// Any other numeric type or a DBNull throws InvalidCastException, while the
					// string fields use ToString and turn DBNull into "".
					collectOIDInfomation.ID=(long)row["ID"];
					collectOIDInfomation.OID=row["OID"].ToString();
					collectOIDInfomation.OIDType=(int)row["OIDType"];
					collectOIDInfomation.RelateDeviceType=row["RelateDeviceType"].ToString();
					collectOIDInfomation.Meaning=row["Meaning"].ToString();
					collectOIDInfomation.IfDevice=(int)row["IfDevice"];
					collectOIDInfomation.IfPercent=(int)row["IfPercent"];
					collectOIDInfomation.IfPublic=(int)row["IfPublic"];
					collectOIDInfomation.IfAbsolute=(int)row["IfAbsolute"];
				}
				return collectOIDInfomation;
			}
			else
			{
				// Null, not an empty entity, tells the caller that no row had this ID.
				return null;
			}
		}

		#endregion  BasicMethod
	}
	#endregion
}
