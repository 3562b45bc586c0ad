/*
 * Reads and writes rows of the Area table through DbHelperSQL, using the connection string given
 * at construction. Most methods let the caller pick the columns involved through a comma-separated
 * keys string. Callers also pass raw condition and ordering text, which is appended after " where
 * " and " order by ". Update and DataRowToModel normalise keys to the form ",A,B," so that a
 * Contains(",Name,") test matches whole column names only. GetModel hands its keys on to
 * DataRowToModel, so the fields that get mapped are exactly the columns that were selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Elvetra.IOT3.DBUtility;//Please add references
using Elvetra.IOT3.UserModel;
namespace Elvetra.IOT3.UserDataAccess
{
	/// <summary>
	/// 数据访问类:Area
	/// </summary>
	public class Area
	{
        /// <summary>
        /// Set only by the second constructor and passed to every DbHelperSQL call, so an instance
        /// made with the parameterless constructor queries with whatever this initial value is.
        /// </summary>
        private string iotconnectionString = "";//数据库连接
        public Area()
		{}
        public Area(string iotconnectionString)
        {
            this.iotconnectionString = iotconnectionString;
        }
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Delegates entirely to DbHelperSQL.GetMaxID with the AreaID column and Area table
			// names.
			return DbHelperSQL.GetMaxID("AreaID", "Area",iotconnectionString); 
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) yields one row holding the number of matching rows for DbHelperSQL.Exists
			// to evaluate; with a blank where the count covers the whole table.
			strSql.Append("select count(1) from Area");
            if (!String.IsNullOrWhiteSpace(where))
            {
                strSql.Append(" where " + where);
            }
			return DbHelperSQL.Exists(strSql.ToString(),iotconnectionString);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Elvetra.IOT3.UserModel.Area model, string keys)
		{
            // keys is only tested for being non-blank here; all eleven columns are inserted
            // whatever it lists, and blank keys returns -1 without touching the database.
            if (!String.IsNullOrWhiteSpace(keys))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into Area(");
                strSql.Append("AreaCode,AreaName,Province,City,County,Boundary,Longitude,Latitude,Remark,Depth,ParentID)");
                strSql.Append(" values (");
                strSql.Append("@AreaCode,@AreaName,@Province,@City,@County,@Boundary,@Longitude,@Latitude,@Remark,@Depth,@ParentID)");
                // Running select @@IDENTITY in the same batch makes GetSingle return the identity
                // value just generated, which becomes the new AreaID; a null result is reported as
                // -1.
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters = {
					new SqlParameter("@AreaCode", SqlDbType.VarChar,24),
					new SqlParameter("@AreaName", SqlDbType.NVarChar,16),
					new SqlParameter("@Province", SqlDbType.NVarChar,16),
					new SqlParameter("@City", SqlDbType.NVarChar,16),
					new SqlParameter("@County", SqlDbType.NVarChar,16),
					new SqlParameter("@Boundary", SqlDbType.VarChar,1024),
					new SqlParameter("@Longitude", SqlDbType.Float,8),
					new SqlParameter("@Latitude", SqlDbType.Float,8),
					new SqlParameter("@Remark", SqlDbType.NVarChar,512),
					new SqlParameter("@Depth", SqlDbType.Int,4),
					new SqlParameter("@ParentID", SqlDbType.Int,4)};
                // Values are assigned by array position, so this order must match the parameter
                // array above; unlike Update, strings are neither trimmed nor cut to length here.
                parameters[0].Value = model.AreaCode;
                parameters[1].Value = model.AreaName;
                parameters[2].Value = model.Province;
                parameters[3].Value = model.City;
                parameters[4].Value = model.County;
                parameters[5].Value = model.Boundary;
                parameters[6].Value = model.Longitude;
                parameters[7].Value = model.Latitude;
                parameters[8].Value = model.Remark;
                parameters[9].Value = model.Depth;
                parameters[10].Value = model.ParentID;

                object obj = DbHelperSQL.GetSingle(strSql.ToString(), iotconnectionString, parameters);
                if (obj == null)
                {
                    return -1;
                }
                else
                {
                    return Convert.ToInt32(obj);
                }
            }
            else
            {
                return -1;
            }
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(Elvetra.IOT3.UserModel.Area model, string where, string keys)
		{
            // Both keys and where must be non-blank; otherwise false is returned and no statement
            // runs, so this method never issues an update without a condition.
            if (!String.IsNullOrWhiteSpace(keys) && !String.IsNullOrWhiteSpace(where))
            {
                // Example: " AreaName,City, " becomes ",AreaName,City,", so ",City," matches while
                // a partial name such as ",Ci," does not.
                keys = "," + keys.Trim().TrimStart(',').TrimEnd(',') + ",";
                StringBuilder strSql1 = new StringBuilder();
                StringBuilder strSql2 = new StringBuilder();
                List<SqlParameter> parameters = new List<SqlParameter>();
                // There is no AreaID branch, so naming AreaID in keys never changes the identity
                // column; only the eleven columns tested below can be set.
                if (keys.Contains(",AreaCode,"))
                {
                    strSql2.Append("AreaCode=@AreaCode,");
                    // Null strings are sent as DBNull; other strings are trimmed and cut to the
                    // column size, e.g. a 30-character code keeps its first 24 characters.
                    parameters.Add(new SqlParameter("@AreaCode", SqlDbType.VarChar, 24) { Value = (model.AreaCode == null ? (object)DBNull.Value : model.AreaCode.Trim().Length < 24 ? model.AreaCode.Trim() : model.AreaCode.Trim().Substring(0, 24)) });
                }
                if (keys.Contains(",AreaName,"))
                {
                    strSql2.Append("AreaName=@AreaName,");
                    parameters.Add(new SqlParameter("@AreaName", SqlDbType.NVarChar, 16) { Value = (model.AreaName == null ? (object)DBNull.Value : model.AreaName.Trim().Length < 16 ? model.AreaName.Trim() : model.AreaName.Trim().Substring(0, 16)) });
                }
                if (keys.Contains(",Province,"))
                {
                    strSql2.Append("Province=@Province,");
                    parameters.Add(new SqlParameter("@Province", SqlDbType.NVarChar, 16) { Value = (model.Province == null ? (object)DBNull.Value : model.Province.Trim().Length < 16 ? model.Province.Trim() : model.Province.Trim().Substring(0, 16)) });
                }
                if (keys.Contains(",City,"))
                {
                    strSql2.Append("City=@City,");
                    parameters.Add(new SqlParameter("@City", SqlDbType.NVarChar, 16) { Value = (model.City == null ? (object)DBNull.Value : model.City.Trim().Length < 16 ? model.City.Trim() : model.City.Trim().Substring(0, 16)) });
                }
                if (keys.Contains(",County,"))
                {
                    strSql2.Append("County=@County,");
                    parameters.Add(new SqlParameter("@County", SqlDbType.NVarChar, 16) { Value = (model.County == null ? (object)DBNull.Value : model.County.Trim().Length < 16 ? model.County.Trim() : model.County.Trim().Substring(0, 16)) });
                }
                if (keys.Contains(",Boundary,"))
                {
                    strSql2.Append("Boundary=@Boundary,");
                    parameters.Add(new SqlParameter("@Boundary", SqlDbType.VarChar, 1024) { Value = (model.Boundary == null ? (object)DBNull.Value : model.Boundary.Trim().Length < 1024 ? model.Boundary.Trim() : model.Boundary.Trim().Substring(0, 1024)) });
                }
                if (keys.Contains(",Longitude,"))
                {
                    strSql2.Append("Longitude=@Longitude,");
                    // Numeric fields are passed straight from the model, with no trimming or null
                    // handling.
                    parameters.Add(new SqlParameter("@Longitude", SqlDbType.Float, 8) { Value = model.Longitude });
                }
                if (keys.Contains(",Latitude,"))
                {
                    strSql2.Append("Latitude=@Latitude,");
                    parameters.Add(new SqlParameter("@Latitude", SqlDbType.Float, 8) { Value = model.Latitude });
                }
                if (keys.Contains(",Remark,"))
                {
                    strSql2.Append("Remark=@Remark,");
                    parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 512) { Value = (model.Remark == null ? (object)DBNull.Value : model.Remark.Trim().Length < 512 ? model.Remark.Trim() : model.Remark.Trim().Substring(0, 512)) });
                }
                if (keys.Contains(",Depth,"))
                {
                    strSql2.Append("Depth=@Depth,");
                    parameters.Add(new SqlParameter("@Depth", SqlDbType.Int, 4) { Value = model.Depth });
                }
                if (keys.Contains(",ParentID,"))
                {
                    strSql2.Append("ParentID=@ParentID,");
                    parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int, 4) { Value = model.ParentID });
                }
                // Every SET item is appended with a trailing comma, so the last one is stripped
                // before the column list is joined to the statement.
                strSql1.Append("update Area set " + strSql2.ToString().Trim().TrimStart(',').TrimEnd(','));
                if (!String.IsNullOrWhiteSpace(where))
                {
                    strSql1.Append(" where " + where);
                }

                // True only when at least one row was changed; a where that matches nothing
                // returns false.
                int rows = DbHelperSQL.ExecuteSql(strSql1.ToString(), iotconnectionString, parameters.ToArray());
                if (rows > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool Delete(string where)
		{
            // A blank where returns false without running SQL, so this method cannot empty the
            // whole table.
            if (!String.IsNullOrWhiteSpace(where))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from Area ");
                if (!String.IsNullOrWhiteSpace(where))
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
            else
            {
                return false;
            }
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public Elvetra.IOT3.UserModel.Area GetModel(string where, string orderby, string keys)
		{
            if (!String.IsNullOrWhiteSpace(keys))
            {
                StringBuilder strSql = new StringBuilder();
                // The trimmed keys text becomes the select list as it is, so it must consist of
                // valid Area column names.
                strSql.Append("select  top 1 " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from Area ");
                if (!String.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                // orderby is trimmed before it is tested, so it must be non-null; pass an empty
                // string when no ordering is wanted.
                if (!String.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    strSql.Append(" order by " + orderby);
                }
                DataSet ds = DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The same keys are passed on so that DataRowToModel reads only the selected
                    // columns; a DataRow indexer asked for a column the query did not return
                    // throws.
                    return DataRowToModel(ds.Tables[0].Rows[0], keys);
                }
                else
                {
                    // No matching row gives null, and so does blank keys further down.
                    return null;
                }
            }
            return null;
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Elvetra.IOT3.UserModel.Area DataRowToModel(DataRow row, string keys)
        {
            if (!String.IsNullOrWhiteSpace(keys))
            {
                // Same normalisation as in Update, so membership tests see whole column names
                // between commas.
                keys = "," + keys.Trim().TrimStart(',').TrimEnd(',') + ",";
                // Fields whose columns are not in keys keep the defaults of a freshly constructed
                // model.
                Elvetra.IOT3.UserModel.Area model = new Elvetra.IOT3.UserModel.Area();
                if (row != null)
                {
                    // A database NULL arrives as DBNull, whose ToString is empty, so the
                    // empty-text test skips NULL numeric columns; string columns are checked only
                    // against null and so receive "" for NULL.
                    if (keys.Contains(",AreaID,") && row["AreaID"] != null && row["AreaID"].ToString() != "")
                    { model.AreaID = int.Parse(row["AreaID"].ToString()); }
                    if (keys.Contains(",AreaCode,") && row["AreaCode"] != null)
                    { model.AreaCode = row["AreaCode"].ToString(); }
                    if (keys.Contains(",AreaName,") && row["AreaName"] != null)
                    { model.AreaName = row["AreaName"].ToString(); }
                    if (keys.Contains(",Province,") && row["Province"] != null)
                    { model.Province = row["Province"].ToString(); }
                    if (keys.Contains(",City,") && row["City"] != null)
                    { model.City = row["City"].ToString(); }
                    if (keys.Contains(",County,") && row["County"] != null)
                    { model.County = row["County"].ToString(); }
                    if (keys.Contains(",Boundary,") && row["Boundary"] != null)
                    { model.Boundary = row["Boundary"].ToString(); }
                    // The float column is turned into text and parsed as decimal, so the result
                    // depends on how the current culture formats and parses that text.
                    if (keys.Contains(",Longitude,") && row["Longitude"] != null && row["Longitude"].ToString() != "")
                    { model.Longitude = decimal.Parse(row["Longitude"].ToString()); }
                    if (keys.Contains(",Latitude,") && row["Latitude"] != null && row["Latitude"].ToString() != "")
                    { model.Latitude = decimal.Parse(row["Latitude"].ToString()); }
                    if (keys.Contains(",Remark,") && row["Remark"] != null)
                    { model.Remark = row["Remark"].ToString(); }
                    if (keys.Contains(",Depth,") && row["Depth"] != null && row["Depth"].ToString() != "")
                    { model.Depth = int.Parse(row["Depth"].ToString()); }
                    if (keys.Contains(",ParentID,") && row["ParentID"] != null && row["ParentID"].ToString() != "")
                    { model.ParentID = int.Parse(row["ParentID"].ToString()); }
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
        public DataSet GetList(string where, string orderby = "", string keys = "")
		{
            if (!String.IsNullOrWhiteSpace(keys))
            {
                // keys is wrapped in commas and then stripped again on the next lines, leaving
                // just the trimmed column list.
                keys = "," + keys.Trim().TrimStart(',').TrimEnd(',') + ",";
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from Area ");
                if (!String.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                // orderby defaults to an empty string but must not be null, because Trim runs
                // before the test; blank keys returns null instead of a DataSet.
                if (!String.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    strSql.Append(" order by " + orderby);
                }
                DataSet ds = DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
                return ds;
            }
            return null;
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
        public int GetRecordCount(string where)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) FROM Area ");
			// where must be non-null because Trim is called on it; blank text counts every row,
			// and a null scalar result is reported as 0.
			if(where.Trim()!="")
			{
				strSql.Append(" where "+where);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),iotconnectionString);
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
        /// </summary>
        public DataSet GetListByPage(string where, string orderby, int startindex, int endindex, string keys)
		{
            if (!String.IsNullOrWhiteSpace(keys))
            {
                string fields = keys.Trim().TrimStart(',').TrimEnd(',');
                // Each listed column gets the table prefix; for example "AreaID,AreaName" becomes
                // "Area.AreaID,Area.AreaName".
                fields = "Area." + fields.Replace(",", ",Area.");

                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT * FROM ( ");
                strSql.Append(" SELECT ROW_NUMBER() OVER (");
                // Without an ordering, rows are numbered from the highest AreaID down.
                if (!String.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    strSql.Append("order by " + orderby);
                }
                else
                {
                    strSql.Append("order by Area.AreaID desc");
                }
                strSql.Append(")AS Row, " + fields + "  from Area  ");
                if (!String.IsNullOrWhiteSpace(where.Trim()))
                {
                    strSql.Append(" where " + where);
                }
                // ROW_NUMBER starts at 1 and BETWEEN includes both ends, so startindex 11 with
                // endindex 20 returns ten rows, the second page of ten; the outer select * also
                // returns the Row column.
                strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
                return DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
            }
            return null;
		}


        /// <summary>
        /// 获得区域及子区域
        /// </summary>
        /// <param name="areacode"></param>
        /// <returns></returns>
        public DataSet GetSelfAndChildrenAreaByAreaCode(string areacode)
        {
            // Prefix match: the code "3301" returns the row with "3301" itself and every code that
            // starts with it, such as "330102", and ordering by code places each prefix before its
            // longer codes.
            string strSql = "  SELECT * FROM Area WHERE AreaCode LIKE @AreaCode + '%'  order by AreaCode";
            SqlParameter[] parameters = {
					new SqlParameter("@AreaCode", SqlDbType.VarChar,24)};
            // areacode must be non-null because it is trimmed; the '%' is appended inside SQL, so
            // the parameter holds only the caller's text.
            parameters[0].Value = areacode.Trim();
            return DbHelperSQL.Query(strSql, iotconnectionString, parameters);
        }
		#endregion  BasicMethod
	}
}
