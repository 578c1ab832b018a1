/*
 * Reads and writes rows of the SQL Server CollectorGroup table, overriding the members of
 * Engine.CollectorGroupDAO. Each method creates a SqlService, points it at Constant.SqlString, and
 * runs parameterized SQL, except GetDataSet, which appends a caller-supplied condition as text.
 * Add sends the insert and an identity read as one batch and copies the generated key back onto
 * the entity. GetCollectorGroup maps a single row back into a CollectorGroup, and returns null
 * when none matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	public class CollectorGroupMSSQLDAO : Rennonor.BrivoVan.ReportPlugInManagement.Engine.CollectorGroupDAO
	{
		/// <summary>
		/// strWhere is appended to the SQL unchanged; a null strWhere throws at Trim, and a blank
		/// one returns every row.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [CollectorGroupID],[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave] ");
			strSql.Append(" FROM CollectorGroup ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			
			SqlService sqlservice=new SqlService();
			// The connection string is set on each new SqlService before use; every method here
			// repeats this step.
			sqlservice.ConnectionString=Constant.SqlString;
			return sqlservice.ExecuteSqlDataSet(strSql.ToString());
		}

		public override void  Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectorGroup collectorGroup)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("insert into CollectorGroup(");
			strSql.Append("[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave])");
			strSql.Append(" values (");
			strSql.Append("@CollectorGroupName,@DomainID,@IPAddress,@Duration,@IfSave);");
			// @@identity holds the last identity value created in the session, here the row just
			// inserted. Because the select runs over every row of CollectorGroup, the same value
			// is assigned once per row.
			strSql.Append("Select @inputID = @@identity From CollectorGroup;");
			SqlParameter identity= new SqlParameter("@inputID",SqlDbType.BigInt); 
			identity.Direction = ParameterDirection.Output; 
			// The output parameter must stay last, because the key is read back with
			// parameters.Length - 1.
			SqlParameter[] parameters = {
					new SqlParameter("@CollectorGroupName", SqlDbType.VarChar,50),
					new SqlParameter("@DomainID", SqlDbType.BigInt,8),
					new SqlParameter("@IPAddress", SqlDbType.VarChar,20),
					new SqlParameter("@Duration", SqlDbType.BigInt,8),
					new SqlParameter("@IfSave", SqlDbType.Int,4), 
			identity};
			parameters[0].Value=collectorGroup.CollectorGroupName;
			parameters[1].Value=collectorGroup.DomainID;
			parameters[2].Value=collectorGroup.IPAddress;
			parameters[3].Value=collectorGroup.Duration;
			parameters[4].Value=collectorGroup.IfSave;
			SqlService sqlservice=new SqlService();
			sqlservice.ConnectionString= Constant.SqlString;
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
			// Reads the output value only after ExecuteSql has run the batch; the unboxing cast
			// expects a 64-bit integer.
			collectorGroup.CollectorGroupID=(long)parameters[parameters.Length-1].Value;
		}
		
		public override void  Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.CollectorGroup collectorGroup)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update CollectorGroup set ");
			strSql.Append("[CollectorGroupName]=@CollectorGroupName,[DomainID]=@DomainID,[IPAddress]=@IPAddress,[Duration]=@Duration,[IfSave]=@IfSave");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			// SqlClient binds parameters by name, so this array can list CollectorGroupID first
			// even though it appears last in the SQL.
			SqlParameter[] parameters = {
					new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8),
					new SqlParameter("@CollectorGroupName", SqlDbType.VarChar,50),
					new SqlParameter("@DomainID", SqlDbType.BigInt,8),
					new SqlParameter("@IPAddress", SqlDbType.VarChar,20),
					new SqlParameter("@Duration", SqlDbType.BigInt,8),
					new SqlParameter("@IfSave", SqlDbType.Int,4)};
			parameters[0].Value = collectorGroup.CollectorGroupID;
			parameters[1].Value = collectorGroup.CollectorGroupName;
			parameters[2].Value = collectorGroup.DomainID;
			parameters[3].Value = collectorGroup.IPAddress;
			parameters[4].Value = collectorGroup.Duration;
			parameters[5].Value = collectorGroup.IfSave;
			
			
			SqlService sqlservice=new SqlService();
			sqlservice.ConnectionString= Constant.SqlString;
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
			
		}




		public override void Delete(long collectorgroupid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// T-SQL allows FROM to be left out of DELETE; a missing ID deletes nothing.
			strSql.Append("delete CollectorGroup ");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			
			SqlParameter[] parameters={new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8)};
			parameters[0].Value=collectorgroupid;
			SqlService sqlservice=new SqlService();
			sqlservice.ConnectionString= Constant.SqlString;
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
		}
		
		public override CollectorGroup GetCollectorGroup(long collectorgroupid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [CollectorGroupID],[CollectorGroupName],[DomainID],[IPAddress],[Duration],[IfSave] from CollectorGroup ");
			strSql.Append(" where CollectorGroupID=@CollectorGroupID ");
			
			SqlParameter[] parameters={new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8)};
			parameters[0].Value=collectorgroupid;
			CollectorGroup collectorgroup= new CollectorGroup();
			SqlService sqlservice=new SqlService();
			sqlservice.ConnectionString= Constant.SqlString;
			DataSet dataset=sqlservice.ExecuteSqlDataSet(strSql.ToString(),parameters);
			// An ID with no matching row gives null rather than an empty entity.
			if(dataset.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				foreach(DataRow dtrow in dataset.Tables[0].Rows)
				{
					// These unboxing casts need BigInt and Int columns with non-NULL values; a
					// NULL or another numeric type throws InvalidCastException, and if several
					// rows matched, the last one's values would be kept.
					collectorgroup.CollectorGroupID=(long)dtrow["CollectorGroupID"];
					collectorgroup.CollectorGroupName=dtrow["CollectorGroupName"].ToString();
					collectorgroup.DomainID=(long)dtrow["DomainID"];
					collectorgroup.IPAddress=dtrow["IPAddress"].ToString();
					collectorgroup.Duration=(long)dtrow["Duration"];
					collectorgroup.IfSave=(int)dtrow["IfSave"];
					
				}
				return collectorgroup;
			}
		}
	}
}
