/*
 * Runs the Interface1 table's queries against SQL Server through SqlService. Every call creates a
 * new service and sets its connection string from Constant.SqlString. GetDataSet takes a free-form
 * condition, while Add, Update, Delete and GetInterface1 each run one parameterized statement.
 * Only GetInterface1 maps a row back into an Interface1 entity. Parameter values are read through
 * the entity's getters, so string columns are written trimmed, and as empty strings rather than
 * NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
    /// <summary>
    /// 数据访问类:Interface1MSSQLDAO
    /// </summary>
    public class Interface1MSSQLDAO : Interface1DAO
    {
        /// <summary>
        /// An empty or blank strWhere selects every row, and a null one throws on Trim. Any other
        /// text is placed after WHERE as it is, so the caller must quote any literals in it.
        /// </summary>
        public override DataSet GetDataSet(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [InterfaceID],[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment] ");
            strSql.Append(" FROM Interface1 ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            SqlService sqls = new SqlService();
            sqls.ConnectionString = Constant.SqlString;
            return sqls.ExecuteSqlDataSet(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public override void Add(Interface1 interface1)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Interface1(");
            strSql.Append("[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment])");
            strSql.Append(" values (");
            strSql.Append("@Portid,@DeviceID,@IPAddr,@IntfType,@SubnetMask,@State,@Comment)");
            // Parameter sizes differ per column: 23 characters for Portid, 15 for SubnetMask and
            // 20 for the other text columns. A null Portid on the entity reaches the database as
            // an empty string.
            SqlParameter[] parameters = {
					new SqlParameter("@Portid", SqlDbType.VarChar,23),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@IPAddr", SqlDbType.VarChar,20),
					new SqlParameter("@IntfType", SqlDbType.Int,4),
					new SqlParameter("@SubnetMask", SqlDbType.VarChar,15),
					new SqlParameter("@State", SqlDbType.SmallInt,2),
					new SqlParameter("@Comment", SqlDbType.VarChar,20)};
            parameters[0].Value = interface1.Portid;
            parameters[1].Value = interface1.DeviceID;
            parameters[2].Value = interface1.IPAddr;
            parameters[3].Value = interface1.IntfType;
            parameters[4].Value = interface1.SubnetMask;
            parameters[5].Value = interface1.State;
            parameters[6].Value = interface1.Comment;
            SqlService sqls = new SqlService();
            sqls.ConnectionString = Constant.SqlString;
            sqls.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public override void Update(Interface1 interface1)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Interface1 set ");
            strSql.Append("[Portid]=@Portid,[DeviceID]=@DeviceID,[IPAddr]=@IPAddr,[IntfType]=@IntfType,[SubnetMask]=@SubnetMask,[State]=@State,[Comment]=@Comment");
            strSql.Append(" where InterfaceID=@InterfaceID ");
            // SqlClient binds parameters by name, so @InterfaceID can come first in this array
            // even though its placeholder is last in the statement.
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.BigInt,8),
					new SqlParameter("@Portid", SqlDbType.VarChar,23),
					new SqlParameter("@DeviceID", SqlDbType.BigInt,8),
					new SqlParameter("@IPAddr", SqlDbType.VarChar,20),
					new SqlParameter("@IntfType", SqlDbType.Int,4),
					new SqlParameter("@SubnetMask", SqlDbType.VarChar,15),
					new SqlParameter("@State", SqlDbType.SmallInt,2),
					new SqlParameter("@Comment", SqlDbType.VarChar,20)};
            parameters[0].Value = interface1.InterfaceID;
            parameters[1].Value = interface1.Portid;
            parameters[2].Value = interface1.DeviceID;
            parameters[3].Value = interface1.IPAddr;
            parameters[4].Value = interface1.IntfType;
            parameters[5].Value = interface1.SubnetMask;
            parameters[6].Value = interface1.State;
            parameters[7].Value = interface1.Comment;
            SqlService sqls = new SqlService();
            sqls.ConnectionString = Constant.SqlString;
            sqls.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public override void Delete(Int64 interfaceid)
        {
            StringBuilder strSql = new StringBuilder();
            // T-SQL accepts DELETE without FROM. An id that matches no row leaves the table
            // unchanged.
            strSql.Append("delete Interface1 ");
            strSql.Append(" where InterfaceID=@InterfaceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.BigInt,8)
			};
            parameters[0].Value = interfaceid;
            SqlService sqls = new SqlService();
            sqls.ConnectionString = Constant.SqlString;
            sqls.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据物理端口标识符获取Interface1信息
        /// </summary>
        public override Interface1 GetInterface1(Int64 interfaceid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [InterfaceID],[Portid],[DeviceID],[IPAddr],[IntfType],[SubnetMask],[State],[Comment] from Interface1 ");
            strSql.Append(" where InterfaceID=@InterfaceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.BigInt,8)
			};
            parameters[0].Value = interfaceid;
            Interface1 Interface1Model = new Interface1();
            SqlService sqls = new SqlService();
            sqls.ConnectionString = Constant.SqlString;
            DataSet ds = sqls.ExecuteSqlDataSet(strSql.ToString(), parameters);
            // Null means no row has this id. Otherwise the loop copies each row into the same
            // model, so if several rows matched, the last one would win.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Direct unboxing needs exact types, so InterfaceID and DeviceID must be
                    // bigint, IntfType int and State smallint. A NULL in any of these columns
                    // arrives as DBNull, and the cast throws InvalidCastException.
                    Interface1Model.InterfaceID = (Int64)dr["InterfaceID"];
                    // String columns use ToString, so NULL becomes an empty string. The setters
                    // keep the text as read, and the getters trim it later.
                    Interface1Model.Portid = dr["Portid"].ToString();
                    Interface1Model.DeviceID = (Int64)dr["DeviceID"];
                    Interface1Model.IPAddr = dr["IPAddr"].ToString();
                    Interface1Model.IntfType = (Int32)dr["IntfType"];
                    Interface1Model.SubnetMask = dr["SubnetMask"].ToString();
                    Interface1Model.State = (Int16)dr["State"];
                    Interface1Model.Comment = dr["Comment"].ToString();
                }
                return Interface1Model;
            }
        }
    }
}
