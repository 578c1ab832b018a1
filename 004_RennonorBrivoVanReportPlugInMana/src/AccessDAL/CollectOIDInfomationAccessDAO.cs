/*
 * Stores and loads CollectOIDInfomation entities in the CollectOIDInfomation table, creating a new
 * OleDbHelper for every call. Reads go through GetDataSet, which returns all nine columns for rows
 * that match a condition supplied by the caller, or through GetCollectOIDInfomation, which copies
 * one row found by ID into a new entity. Add, Update and Delete build parameterised statements
 * whose OleDb parameters are matched by position. Add gets no key back from its insert, so it then
 * calls GetDataSet to find the row by OID and Meaning and writes the largest matching ID onto the
 * entity it was given.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	/// <summary>
	/// 数据层Access的数据库读取访问类
    /// </summary>
    public class CollectOIDInfomationAccessDAO : CollectOIDInfomationDAO
    {
        #region CollectOIDInfomationDAO成员
        /// <summary>
        /// 得到一个对象实体的数据集合
        /// </summary>
        /// <param name="strWhere">筛选条件表达式</param>
        /// <returns></returns>
        public override System.Data.DataSet GetDataSet(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [ID],[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute] ");
            strSql.Append(" FROM CollectOIDInfomation ");
            // strWhere is appended verbatim after WHERE, so it must be a complete condition with
            // its literals already quoted. A blank or whitespace-only string returns the whole
            // table, and a null string throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            OleDbHelper dbHelper = new OleDbHelper();
            return dbHelper.GetDataSet(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="collectOIDInfomation">CollectOIDInfomation实体类</param>
        public override void Add(CollectOIDInfomation collectOIDInfomation)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CollectOIDInfomation(");
            strSql.Append("[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute])");
            strSql.Append(" values (");
            strSql.Append("@OID,@OIDType,@RelateDeviceType,@Meaning,@IfDevice,@IfPercent,@IfPublic,@IfAbsolute);");
            // OleDb matches parameters by position, not by name, so this array must list values in
            // the same order as the placeholders in the VALUES clause. Reordering either side
            // silently swaps columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@OID", OleDbType.VarChar,50),
					new OleDbParameter("@OIDType", OleDbType.Integer,4),
					new OleDbParameter("@RelateDeviceType", OleDbType.VarChar,200),
					new OleDbParameter("@Meaning", OleDbType.VarChar,50),
					new OleDbParameter("@IfDevice", OleDbType.Integer,4),
					new OleDbParameter("@IfPercent", OleDbType.Integer,4),
					new OleDbParameter("@IfPublic", OleDbType.Integer,4),
					new OleDbParameter("@IfAbsolute", OleDbType.Integer,4)};
            parameters[0].Value = collectOIDInfomation.OID;
            parameters[1].Value = collectOIDInfomation.OIDType;
            parameters[2].Value = collectOIDInfomation.RelateDeviceType;
            parameters[3].Value = collectOIDInfomation.Meaning;
            parameters[4].Value = collectOIDInfomation.IfDevice;
            parameters[5].Value = collectOIDInfomation.IfPercent;
            parameters[6].Value = collectOIDInfomation.IfPublic;
            parameters[7].Value = collectOIDInfomation.IfAbsolute;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
            // Finds the inserted row again to learn its ID. Single quotes are doubled and null
            // becomes an empty string, so Meaning a'b gives the condition Meaning = 'a''b'.
            DataSet ds = GetDataSet(" OID = '" + (collectOIDInfomation.OID ?? "").Replace("'", "''") + "' And Meaning = '" + (collectOIDInfomation.Meaning ?? "").Replace("'", "''") + "'");
            // Keeps the largest ID among the matching rows. If rows with ID 4 and ID 9 share the
            // same OID and Meaning, the entity gets 9. If nothing matches, the ID stays 0.
            long maxid = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["ID"]) > maxid)
                {
                    maxid = Convert.ToInt64(ds.Tables[0].Rows[i]["ID"]);
                }
            }
            collectOIDInfomation.ID = maxid;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="collectOIDInfomation">CollectOIDInfomation实体类</param>
        public override void Update(CollectOIDInfomation collectOIDInfomation)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CollectOIDInfomation set ");
            strSql.Append("[OID]=@OID,[OIDType]=@OIDType,[RelateDeviceType]=@RelateDeviceType,[Meaning]=@Meaning,[IfDevice]=@IfDevice,[IfPercent]=@IfPercent,[IfPublic]=@IfPublic,[IfAbsolute]=@IfAbsolute");
            strSql.Append(" where ID=@ID ");
            // @ID is last because the WHERE placeholder comes after the SET list and parameters
            // are bound by position. Moving it would shift every value by one column.
            OleDbParameter[] parameters = {
					new OleDbParameter("@OID", OleDbType.VarChar,50),
					new OleDbParameter("@OIDType", OleDbType.Integer,4),
					new OleDbParameter("@RelateDeviceType", OleDbType.VarChar,200),
					new OleDbParameter("@Meaning", OleDbType.VarChar,50),
					new OleDbParameter("@IfDevice", OleDbType.Integer,4),
					new OleDbParameter("@IfPercent", OleDbType.Integer,4),
					new OleDbParameter("@IfPublic", OleDbType.Integer,4),
					new OleDbParameter("@IfAbsolute", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.BigInt,8)};
            parameters[0].Value = collectOIDInfomation.OID;
            parameters[1].Value = collectOIDInfomation.OIDType;
            parameters[2].Value = collectOIDInfomation.RelateDeviceType;
            parameters[3].Value = collectOIDInfomation.Meaning;
            parameters[4].Value = collectOIDInfomation.IfDevice;
            parameters[5].Value = collectOIDInfomation.IfPercent;
            parameters[6].Value = collectOIDInfomation.IfPublic;
            parameters[7].Value = collectOIDInfomation.IfAbsolute;
            parameters[8].Value = collectOIDInfomation.ID;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="id">序号</param>
        public override void Delete(long id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CollectOIDInfomation ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.BigInt,8)			};
            // An ID that matches no row leaves the table unchanged.
            parameters[0].Value = id;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="id">序号</param>
        /// <returns></returns>
        public override CollectOIDInfomation GetCollectOIDInfomation(long id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [ID],[OID],[OIDType],[RelateDeviceType],[Meaning],[IfDevice],[IfPercent],[IfPublic],[IfAbsolute] from CollectOIDInfomation ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.BigInt,8)			};
            parameters[0].Value = id;
            CollectOIDInfomation model = new CollectOIDInfomation();
            OleDbHelper dbHelper = new OleDbHelper();
            DataSet ds = dbHelper.GetDataSet(strSql.ToString(), parameters);

            // Returns null, not an empty entity, when no row has the ID, so callers must check the
            // result before using it.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // If more than one row matched, each pass overwrites the same model and the values
                // of the last row are returned.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    model.ID = Convert.ToInt64(row["ID"]);
                    model.OID = row["OID"].ToString();
                    // The direct int casts need these columns to hold Int32 values and throw
                    // InvalidCastException on DBNull. The ToString calls, by contrast, turn a null
                    // text column into an empty string.
                    model.OIDType = (int)row["OIDType"];
                    model.RelateDeviceType = row["RelateDeviceType"].ToString();
                    model.Meaning = row["Meaning"].ToString();
                    model.IfDevice = (int)row["IfDevice"];
                    model.IfPercent = (int)row["IfPercent"];
                    model.IfPublic = (int)row["IfPublic"];
                    model.IfAbsolute = (int)row["IfAbsolute"];
                }
                return model;
            }
        }

        #endregion  
    }
}
