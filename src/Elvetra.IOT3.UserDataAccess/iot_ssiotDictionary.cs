/*
 * Reads and writes rows of the iot_ssiotDictionary table by building SQL text and passing it to
 * DbHelperSQL with the connection string kept from construction. Most methods take a raw where
 * clause and a comma-separated keys list that names the columns to select or write. Keys is
 * wrapped into a ",a,b," form so that a check such as Contains(",Name,") matches whole column
 * names only. GetModel runs a top-1 select and hands the first row, with the same keys, to
 * DataRowToModel, which fills only the listed properties. AddDictionary appends a child under a
 * parent in one SQL batch, deriving its hierarchical Code and OrderNumber from the existing
 * siblings.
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
    /// 数据访问类:iot_ssiotDictionary
    /// </summary>
	public class iot_ssiotDictionary  //数据字典
	{
        /// <summary>
        /// Connection string passed to every DbHelperSQL call in this class; it is assigned only by
        /// the one-argument constructor.
        /// </summary>
        private string iotconnectionString = "";
        public iot_ssiotDictionary(string iotconnectionString)
        {
            this.iotconnectionString = iotconnectionString;
        }
        public iot_ssiotDictionary()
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
		return DbHelperSQL.GetMaxID("DictionaryID", "iot_ssiotDictionary", iotconnectionString); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
            // With a blank where the count covers the whole table.
            strSql.Append("select count(1) from iot_ssiotDictionary");
            if (!string.IsNullOrWhiteSpace(where))
            {
                // The where text is appended verbatim, so callers write it in SQL syntax,
                // including their own quoting of literals.
                strSql.Append(" where " + where);
            }
			return DbHelperSQL.Exists(strSql.ToString(), iotconnectionString);
		}


		/// <summary>
		/// 增加一条数据
        /// <param name="keys">要含有的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
		public int Add(Elvetra.IOT3.UserModel.iot_ssiotDictionary model, string keys)
		{
            // Returns -1 when keys is blank, 0 when the batch yields no value, and otherwise the
            // new identity.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into iot_ssiotDictionary(");
                strSql.Append("Code,ParentID,Name,Depth,Value,OrderNumber)");
                strSql.Append(" values (");
                strSql.Append("@Code,@ParentID,@Name,@Depth,@Value,@OrderNumber)");
                // The same batch selects @@IDENTITY, so GetSingle receives the DictionaryID of the
                // row just inserted.
                strSql.Append(";select @@IDENTITY");
                // Parameter sizes follow the column widths: Code is 24, Name is 16 and Value is
                // 512 characters. Depth and OrderNumber are TinyInt, so their ints must fit 0 to
                // 255.
                SqlParameter[] parameters = {
					new SqlParameter("@Code", SqlDbType.VarChar,24),
					new SqlParameter("@ParentID", SqlDbType.Int,4),
					new SqlParameter("@Name", SqlDbType.NVarChar,16),
					new SqlParameter("@Depth", SqlDbType.TinyInt,1),
					new SqlParameter("@Value", SqlDbType.VarChar,512),
					new SqlParameter("@OrderNumber", SqlDbType.TinyInt,1)};
                parameters[0].Value = model.Code;
                parameters[1].Value =model.ParentID;
                parameters[2].Value = model.Name;
                parameters[3].Value =model.Depth;
                parameters[4].Value =model.Value;
                parameters[5].Value =model.OrderNumber;

                object obj = DbHelperSQL.GetSingle(strSql.ToString(), iotconnectionString, parameters);
                if (obj == null)
                {
                    return 0;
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
        public bool Update(Elvetra.IOT3.UserModel.iot_ssiotDictionary model, string where, string keys)
		{
            // Keys and where must both be non-blank, otherwise nothing runs and false is returned,
            // so an update never covers every row.
            if (!(string.IsNullOrWhiteSpace(keys)) && !string.IsNullOrWhiteSpace(where))
            {
                // Normalizes keys so that each Contains check matches a whole name. For example, "
                // Name,Code, " is trimmed to "Name,Code" and then becomes ",Name,Code,".
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
			StringBuilder strSql=new StringBuilder();
            StringBuilder filedsql = new StringBuilder();
            // String columns are written as literals. Null becomes SQL null. Any other value is
            // trimmed, cut to the column width and has each single quote doubled. For example, a
            // Name of "  ab'c  " becomes 'ab''c'.
            if (keys.Contains(",Code,")) filedsql.Append("Code=" + (model.Code == null ? "null" : "'" + (model.Code.Trim().Length < 24 ? model.Code.Trim() : model.Code.Trim().Substring(0, 24)).Replace("'", "''") + "'") + ",");
            // Int columns are appended as plain numbers with no quoting.
            if (keys.Contains(",ParentID,")) filedsql.Append("ParentID="+model.ParentID+",");
            if (keys.Contains(",Name,")) filedsql.Append("Name=" + (model.Name == null ? "null" : "'" + (model.Name.Trim().Length <16 ? model.Name.Trim() : model.Name.Trim().Substring(0, 16)).Replace("'", "''") + "'") + ",");
            if (keys.Contains(",Depth,")) filedsql.Append("Depth="+model.Depth+",");
            if (keys.Contains(",Value,")) filedsql.Append("Value=" + (model.Value == null ? "null" : "'" + (model.Value.Trim().Length < 512 ? model.Value.Trim() : model.Value.Trim().Substring(0, 512)).Replace("'", "''") + "'") + ",");
            if (keys.Contains(",OrderNumber,")) filedsql.Append("OrderNumber=" + model.OrderNumber +",");
            // Each listed column leaves a trailing comma, which TrimEnd removes before the set
            // clause is appended.
            strSql.Append("update iot_ssiotDictionary set " + filedsql.ToString().Trim().TrimStart(',').TrimEnd(','));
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
            if(!string.IsNullOrWhiteSpace(where))
            {
		    StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from iot_ssiotDictionary ");
            if (!string.IsNullOrWhiteSpace(where))
            {
                strSql.Append(" where " + where);
            }
		    int rows=DbHelperSQL.ExecuteSql(strSql.ToString(), iotconnectionString);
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
        public Elvetra.IOT3.UserModel.iot_ssiotDictionary GetModel(string where, string orderby, string keys)
		{
            // Blank keys return null. Otherwise keys, stripped of its outer commas, becomes the
            // select list, so it must name real columns.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {

                StringBuilder strSql = new StringBuilder();
                strSql.Append("select  top 1 " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_ssiotDictionary ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                // Orderby is trimmed before the blank check, so callers pass an empty string
                // rather than null.
                if (!string.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    strSql.Append(" order by " + orderby);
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
        public Elvetra.IOT3.UserModel.iot_ssiotDictionary DataRowToModel(DataRow row, string keys)
		{
            // Returns null for blank keys or a null row. Otherwise it returns a new model whose
            // properties are set only for the listed columns, and the rest keep their defaults.
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                Elvetra.IOT3.UserModel.iot_ssiotDictionary model = new Elvetra.IOT3.UserModel.iot_ssiotDictionary();
                if (row != null)
                {
                    // A listed column must exist in the row, because it is read once its key
                    // matches. A DBNull value turns into an empty string through ToString, which
                    // skips int.Parse and keeps the default.
                    if (keys.Contains(",DictionaryID,") && row["DictionaryID"] != null && row["DictionaryID"].ToString() != "")
                    {
                        model.DictionaryID = int.Parse(row["DictionaryID"].ToString());
                    }
                    // String columns have no empty check, so a DBNull value arrives as an empty
                    // string rather than null.
                    if (keys.Contains(",Code,") && row["Code"] != null)
                    {
                        model.Code = row["Code"].ToString();
                    }
                    if (keys.Contains(",ParentID,") && row["ParentID"] != null && row["ParentID"].ToString() != "")
                    {
                        model.ParentID = int.Parse(row["ParentID"].ToString());
                    }
                    if (keys.Contains(",Name,") && row["Name"] != null)
                    {
                        model.Name = row["Name"].ToString();
                    }
                    if (keys.Contains(",Depth,") && row["Depth"] != null && row["Depth"].ToString() != "")
                    {
                        model.Depth = int.Parse(row["Depth"].ToString());
                    }
                    if (keys.Contains(",Value,") && row["Value"] != null)
                    {
                        model.Value = row["Value"].ToString();
                    }
                    if (keys.Contains(",OrderNumber,") && row["OrderNumber"] != null && row["OrderNumber"].ToString() != "")
                    {
                        model.OrderNumber = int.Parse(row["OrderNumber"].ToString());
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
        /// <param name="keys">要查询返回的字段，例如：keys=",字段a,字段b,字段c,"</param>
		/// </summary>
        public DataSet GetList(string where, string orderby, string keys)
		{
            if (!(string.IsNullOrWhiteSpace(keys)))
            {
                // Keys is wrapped in commas and then stripped again, so ",Code,Name," gives the
                // select list "Code,Name".
                keys = ("," + keys.Trim().TrimStart(',').TrimEnd(',') + ",");
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select " + keys.ToString().Trim().TrimStart(',').TrimEnd(',') + " from iot_ssiotDictionary ");
                if (!string.IsNullOrWhiteSpace(where))
                {
                    strSql.Append(" where " + where);
                }
                if (!string.IsNullOrWhiteSpace(orderby))
                {
                    strSql.Append(" order by " + orderby);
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
            strSql.Append("select count(1) FROM iot_ssiotDictionary ");
            // Where is trimmed without a null check, so it must not be null. An empty or
            // whitespace where counts every row.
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
                // Each listed column is prefixed with the table name, so "Code,Name" becomes
                // "iot_ssiotDictionary.Code,iot_ssiotDictionary.Name".
                string keysNoComma = keys.Trim().TrimStart(',').TrimEnd(',');
                keysNoComma = "iot_ssiotDictionary." + keysNoComma.Replace(",", ",iot_ssiotDictionary.");

                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT * FROM ( ");
                strSql.Append(" SELECT ROW_NUMBER() OVER (");
                // Orderby and where are trimmed before their blank checks, so neither may be null.
                if (!string.IsNullOrWhiteSpace(orderby.Trim()))
                {
                    orderby = orderby.Trim().TrimStart(',').TrimEnd(',');
                    // Each order item gets the same prefix, so "Code desc,Name" becomes
                    // "iot_ssiotDictionary.Code desc,iot_ssiotDictionary.Name".
                    orderby = "iot_ssiotDictionary."+orderby.Replace(",", ",iot_ssiotDictionary.");
                    strSql.Append("order by " + orderby);
                }
                else
                {
                    // Without an orderby, rows are numbered with the highest DictionaryID first.
                    strSql.Append("order by iot_ssiotDictionary.DictionaryID desc");
                }
                strSql.Append(")AS Row, " + keysNoComma + "  from iot_ssiotDictionary  ");
                if (!string.IsNullOrWhiteSpace(where.Trim()))
                {
                    strSql.Append(" where " + where);
                }
                // Row numbers start at 1 and both bounds are inclusive. For example, startindex 11
                // and endindex 20 return the eleventh to the twentieth rows, and each row carries
                // an extra Row column.
                strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
                return DbHelperSQL.Query(strSql.ToString(), iotconnectionString);
            }
            return null;
		}


        /// <summary>
        /// Inserts a child of the parent DictionaryID in one SQL batch and returns its new
        /// identity, or -1 when the batch yields nothing.
        /// </summary>
        public int AddDictionary(int parentid, string name)
        {
            // The new Code takes the highest sibling Code and adds one to its last three
            // characters, zero-padded. A sibling Code of 001002 gives 002, then 3, then 000003,
            // then 003, and finally 001003. The DESC order on Code is text order, so it finds the
            // highest sibling only while sibling codes share one width.
            StringBuilder strSql = new StringBuilder();


            // With no siblings, @code stays null and every SUBSTRING of it is null, so the
            // parent's own Code plus 001 is used instead. @ordernumber is the highest sibling
            // OrderNumber plus one, or 1 when there are no siblings. Depth is always written as 1
            // and Value as an empty string. Parentid is an int, so it is concatenated directly
            // into @dicid, while name travels as a parameter.
            strSql.Append(" DECLARE @dicid INT ="+parentid+
                         " ,@code VARCHAR(24) " +
                         ", @ordernumber INT " +
                         ", @tmpcode VARCHAR(24) \r\n" +

                         @"         SELECT TOP 1 @code = Code FROM iot_ssiotDictionary WHERE ParentID = @dicid ORDER BY Code DESC " + "\r\n" +
       @"        SELECT TOP 1  @ordernumber = OrderNumber + 1 FROM iot_ssiotDictionary WHERE ParentID = @dicid ORDER BY OrderNumber DESC  " + "\r\n" +

  @"        SET @tmpcode = CAST(CAST(SUBSTRING(@code, len(@code)-2, 3) AS INT) + 1 AS VARCHAR(24)); " + "\r\n" +
  @"        SET @tmpcode = '00000'+@tmpcode; " + "\r\n" +
  @"        SET @tmpcode = SUBSTRING(@tmpcode, len(@tmpcode)-2, 3)   ; " + "\r\n" +
  @"        SET @code = SUBSTRING(@code, 1, len(@code)-3) + @tmpcode  ; " + "\r\n" +
  @"        if @ordernumber is null set @ordernumber=1  " + "\r\n" +
  @"        if @code is null SELECT TOP 1 @code = Code+'001' FROM iot_ssiotDictionary WHERE DictionaryID = @dicid  " + "\r\n" +
  @"        INSERT INTO iot_ssiotDictionary(Code,ParentID,Name,Depth,Value,OrderNumber) VALUES(@code,@dicid,@name,1,'' ,@ordernumber)select @@identity;");
            SqlParameter[] parameters = {
					new SqlParameter("@name", SqlDbType.NVarChar,16)};
            // A null name is stored as an empty string, and the parameter is declared as NVarChar
            // of 16.
            parameters[0].Value = name ?? "";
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
		#endregion  BasicMethod
        #region  ExtensionMethod

        #endregion  ExtensionMethod
	}
}
