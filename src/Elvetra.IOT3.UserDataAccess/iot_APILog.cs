/*
 * Reads and writes rows of the iot_APILog table through DbHelperSQL, using the connection string
 * given at construction. Single-row operations find their row by an integer ID bound as a
 * parameter. Selects, the insert and the update all use the same fixed column list, ID, WebURL,
 * AsmxURL, Method, Parameters, UseTime, IP and Token. List, count and paging queries take raw
 * condition text that is appended after " where ". GetModel turns its single result row into a
 * model through DataRowToModel.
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
	/// 数据访问类:iot_APILog
	/// </summary>
	public class iot_APILog
	{
        /// <summary>
        /// Set only by the second constructor and passed to every DbHelperSQL call.
        /// </summary>
        private string iotconnectionString = "";//数据库连接
        public iot_APILog()
		{}
        public iot_APILog(string iotconnectionString)
        {
            this.iotconnectionString = iotconnectionString;
        }
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Delegates entirely to DbHelperSQL.GetMaxID with the ID column and iot_APILog table
			// names.
			return DbHelperSQL.GetMaxID("ID", "iot_APILog",iotconnectionString); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from iot_APILog");
			strSql.Append(" where ID=@ID");
			// The ID is bound as an Int parameter rather than placed in the SQL text.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),iotconnectionString,parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Elvetra.IOT3.UserModel.iot_APILog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into iot_APILog(");
			strSql.Append("WebURL,AsmxURL,Method,Parameters,UseTime,IP,Token)");
			strSql.Append(" values (");
			strSql.Append("@WebURL,@AsmxURL,@Method,@Parameters,@UseTime,@IP,@Token)");
			// Returns the generated identity in the same batch; a null result is reported as 0,
			// not -1 as in Area.Add.
			strSql.Append(";select @@IDENTITY");
			// A size of -1 on the Parameters VarChar declares it as varchar(max), so long values
			// are not cut off.
			SqlParameter[] parameters = {
					new SqlParameter("@WebURL", SqlDbType.VarChar,50),
					new SqlParameter("@AsmxURL", SqlDbType.VarChar,50),
					new SqlParameter("@Method", SqlDbType.VarChar,50),
					new SqlParameter("@Parameters", SqlDbType.VarChar,-1),
					new SqlParameter("@UseTime", SqlDbType.DateTime),
					new SqlParameter("@IP", SqlDbType.VarChar,50),
					new SqlParameter("@Token", SqlDbType.VarChar,255)};
			parameters[0].Value = model.WebURL;
			parameters[1].Value = model.AsmxURL;
			parameters[2].Value = model.Method;
			parameters[3].Value = model.Parameters;
			parameters[4].Value = model.UseTime;
			parameters[5].Value = model.IP;
			parameters[6].Value = model.Token;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),iotconnectionString,parameters);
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
		/// 更新一条数据
		/// </summary>
		public bool Update(Elvetra.IOT3.UserModel.iot_APILog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update iot_APILog set ");
			strSql.Append("WebURL=@WebURL,");
			strSql.Append("AsmxURL=@AsmxURL,");
			strSql.Append("Method=@Method,");
			strSql.Append("Parameters=@Parameters,");
			strSql.Append("UseTime=@UseTime,");
			strSql.Append("IP=@IP,");
			strSql.Append("Token=@Token");
			// Every column is overwritten from the model, and the row is selected by model.ID;
			// false means no row had that ID.
			strSql.Append(" where ID=@ID");
			SqlParameter[] parameters = {
					new SqlParameter("@WebURL", SqlDbType.VarChar,50),
					new SqlParameter("@AsmxURL", SqlDbType.VarChar,50),
					new SqlParameter("@Method", SqlDbType.VarChar,50),
					new SqlParameter("@Parameters", SqlDbType.VarChar,-1),
					new SqlParameter("@UseTime", SqlDbType.DateTime),
					new SqlParameter("@IP", SqlDbType.VarChar,50),
					new SqlParameter("@Token", SqlDbType.VarChar,255),
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = model.WebURL;
			parameters[1].Value = model.AsmxURL;
			parameters[2].Value = model.Method;
			parameters[3].Value = model.Parameters;
			parameters[4].Value = model.UseTime;
			parameters[5].Value = model.IP;
			parameters[6].Value = model.Token;
			// ID is the last parameter, bound to the @ID in the where clause.
			parameters[7].Value = model.ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),iotconnectionString,parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from iot_APILog ");
			strSql.Append(" where ID=@ID");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),iotconnectionString,parameters);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			List<string> ids = new List<string>();
			// Each item is trimmed of spaces and single quotes and kept only if it parses as an
			// int, so "3, '7',x,12" yields 3,7,12; a null list is treated as empty.
			foreach (string id in (IDlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(id.Trim(' ', '\''), out value))
				{
					ids.Add(value.ToString());
				}
			}
			// With no valid ID, false is returned without querying.
			if (ids.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from iot_APILog ");
			// The IN list is rebuilt from the parsed integers, so only integer text is joined into
			// the statement.
			strSql.Append(" where ID in ("+string.Join(",", ids) + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),iotconnectionString);
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Elvetra.IOT3.UserModel.iot_APILog GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 ID,WebURL,AsmxURL,Method,Parameters,UseTime,IP,Token from iot_APILog ");
			strSql.Append(" where ID=@ID");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),iotconnectionString,parameters);
			// A missing ID gives null.
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Elvetra.IOT3.UserModel.iot_APILog DataRowToModel(DataRow row)
        {
            // Unlike Area.DataRowToModel, a null row yields a default model instead of null.
            Elvetra.IOT3.UserModel.iot_APILog model = new Elvetra.IOT3.UserModel.iot_APILog();
            if (row != null)
            {
                // NULL columns arrive as DBNull with empty text, so the parsed fields ID and
                // UseTime are skipped for NULL, while string fields receive "".
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = int.Parse(row["ID"].ToString());
                }
                if (row["WebURL"] != null)
                {
                    model.WebURL = row["WebURL"].ToString();
                }
                if (row["AsmxURL"] != null)
                {
                    model.AsmxURL = row["AsmxURL"].ToString();
                }
                if (row["Method"] != null)
                {
                    model.Method = row["Method"].ToString();
                }
                if (row["Parameters"] != null)
                {
                    model.Parameters = row["Parameters"].ToString();
                }
                if (row["UseTime"] != null && row["UseTime"].ToString() != "")
                {
                    // UseTime is parsed from its text form, so it relies on the current culture
                    // reading back what it formatted.
                    model.UseTime = DateTime.Parse(row["UseTime"].ToString());
                }
                if (row["IP"] != null)
                {
                    model.IP = row["IP"].ToString();
                }
                if (row["Token"] != null)
                {
                    model.Token = row["Token"].ToString();
                }
            }
            return model;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ID,WebURL,AsmxURL,Method,Parameters,UseTime,IP,Token ");
			strSql.Append(" FROM iot_APILog ");
			// strWhere must be non-null because Trim is called on it; blank text returns every
			// row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less adds no top clause, so all matching rows are returned.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" ID,WebURL,AsmxURL,Method,Parameters,UseTime,IP,Token ");
			strSql.Append(" FROM iot_APILog ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is appended without a check, so callers must pass an ordering expression.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) FROM iot_APILog ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),iotconnectionString);
			// A null scalar result is reported as 0.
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
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
			if (!string.IsNullOrEmpty(orderby.Trim()))
			{
				// The ordering is prefixed with "T.", so it must start with one column of this
				// table, e.g. "UseTime desc" becomes "T.UseTime desc"; without one, rows are
				// numbered from the highest ID down.
				strSql.Append("order by T." + orderby);
			}
			else
			{
				strSql.Append("order by T.ID desc");
			}
            strSql.Append(")AS Row, T.*  from iot_APILog T ");
			if (!string.IsNullOrEmpty(strWhere.Trim()))
			{
				strSql.Append(" WHERE " + strWhere);
			}
			strSql.Append(" ) TT");
            // Row numbers start at 1 and both bounds are inclusive, so 1 to 20 returns the first
            // twenty rows together with their Row column.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
			return DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
		}

		#endregion  BasicMethod
	}
}
