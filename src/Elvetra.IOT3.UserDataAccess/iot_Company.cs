/*
 * Reads and writes rows of the iot_Company table through DbHelperSQL, using the connection string
 * held by the instance for every call. Callers pass a SQL condition (without the WHERE keyword),
 * optional ORDER BY text and a comma-separated list of column names called keys, and the methods
 * splice these into the statement text. GetModel selects the listed columns and hands the first
 * row to DataRowToModel with the same keys, so only those properties of the returned model are
 * filled. Add binds all seventeen insertable columns as parameters, while Update writes literal
 * assignments for just the keys named. The only state is the connection string.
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
	/// 公共检测-数据访问类:iot_Company
	/// </summary>
	public class iot_Company
	{
        /// <summary>
        /// Connection string passed to every DbHelperSQL call in this class; set once by the
        /// constructor and never changed afterwards.
        /// </summary>
        private string iotconnectionString = "";
         public iot_Company(string iotconnectionString)
        {
            this.iotconnectionString = iotconnectionString;
        }
         public iot_Company()
         {
         }

		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Hands the key column name and table name to the helper together with this instance's
		// connection string.
		return DbHelperSQL.GetMaxID("CompanyID", "iot_Company",iotconnectionString); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from iot_Company");
			// A blank condition leaves the statement unfiltered, so the count covers every row,
			// deleted or not.
			if (!string.IsNullOrWhiteSpace(where))
            {
				strSql.Append(" where "+where+"");
			}
			return DbHelperSQL.Exists(strSql.ToString(),iotconnectionString);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Elvetra.IOT3.UserModel.iot_Company model, string keys)
		{
            // keys is only tested for being non-blank here; the column list below is fixed, so
            // every one of the seventeen columns is inserted whatever names keys holds.
            if (!string.IsNullOrWhiteSpace(keys))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into iot_Company(");
                strSql.Append("Name,Url,ParentID,CreateTime,ModifyTime,IsDelete,CompanyContent,Remark,Images,Code,Corporation,CorporationPhone,HeadPerson,HeadPersonphone,OfficeAddress,Longitude,Latitude)");
                strSql.Append(" values (");
                strSql.Append("@Name,@Url,@ParentID,@CreateTime,@ModifyTime,@IsDelete,@CompanyContent,@Remark,@Images,@Code,@Corporation,@CorporationPhone,@HeadPerson,@HeadPersonphone,@OfficeAddress,@Longitude,@Latitude)");
                // Runs in the same batch as the insert, so the single scalar the helper returns is
                // the identity value just generated for CompanyID.
                strSql.Append(";select @@IDENTITY");
                SqlParameter[] parameters = {
					new SqlParameter("@Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Url", SqlDbType.NVarChar,500),
					new SqlParameter("@ParentID", SqlDbType.Int,4),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@ModifyTime", SqlDbType.DateTime),
					new SqlParameter("@IsDelete", SqlDbType.Bit,1),
					new SqlParameter("@CompanyContent", SqlDbType.NVarChar,-1),
					new SqlParameter("@Remark", SqlDbType.NVarChar,-1),
					new SqlParameter("@Images", SqlDbType.NVarChar,-1),
					new SqlParameter("@Code", SqlDbType.VarChar,50),
					new SqlParameter("@Corporation", SqlDbType.NVarChar,50),
					new SqlParameter("@CorporationPhone", SqlDbType.VarChar,50),
					new SqlParameter("@HeadPerson", SqlDbType.NVarChar,50),
					new SqlParameter("@HeadPersonphone", SqlDbType.VarChar,50),
					new SqlParameter("@OfficeAddress", SqlDbType.NVarChar,500),
					new SqlParameter("@Longitude", SqlDbType.Float,8),
					new SqlParameter("@Latitude", SqlDbType.Float,8)};
                // Each index matches the position of its parameter in the array above; reordering
                // either list without the other would put values into the wrong columns.
                parameters[0].Value = model.Name;
                parameters[1].Value = model.Url;
                parameters[2].Value = model.ParentID;
                parameters[3].Value = model.CreateTime;
                parameters[4].Value = model.ModifyTime;
                parameters[5].Value = model.IsDelete;
                parameters[6].Value = model.CompanyContent;
                parameters[7].Value = model.Remark;
                parameters[8].Value = model.Images;
                parameters[9].Value = model.Code;
                parameters[10].Value = model.Corporation;
                parameters[11].Value = model.CorporationPhone;
                parameters[12].Value = model.HeadPerson;
                parameters[13].Value = model.HeadPersonphone;
                parameters[14].Value = model.OfficeAddress;
                parameters[15].Value = model.Longitude;
                parameters[16].Value = model.Latitude;

                object obj = DbHelperSQL.GetSingle(strSql.ToString(), this.iotconnectionString, parameters);
                // -1 doubles as the failure marker for both a null scalar and blank keys, so
                // callers cannot tell these two cases apart.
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
		public bool Update(Elvetra.IOT3.UserModel.iot_Company model,string where, string keys)
		{
            // Both a non-blank keys list and a non-blank condition are required; without a
            // condition nothing is run and false is returned.
            if (!string.IsNullOrWhiteSpace(keys) && !string.IsNullOrWhiteSpace(where))
            {
                // Wraps the list in commas so each Contains test matches whole names only, e.g. "
                // Name,Code, " becomes ",Name,Code," and ",Name," matches while a column called
                // NameX would not.
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                StringBuilder strValue = new StringBuilder();

                // Values are written into the SQL as literals: text is trimmed, cut to the column
                // width, e.g. a 60-character name keeps its first 50, then single quotes are
                // doubled; a null property becomes SQL null.
                if (keys.Contains(",Name,"))
                {
                    strValue.Append("Name=" + (model.Name == null ? "null" : "'" + (((model.Name.Trim()).Length < 50) ? model.Name.Trim() : (model.Name.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Url,"))
                {
                    strValue.Append("Url=" + (model.Url == null ? "null" : "'" + (((model.Url.Trim()).Length < 500) ? model.Url.Trim() : (model.Url.Trim()).Substring(0, 500)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",ParentID,"))
                {
                    strValue.Append("ParentID=" + model.ParentID + ",");
                }
                // CreateTime has no branch here, so it cannot be changed by this method even if
                // named in keys.
                if (keys.Contains(",ModifyTime,"))
                {
                    strValue.Append("ModifyTime='" + model.ModifyTime.ToString("yyyy-MM-dd HH:mm:ss") + "',");
                }
                if (keys.Contains(",IsDelete,"))
                {
                    strValue.Append("IsDelete=" + (model.IsDelete == true ? "1" : "0") + ",");
                }
                if (keys.Contains(",CompanyContent,"))
                {
                    // CompanyContent, Remark and Images are nvarchar(max) columns in Add, so they
                    // are trimmed and quoted but not shortened.
                    strValue.Append("CompanyContent=" + (model.CompanyContent == null ? "null" : "'" + model.CompanyContent.Trim().Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Remark,"))
                {
                    strValue.Append("Remark=" + (model.Remark == null ? "null" : "'" + model.Remark.Trim().Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Images,"))
                {
                    strValue.Append("Images=" + (model.Images == null ? "null" : "'" + model.Images.Trim().Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Code,"))
                {
                    strValue.Append("Code=" + (model.Code == null ? "null" : "'" + (((model.Code.Trim()).Length < 50) ? model.Code.Trim() : (model.Code.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Corporation,"))
                {
                    strValue.Append("Corporation=" + (model.Corporation == null ? "null" : "'" + (((model.Corporation.Trim()).Length < 50) ? model.Corporation.Trim() : (model.Corporation.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",CorporationPhone,"))
                {
                    strValue.Append("CorporationPhone=" + (model.CorporationPhone == null ? "null" : "'" + (((model.CorporationPhone.Trim()).Length < 50) ? model.CorporationPhone.Trim() : (model.CorporationPhone.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",HeadPerson,"))
                {
                    strValue.Append("HeadPerson=" + (model.HeadPerson == null ? "null" : "'" + (((model.HeadPerson.Trim()).Length < 50) ? model.HeadPerson.Trim() : (model.HeadPerson.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",HeadPersonphone,"))
                {
                    strValue.Append("HeadPersonphone=" + (model.HeadPersonphone == null ? "null" : "'" + (((model.HeadPersonphone.Trim()).Length < 50) ? model.HeadPersonphone.Trim() : (model.HeadPersonphone.Trim()).Substring(0, 50)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",OfficeAddress,"))
                {
                    strValue.Append("OfficeAddress=" + (model.OfficeAddress == null ? "null" : "'" + (((model.OfficeAddress.Trim()).Length < 500) ? model.OfficeAddress.Trim() : (model.OfficeAddress.Trim()).Substring(0, 500)).Replace("'", "''") + "'") + ",");
                }
                if (keys.Contains(",Longitude,"))
                {
                    // Longitude and Latitude are nullable; an empty value writes SQL null instead
                    // of a number.
                    strValue.Append("Longitude=" + (!model.Longitude.HasValue ? "null" : model.Longitude.ToString()) + ",");
                }
                if (keys.Contains(",Latitude,"))
                {
                    strValue.Append("Latitude=" + (!model.Latitude.HasValue ? "null" : model.Latitude.ToString()) + ",");
                }

                // Each assignment ends with a comma, so the trailing one is stripped before the
                // condition is appended.
                strSql.Append("update iot_Company set " + strValue.ToString().Trim().TrimStart(',').TrimEnd(','));
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where + "");
                }
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), this.iotconnectionString);
                // Returns true only when at least one row matched the condition and was updated.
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
			
			// A blank condition returns false without touching the database, so this method cannot
			// empty the whole table.
			if (!string.IsNullOrWhiteSpace(where))
			{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from iot_Company ");
			if (!string.IsNullOrWhiteSpace(where))
            {
				strSql.Append(" where "+where+"" );
			}
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),this.iotconnectionString);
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
		public Elvetra.IOT3.UserModel.iot_Company GetModel(string where, string keys)
		{
            if (!string.IsNullOrWhiteSpace(keys))
            {
                // The same comma-wrapped form is passed on to DataRowToModel, which relies on it
                // for its whole-name matching.
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                // Only the named columns are fetched, so any property not listed stays at its
                // default in the returned model.
                strSql.Append("select  top 1 " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_Company ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where + "");
                }
                DataSet ds = DbHelperSQL.Query(strSql.ToString(), this.iotconnectionString);
                // The helper's data set is read from its first table; no matching row yields null.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return DataRowToModel(ds.Tables[0].Rows[0], keys);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
		}
		
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Elvetra.IOT3.UserModel.iot_Company DataRowToModel(DataRow row, string keys)
		{
            // keys must name only columns that exist in row, since the DataRow indexer throws for
            // a column it does not have.
            if(!string.IsNullOrWhiteSpace(keys))
            {
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                Elvetra.IOT3.UserModel.iot_Company model = new Elvetra.IOT3.UserModel.iot_Company();

                if (row != null)
                {
                    // A database null arrives as DBNull, which is not C# null and whose ToString
                    // is empty, so the empty-string test is what skips nulls for numeric and date
                    // columns.
                    if (keys.Contains(",CompanyID,") && row["CompanyID"] != null && row["CompanyID"].ToString() != "")
                    {
                        model.CompanyID = int.Parse(row["CompanyID"].ToString());
                    }
                    // Text columns have no empty-string test, so a database null becomes an empty
                    // string on the model, not null.
                    if (keys.Contains(",Name,") && row["Name"] != null)
                    {
                        model.Name = row["Name"].ToString();
                    }
                    if (keys.Contains(",Url,") && row["Url"] != null)
                    {
                        model.Url = row["Url"].ToString();
                    }
                    if (keys.Contains(",ParentID,") && row["ParentID"] != null && row["ParentID"].ToString() != "")
                    {
                        model.ParentID = int.Parse(row["ParentID"].ToString());
                    }
                    if (keys.Contains(",CreateTime,") && row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
                    }
                    if (keys.Contains(",ModifyTime,") && row["ModifyTime"] != null && row["ModifyTime"].ToString() != "")
                    {
                        model.ModifyTime = DateTime.Parse(row["ModifyTime"].ToString());
                    }
                    if (keys.Contains(",IsDelete,") && row["IsDelete"] != null && row["IsDelete"].ToString() != "")
                    {
                        // A bit column comes back as a bool whose text is "True", so the
                        // case-insensitive "true" test catches it; "1" covers values read as
                        // numbers.
                        if ((row["IsDelete"].ToString() == "1") || (row["IsDelete"].ToString().ToLower() == "true"))
                        {
                            model.IsDelete = true;
                        }
                        else
                        {
                            model.IsDelete = false;
                        }
                    }
                    if (keys.Contains(",CompanyContent,") && row["CompanyContent"] != null)
                    {
                        model.CompanyContent = row["CompanyContent"].ToString();
                    }
                    if (keys.Contains(",Remark,") && row["Remark"] != null)
                    {
                        model.Remark = row["Remark"].ToString();
                    }
                    if (keys.Contains(",Images,") && row["Images"] != null)
                    {
                        model.Images = row["Images"].ToString();
                    }
                    if (keys.Contains(",Code,") && row["Code"] != null)
                    {
                        model.Code = row["Code"].ToString();
                    }
                    if (keys.Contains(",Corporation,") && row["Corporation"] != null)
                    {
                        model.Corporation = row["Corporation"].ToString();
                    }
                    if (keys.Contains(",CorporationPhone,") && row["CorporationPhone"] != null)
                    {
                        model.CorporationPhone = row["CorporationPhone"].ToString();
                    }
                    if (keys.Contains(",HeadPerson,") && row["HeadPerson"] != null)
                    {
                        model.HeadPerson = row["HeadPerson"].ToString();
                    }
                    if (keys.Contains(",HeadPersonphone,") && row["HeadPersonphone"] != null)
                    {
                        model.HeadPersonphone = row["HeadPersonphone"].ToString();
                    }
                    if (keys.Contains(",OfficeAddress,") && row["OfficeAddress"] != null)
                    {
                        model.OfficeAddress = row["OfficeAddress"].ToString();
                    }
                    if (keys.Contains(",Longitude,") && row["Longitude"] != null && row["Longitude"].ToString() != "")
                    {
                        // The column is bound as Float in Add but parsed here as decimal through
                        // its text form.
                        model.Longitude = decimal.Parse(row["Longitude"].ToString());
                    }
                    if (keys.Contains(",Latitude,") && row["Latitude"] != null && row["Latitude"].ToString() != "")
                    {
                        model.Latitude = decimal.Parse(row["Latitude"].ToString());
                    }
                    return model;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string where, string orderby,string keys)
		{
			
			if (!string.IsNullOrWhiteSpace(keys))
			{
                // Blank keys returns null instead of a data set, so callers must check for null
                // before reading tables.
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
				StringBuilder strSql=new StringBuilder();
                strSql.Append("select  " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_Company ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where + "");
                }
                if (!string.IsNullOrWhiteSpace(orderby))
				{
				    strSql.Append(" order by " + orderby);
				}
				return DbHelperSQL.Query(strSql.ToString(),this.iotconnectionString);
			}
			else
			{
			return null;
			}
		}
        /// <summary>
        /// Unlike the other methods, this count always excludes rows whose IsDelete is set;
        /// strWhere is added with AND and must not be null, since Trim is called on it directly.
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM iot_Company  where [IsDelete]=0");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), this.iotconnectionString);
            // A null scalar is reported as a count of 0.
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
			if (!string.IsNullOrWhiteSpace(keys))
			{
                keys = keys.Trim().TrimStart(',').TrimEnd(',');
                // Qualifies every column with the table name, e.g. "Name,Code" becomes
                // "iot_Company.Name,iot_Company.Code".
                keys = "iot_Company." + keys.Replace(",", ",iot_Company.");
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
			// orderby and where must not be null because Trim is called on them; a blank orderby
			// falls back to newest CompanyID first.
			if (!string.IsNullOrWhiteSpace(orderby.Trim()))
			{
				strSql.Append("order by " + orderby );
			}
			else
			{
				strSql.Append("order by iot_Company.CompanyID desc");
			}
            strSql.Append(")AS Row, " + keys + "  from iot_Company  ");
			if (!string.IsNullOrWhiteSpace(where.Trim()))
			{
				strSql.Append(" where "+where);
			}
            // ROW_NUMBER starts at 1 and BETWEEN includes both ends, so rows 11 to 20 form the
            // second page of ten; the result also carries the extra Row column.
            strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
            return DbHelperSQL.Query(strSql.ToString(), this.iotconnectionString);
			}
			else
			{
			return null;
			}
		}

		#endregion  BasicMethod
	}
}
