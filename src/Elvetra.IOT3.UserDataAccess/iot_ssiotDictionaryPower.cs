/*
 * Reads and writes rows of iot_ssiotDictionaryPower, each holding a DictionaryID with a
 * UserGroupID and a UserID. Each method builds SQL text and passes it to DbHelperSQL with the
 * connection string kept from construction. Callers pass raw where clauses and a comma-separated
 * keys list, which is wrapped as ",a,b," so that Contains checks match whole column names.
 * GetModel hands its first row, with the same keys, to DataRowToModel. Every value written here is
 * an int that goes into the SQL as a plain number. GetDictemTreeOtherSelectedUnderParentID joins
 * this table to iot_ssiotDictionary to list dictionary items under a Code prefix and flag those
 * matched by a given group or user.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Elvetra.IOT3.DBUtility;
using Elvetra.IOT3.UserModel;
namespace Elvetra.IOT3.UserDataAccess
{
	/// <summary>
	/// 数据访问类:iot_ssiotDictionaryPower
	/// </summary>
    public class iot_ssiotDictionaryPower
	{
        /// <summary>
        /// Connection string passed to every DbHelperSQL call in this class; it is assigned only by
        /// the one-argument constructor.
        /// </summary>
        private string iotconnectionString = "";
        public iot_ssiotDictionaryPower(string iotconnectionString)
        {
            this.iotconnectionString = iotconnectionString;
        }
        public iot_ssiotDictionaryPower()
        {
        }
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
        public int GetMaxId()
		{
		// Passes the key column name and the table name to DbHelperSQL.GetMaxID, which produces
		// the result.
		return DbHelperSQL.GetMaxID("DictionaryPowerID", "iot_ssiotDictionaryPower", iotconnectionString); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
            // With a blank where the count covers the whole table. A non-blank where is appended
            // verbatim as SQL.
            strSql.Append("select count(1) from iot_ssiotDictionaryPower");
            if (!string.IsNullOrWhiteSpace(where))
            {
                strSql.Append(" where " + where);
            }
			return DbHelperSQL.Exists(strSql.ToString(), iotconnectionString);
		}


		/// <summary>
		/// 增加一条数据
        /// <param name="keys">要含有的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public int Add(Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower model, string keys)
		{
            // Returns -1 both for blank keys and when the batch yields nothing, and otherwise the
            // new identity.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into iot_ssiotDictionaryPower(");

                StringBuilder strSql1 = new StringBuilder();
                StringBuilder strSql2 = new StringBuilder();
                // DictionaryID is written only when it is listed, while UserGroupID and UserID are
                // always written, as 0 when absent from keys. For example, keys
                // ",DictionaryID,UserID," with DictionaryID 5 and UserID 7 gives
                // (DictionaryID,UserGroupID,UserID) values (5,0,7).
                if (keys.Contains(",DictionaryID,"))
                {
                    strSql1.Append("DictionaryID,");
                    strSql2.Append(model.DictionaryID + ",");
                }
                if (keys.Contains(",UserGroupID,"))
                {
                    strSql1.Append("UserGroupID,");
                    strSql2.Append(model.UserGroupID + ",");
                }
                else
                {
                    strSql1.Append("UserGroupID,");
                    strSql2.Append("0" + ",");
                }
                if (keys.Contains(",UserID,"))
                {
                    strSql1.Append("UserID,");
                    strSql2.Append(model.UserID + ",");
                }
                else
                {
                    strSql1.Append("UserID,");
                    strSql2.Append("0" + ",");
                }

                // The column list and the value list are built in the same order, so they stay
                // aligned. TrimEnd removes the comma that each list ends with.
                strSql.Append(strSql1.ToString().Trim().TrimStart(',').TrimEnd(',') + ")");
                strSql.Append(" values (");
                strSql.Append(strSql2.ToString().Trim().TrimStart(',').TrimEnd(',') + ")");
                // The same batch selects @@IDENTITY, so GetSingle receives the DictionaryPowerID
                // just created.
                strSql.Append(";select @@IDENTITY");

                object obj = DbHelperSQL.GetSingle(strSql.ToString(), iotconnectionString);
                if (obj == null)
                {
                    return -1;
                }
                else
                {
                    return Convert.ToInt32(obj);
                }
            }
            return -1;
		}
		/// <summary>
		/// 更新一条数据
        /// <param name="keys">要含有的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public bool Update(Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower model, string where,string keys)
		{
            // Keys and where must both be non-blank, otherwise false is returned and no update
            // runs against the whole table.
            if (!(string.IsNullOrWhiteSpace(keys)) && !string.IsNullOrWhiteSpace(where))
            {
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                StringBuilder strSql1 = new StringBuilder();
                // Only listed columns enter the set clause, each as an unquoted int followed by a
                // comma.
                if (keys.Contains(",DictionaryID,")) strSql1.Append("DictionaryID=" + model.DictionaryID + ",");
                if (keys.Contains(",UserGroupID,")) strSql1.Append("UserGroupID=" + model.UserGroupID + ",");
                if (keys.Contains(",UserID,")) strSql1.Append("UserID=" + model.UserID + ",");

                // The trailing comma of the last listed column is removed here.
                strSql.Append("update iot_ssiotDictionaryPower set " + strSql1.ToString().Trim().TrimStart(',').TrimEnd(','));
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }

                // True only when at least one row was changed.
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), iotconnectionString);
                if (rows > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
		}
   
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool Delete(string where)
		{
            // A blank where returns false without running anything, so this method never deletes
            // the whole table.
            if (!string.IsNullOrWhiteSpace(where))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from iot_ssiotDictionaryPower ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), iotconnectionString);
                if (rows > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
		
		/// <summary>
		/// 得到一个对象实体
        /// <param name="keys">要查询返回的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower GetModel(string where, string keys)
		{
            // Blank keys return null. There is no order by, so the query itself does not fix which
            // matching row top 1 returns.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {

                StringBuilder strSql = new StringBuilder();
                strSql.Append("select  top 1 " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_ssiotDictionaryPower ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }

                DataSet ds = DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The raw keys are passed on, and DataRowToModel normalizes them itself.
                    return DataRowToModel(ds.Tables[0].Rows[0], keys);
                }
                else
                {
                    return null;
                }
            }
            return null;
		}

		/// <summary>
		/// 得到一个对象实体
        /// <param name="keys">要查询返回的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower DataRowToModel(DataRow row, string keys)
		{
            // Returns null for blank keys or a null row. Otherwise only listed properties are set
            // and the rest keep their defaults.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
               keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower model = new Elvetra.IOT3.UserModel.iot_ssiotDictionaryPower();
                if (row != null)
                {
                    // A listed column must exist in the row. A DBNull value becomes an empty
                    // string through ToString, which skips int.Parse and keeps the default.
                    if (keys.Contains(",DictionaryPowerID,") && row["DictionaryPowerID"] != null && row["DictionaryPowerID"].ToString() != "")
                    {
                        model.DictionaryPowerID = int.Parse(row["DictionaryPowerID"].ToString());
                    }
                    if (keys.Contains(",DictionaryID,") && row["DictionaryID"] != null && row["DictionaryID"].ToString() != "")
                    {
                        model.DictionaryID = int.Parse(row["DictionaryID"].ToString());
                    }
                    if (keys.Contains(",UserGroupID,") && row["UserGroupID"] != null && row["UserGroupID"].ToString() != "")
                    {
                        model.UserGroupID = int.Parse(row["UserGroupID"].ToString());
                    }
                    if (keys.Contains(",UserID,") && row["UserID"] != null && row["UserID"].ToString() != "")
                    {
                        model.UserID = int.Parse(row["UserID"].ToString());
                    }
                    return model;
                }
                else
                {
                    return null;
                }
            }
            return null;
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string where, string keys)
        {
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                // Keys is wrapped and then stripped again, so ",DictionaryID,UserID," gives the
                // select list "DictionaryID,UserID".
                strSql.Append("select " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_ssiotDictionaryPower ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                DataSet ds = DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
                return ds;
            }
            // Blank keys return null rather than an empty DataSet.
            return null;
        }
		/// <summary>
		/// 获得记录总数
		/// </summary>
        public int GetRecordCount(string where)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) FROM iot_ssiotDictionaryPower ");
            // Where is trimmed without a null check, so it must not be null. A blank where counts
            // every row.
            if (where.Trim() != "")
            {
                strSql.Append(" where " + where);
            }
            // A null result from GetSingle is reported as a count of 0.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), iotconnectionString);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
		}

        /// <summary>
		/// 分页获取数据列表
        /// <param name="keys">要查询返回的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public DataSet GetListByPage(string where, string orderby, int startindex, int endindex, string keys)
		{
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                string keysNoComma = keys.Trim().TrimStart(',').TrimEnd(',');
                // Each listed column is prefixed with the table name, so "UserID,DictionaryID"
                // becomes "iot_ssiotDictionaryPower.UserID,iot_ssiotDictionaryPower.DictionaryID".
                keysNoComma = "iot_ssiotDictionaryPower." + keysNoComma.Replace(",", ",iot_ssiotDictionaryPower.");

                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT * FROM ( ");
                strSql.Append(" SELECT ROW_NUMBER() OVER (");
                // Orderby and where are trimmed before their blank checks, so neither may be null.
                // Each order item receives the same table prefix as the columns.
                if (!string.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    orderby = orderby.Trim().TrimStart(',').TrimEnd(',');
                    orderby = "iot_ssiotDictionaryPower." + orderby.Replace(",", ",iot_ssiotDictionaryPower.");
                    strSql.Append("order by " + orderby);
                }
                else
                {
                    // Without an orderby, rows are numbered with the highest DictionaryPowerID
                    // first.
                    strSql.Append("order by iot_ssiotDictionaryPower.DictionaryPowerID desc");
                }
                strSql.Append(")AS Row, " + keysNoComma + "  from iot_ssiotDictionaryPower  ");
                if (!string.IsNullOrWhiteSpace(where.Trim()))
                {
                    strSql.Append(" where " + where);
                }
                // Row numbers start at 1 and both bounds are inclusive. For example, startindex 1
                // and endindex 10 return the first ten rows, each with an extra Row column.
                strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
                return DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
            }
            return null;
        }

        /// <summary>
        /// 获取指定父节点下的所有子节点
        /// </summary>
        /// <param name="dictemParentCode">父节点编码及字典项树型结构</param>
        /// <param name="levelMin">大于等于,如果不想判断,则传入-1</param>
        /// <param name="levelMax">小于等于</param>
        /// <param name="loginuserid">数据过滤用，如果是超级管理员，则传入自己的id</param>
        /// <param name="loginusergroupid">数据过滤用，如果是超级管理员，则传入1</param>
        /// <returns></returns>
        public DataTable GetDictemTreeOtherSelectedUnderParentID(int userid, int groupid, string dictemParentCode, int levelMin, int levelMax, int loginuserid, int loginusergroupid, string keys)
        {
            // Blank keys return null before any query is built. Otherwise the result is the first
            // table of the query.
            if (string.IsNullOrWhiteSpace(keys))
            {
                return null;
            }
                string keysNoComma = keys.Trim().TrimStart(',').TrimEnd(',');
                // The keys are prefixed with iot_ssiotDictionary so that columns such as
                // DictionaryID are read from the dictionary table and not from the joined power
                // subqueries, which share that name.
                keysNoComma = "iot_ssiotDictionary." + keysNoComma.Replace(",", ",iot_ssiotDictionary.");
                // Single quotes in the prefix are doubled because it is embedded in a LIKE
                // literal. A null prefix is treated as empty.
                string parentCode = (dictemParentCode ?? "").Replace("'", "''");

                string levelString = "";
                // The depth filter is added only when levelMin is above -1 and not above levelMax.
                // For example, levelMin 1 and levelMax 3 keep Depth 1 to 3. A levelMin of -1, or a
                // levelMin above levelMax, adds no depth filter.
                if (levelMin > -1 && levelMin <= levelMax)
                {
                    levelString = string.Format(" and iot_ssiotDictionary.Depth <={0} and iot_ssiotDictionary.Depth>={1}", levelMax, levelMin);
                }

                StringBuilder strSql = new StringBuilder();
                // Login group 1 sees every dictionary item under the prefix. Any other login group
                // is limited by the inner join B to items whose power rows match loginusergroupid
                // or loginuserid.
                if(loginusergroupid == 1)
                {
                    // A userid below 1 targets the group alone, so A holds the group's power rows.
                    // DictionaryPowerID returns their DictionaryID, or null where the group has
                    // none.
                    if (userid < 1)
                    {
                        strSql.Append(" select " + keysNoComma.Trim().TrimStart(',').TrimEnd(',') + ",  A.DictionaryID as DictionaryPowerID from iot_ssiotDictionary ");
                        strSql.Append(" left join (select * from iot_ssiotDictionaryPower where UserGroupID=" + groupid + ") as A on");
                        strSql.Append(" A.DictionaryID = iot_ssiotDictionary.DictionaryID where iot_ssiotDictionary.Code like '" + parentCode + "%' " + levelString);
                    }
                    else
                    {
                        // With a user id, A is the distinct set of DictionaryIDs held by the group
                        // or the user, so each dictionary row joins at most one A row.
                        strSql.Append(" select  " + keysNoComma.Trim().TrimStart(',').TrimEnd(',') + " , A.DictionaryID as DictionaryPowerID from iot_ssiotDictionary");
                        strSql.Append(" left join (select  distinct DictionaryID   from iot_ssiotDictionaryPower where UserGroupID=" + groupid + " or UserID=" + userid + ") as A ");
                        strSql.Append(" on A.DictionaryID = iot_ssiotDictionary.DictionaryID    where iot_ssiotDictionary.Code like '" + parentCode + "%' " + levelString);
                    }
                }
                else
                {
                    // B is a distinct DictionaryID list, so the inner join restricts the items
                    // without repeating any of them.
                    if (userid < 1)
                    {
                        strSql.Append(" select " + keysNoComma.Trim().TrimStart(',').TrimEnd(',') + ",  A.DictionaryID as DictionaryPowerID from iot_ssiotDictionary ");
                        strSql.Append(" inner join   (select   distinct DictionaryID    from iot_ssiotDictionaryPower where UserGroupID=" + loginusergroupid + " or UserID=" + loginuserid);
                        strSql.Append(" ) as B on B.DictionaryID = iot_ssiotDictionary.DictionaryID");
                        strSql.Append(" left join (select * from iot_ssiotDictionaryPower where UserGroupID=" + groupid + ") as A on");
                        strSql.Append(" A.DictionaryID = iot_ssiotDictionary.DictionaryID where iot_ssiotDictionary.Code like '" + parentCode + "%' " + levelString);
                    }
                    else
                    {
                        // Here B and A are both distinct DictionaryID lists, and the outer select
                        // is distinct as well. DictionaryPowerID is non-null where the target
                        // group or user holds the item.
                        strSql.Append(" select distinct " + keysNoComma.Trim().TrimStart(',').TrimEnd(',') + " , A.DictionaryID as DictionaryPowerID from iot_ssiotDictionary ");
                        strSql.Append(" inner join   (select   distinct DictionaryID    from iot_ssiotDictionaryPower where UserGroupID=" + loginusergroupid + " or UserID=" + loginuserid);
                        strSql.Append(" ) as B on B.DictionaryID = iot_ssiotDictionary.DictionaryID");
                        strSql.Append(" left join (select   distinct DictionaryID    from iot_ssiotDictionaryPower where UserGroupID=" + groupid + " or UserID=" + userid + " ) as A ");
                        strSql.Append(" on A.DictionaryID = iot_ssiotDictionary.DictionaryID    where iot_ssiotDictionary.Code like '" + parentCode + "%' " + levelString);
                    }
                }
                
                // Only the first table of the DataSet is returned, holding one row per selected
                // dictionary item.
                DataSet ds = DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
                return ds.Tables[0];
        }
		#endregion  BasicMethod
        #region  ExtensionMethod

        #endregion  ExtensionMethod
	}
}
