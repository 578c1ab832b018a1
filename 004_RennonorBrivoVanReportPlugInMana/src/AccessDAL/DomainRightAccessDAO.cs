/*
 * Reads and writes rows of the DomainRight table through OleDbHelper, with a new helper created on
 * every call. GetDataSet builds the shared column list, and Add reuses it to find the key of the
 * row it has just inserted. Update, Delete and GetDomainRight each run one parameterized statement
 * keyed on DomainID. No state is held between calls, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
    /// <summary>
    /// 数据访问类:DomainRightAccessDAO
    /// </summary>
    public class DomainRightAccessDAO : DomainRightDAO
    {
        /// <summary>
        /// Returns all four columns for the rows matching strWhere. An empty or blank string
        /// returns the whole table, and a null strWhere throws on Trim.
        /// </summary>
        public override DataSet GetDataSet(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [DomainID],[DomainName],[Comment1],[Comment2] ");
            strSql.Append(" FROM DomainRight ");
            if (strWhere.Trim() != "")
            {
                // The condition text is appended as it is, so callers must quote and escape
                // literals themselves, as Add does by doubling single quotes.
                strSql.Append(" where " + strWhere);
            }
            OleDbHelper OleDb = new OleDbHelper();
            return OleDb.GetDataSet(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public override void Add(DomainRight domainRight)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into DomainRight(");
            strSql.Append("[DomainName],[Comment1],[Comment2])");
            strSql.Append(" values (");
            strSql.Append("@DomainName,@Comment1,@Comment2);");
            // OLE DB binds parameters by position, not by name, so this array must follow the
            // order in which the placeholders appear in the SQL.
            OleDbParameter[] parameters = {
					new OleDbParameter("@DomainName", OleDbType.VarChar,20),
					new OleDbParameter("@Comment1", OleDbType.VarChar,20),
					new OleDbParameter("@Comment2", OleDbType.VarChar,20)};
            parameters[0].Value = domainRight.DomainName;
            parameters[1].Value = domainRight.Comment1;
            parameters[2].Value = domainRight.Comment2;
            OleDbHelper OleDb = new OleDbHelper();
            OleDb.ExecuteSql(strSql.ToString(), parameters);
            // The insert does not return the new key, so it is looked up by name. A null name
            // becomes an empty string, and each single quote is doubled, so ab'c becomes ab''c
            // inside the literal.
            string domainName = domainRight.DomainName == null ? string.Empty : domainRight.DomainName.Replace("'", "''");
            DataSet ds = GetDataSet(" DomainName = '" + domainName + "'");
            // Keeps the largest DomainID among the rows that share this name. With ids 3 and 7 the
            // entity gets 7, and if no row matches, id stays 0.
            long id = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (id <= Convert.ToInt64(ds.Tables[0].Rows[i]["DomainID"]))
                {
                    id = Convert.ToInt64(ds.Tables[0].Rows[i]["DomainID"]);
                }
            }
            domainRight.DomainID = id;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public override void Update(DomainRight domainRight)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update DomainRight set ");
            strSql.Append("[DomainName]=@DomainName,[Comment1]=@Comment1,[Comment2]=@Comment2");
            strSql.Append(" where DomainID=@DomainID ");
            // DomainID goes last because its placeholder is last in the statement. Moving it in
            // the array would bind each value to the wrong column.
            OleDbParameter[] parameters = {
					new OleDbParameter("@DomainName", OleDbType.VarChar,20),
					new OleDbParameter("@Comment1", OleDbType.VarChar,20),
					new OleDbParameter("@Comment2", OleDbType.VarChar,20),
					new OleDbParameter("@DomainID", OleDbType.BigInt,8)};
            parameters[0].Value = domainRight.DomainName;
            parameters[1].Value = domainRight.Comment1;
            parameters[2].Value = domainRight.Comment2;
            parameters[3].Value = domainRight.DomainID;
            OleDbHelper OleDb = new OleDbHelper();
            OleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public override void Delete(Int64 domainid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from DomainRight ");
            strSql.Append(" where DomainID=@DomainID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@DomainID", OleDbType.BigInt,8)
			};
            parameters[0].Value = domainid;
            OleDbHelper OleDb = new OleDbHelper();
            OleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据权限ID获取DomainRight信息
        /// </summary>
        public override DomainRight GetDomainRight(Int64 domainid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [DomainID],[DomainName],[Comment1],[Comment2] from DomainRight ");
            strSql.Append(" where DomainID=@DomainID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@DomainID", OleDbType.BigInt,8)
			};
            parameters[0].Value = domainid;
            DomainRight DomainRightModel = new DomainRight();
            OleDbHelper OleDb = new OleDbHelper();
            DataSet ds = OleDb.GetDataSet(strSql.ToString(), parameters);
            // Returns null when no row has this id. If several rows matched, each pass would
            // overwrite the same model, so the last row's values would win.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Convert.ToInt64 accepts any numeric column type. ToString turns a DBNull
                    // into an empty string.
                    DomainRightModel.DomainID = Convert.ToInt64(dr["DomainID"]);
                    DomainRightModel.DomainName = dr["DomainName"].ToString();
                    DomainRightModel.Comment1 = dr["Comment1"].ToString();
                    DomainRightModel.Comment2 = dr["Comment2"].ToString();
                }
                return DomainRightModel;
            }
        }
    }
}
