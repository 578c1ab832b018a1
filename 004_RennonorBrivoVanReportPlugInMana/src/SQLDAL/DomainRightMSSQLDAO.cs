/*
 * Implements the DomainRight data-access contract on SQL Server through Tools.SqlService, keyed by
 * the bigint DomainID. Each call creates its own SqlService and sets ConnectionString from
 * Tools.Constant.SqlString before executing. Add differs from the other writes because it returns
 * the new identity: it runs the insert and a select in one batch and copies an output parameter
 * into the entity, so callers can use domainRight.DomainID right after Add.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	public class DomainRightMSSQLDAO : DomainRightDAO
	{
		public override DataSet GetDataSet(string strWhere) 
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [DomainID],[DomainName],[Comment1],[Comment2] ");
			strSql.Append(" FROM DomainRight ");
			// strWhere is appended as raw SQL after WHERE. Blank text selects all rows, and null
			// throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}

			Tools.SqlService sqlserver= new Tools.SqlService();

			sqlserver.ConnectionString=Tools.Constant.SqlString;
			return sqlserver.ExecuteSqlDataSet(strSql.ToString());
		}
			
		/// <summary>
		/// 添加一条记录
		/// </summary>
		public override void Add(DomainRight domainRight)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into DomainRight(");
			strSql.Append("[DomainName],[Comment1],[Comment2])");
			strSql.Append(" values (");
			strSql.Append("@DomainName,@Comment1,@Comment2);");
			// In the same batch, @@identity is assigned to the output parameter @inputID. The
			// SELECT runs over DomainRight, so it assigns the same value once per row and needs
			// the table to be non-empty, which the successful insert just before ensures.
			strSql.Append("Select @inputID = @@identity From DomainRight;");			
			SqlParameter parameterID =new SqlParameter("@inputID",SqlDbType.BigInt);
			parameterID.Direction=ParameterDirection.Output;

			SqlParameter[] parameters = {
										new SqlParameter("@DomainName", SqlDbType.VarChar,20),
										new SqlParameter("@Comment1", SqlDbType.VarChar,20),
										new SqlParameter("@Comment2", SqlDbType.VarChar,20),
										parameterID};
			parameters[0].Value = domainRight.DomainName;
			parameters[1].Value = domainRight.Comment1;
			parameters[2].Value = domainRight.Comment2;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			sqlserver.ExecuteSql(strSql.ToString(),parameters);	
			// The unboxing cast needs the output to be a non-null bigint; if no identity came
			// back, it throws.
			domainRight .DomainID= (long) parameters[parameters.Length-1].Value;
		}		
		/// <summary>
		/// 更新一条记录
		/// </summary>
		public override void Update(DomainRight domainRight)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update DomainRight set ");
			strSql.Append("[DomainName]=@DomainName,[Comment1]=@Comment1,[Comment2]=@Comment2");
			strSql.Append(" where DomainID=@DomainID ");
			// SqlClient binds by name, so the array order need not follow the order in the
			// statement.
			SqlParameter[] parameters = {
										new SqlParameter("@DomainID", SqlDbType.BigInt,8),
										new SqlParameter("@DomainName", SqlDbType.VarChar,20),
										new SqlParameter("@Comment1", SqlDbType.VarChar,20),
										new SqlParameter("@Comment2", SqlDbType.VarChar,20)};
			parameters[0].Value = domainRight.DomainID;
			parameters[1].Value = domainRight.DomainName;
			parameters[2].Value = domainRight.Comment1;
			parameters[3].Value = domainRight.Comment2;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			sqlserver.ExecuteSql(strSql.ToString(),parameters);	
		}

		/// <summary>
		/// 删除一条记录
		/// </summary>
		public override void Delete(long domainid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete DomainRight ");
			strSql.Append(" where DomainID=@DomainID ");
						
			SqlParameter[] parameters = {
										new SqlParameter("@DomainID", SqlDbType.BigInt,8)};
			parameters[0].Value = domainid;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
		    sqlserver.ExecuteSql(strSql.ToString(),parameters);	

		}		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override DomainRight GetDomainRight(long domainid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [DomainID],[DomainName],[Comment1],[Comment2] from DomainRight ");
			strSql.Append(" where DomainID=@DomainID ");

			SqlParameter[] parameters = {
										new SqlParameter("@DomainID", SqlDbType.BigInt,8)};
			parameters[0].Value = domainid;

			DomainRight  domainRight = new DomainRight ();			
			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			DataSet ds=sqlserver.ExecuteSqlDataSet(strSql.ToString(),parameters);
			// A DomainID with no row gives null.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{				
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					// DomainID must come back as bigint for the cast. The text columns use
					// ToString, so a NULL comment becomes an empty string rather than null.
					domainRight.DomainID=(long)row["DomainID"];
					domainRight.DomainName= row["DomainName"].ToString();
					domainRight.Comment1= row["Comment1"].ToString();
					domainRight.Comment2= row["Comment2"].ToString();
					}

				return domainRight;
			}
		}



	}
}
