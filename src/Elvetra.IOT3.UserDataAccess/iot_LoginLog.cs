/*
 * Reads and writes rows of the iot_LoginLog table through DbHelperSQL, using the connection string
 * stored at construction. Inserts send all seven login columns as typed SqlParameters. Updates,
 * deletes and queries build SQL text from a caller-supplied where condition and a comma-separated
 * keys column list. keys selects which columns an update writes or a query returns, and GetModel
 * passes the same keys to DataRowToModel so only selected columns are read back. Methods that take
 * keys return null, false or -1 without a database call when keys is blank.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elvetra.IOT3.DBUtility;//Please add references
using Elvetra.IOT3.UserModel;
namespace Elvetra.IOT3.UserDataAccess
{
	/// <summary>
	/// 数据访问类:iot_LoginLog
	/// </summary>
	public class iot_LoginLog
	{
		/// <summary>
		/// Passed to every DbHelperSQL call; stays empty when the parameterless constructor is
		/// used.
		/// </summary>
		private string iotconnectionString = "";
		public iot_LoginLog(string iotconnectionString)
		{
			this.iotconnectionString = iotconnectionString;
		}
		public iot_LoginLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Delegates to the shared helper with the ID column and this table's name.
		return DbHelperSQL.GetMaxID("ID", "iot_LoginLog",iotconnectionString); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from iot_LoginLog");
			// A null or blank condition makes this a count over the whole table.
			if(!string.IsNullOrWhiteSpace(where))
			{
			    strSql.Append(" where "+where);
			}
			return DbHelperSQL.Exists(strSql.ToString(),iotconnectionString);
		}
			
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Elvetra.IOT3.UserModel.iot_LoginLog model,string keys)
		{
		    // keys only has to be non-blank here; its contents are not read, and every one of the
		    // seven columns is always inserted from the model.
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into iot_LoginLog(");
			strSql.Append("LoginUsername,LoginError,LoginTime,LoginParentName,LoginIP,LoginBrow,LoginPlace)");
			strSql.Append(" values (");
			// Values go through named parameters rather than being spliced into the text, so no
			// quote escaping or manual truncation happens in this method.
			strSql.Append("@LoginUsername,@LoginError,@LoginTime,@LoginParentName,@LoginIP,@LoginBrow,@LoginPlace)");
			strSql.Append(";select @@IDENTITY");
			// The declared sizes (50 for most text columns, 512 for LoginBrow, 100 for LoginPlace)
			// match the lengths Update cuts values to.
			SqlParameter[] parameters = {
					new SqlParameter("@LoginUsername", SqlDbType.NVarChar,50),
					new SqlParameter("@LoginError", SqlDbType.NVarChar,50),
					new SqlParameter("@LoginTime", SqlDbType.DateTime),
					new SqlParameter("@LoginParentName", SqlDbType.NVarChar,50),
					new SqlParameter("@LoginIP", SqlDbType.NVarChar,50),
					new SqlParameter("@LoginBrow", SqlDbType.NVarChar,512),
					new SqlParameter("@LoginPlace", SqlDbType.NVarChar,100)};
			parameters[0].Value = model.LoginUsername;
			parameters[1].Value = model.LoginError;
			parameters[2].Value = model.LoginTime;
			parameters[3].Value = model.LoginParentName;
			parameters[4].Value = model.LoginIP;
			parameters[5].Value = model.LoginBrow;
			parameters[6].Value = model.LoginPlace;

			// The batch ends with SELECT @@IDENTITY, so GetSingle returns the new row's identity
			// value. A null result maps to -1, the same value as a blank keys list.
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),iotconnectionString,parameters);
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
		/// </summary>
		public bool Update(Elvetra.IOT3.UserModel.iot_LoginLog model,string where,string keys)
		{
		    // Both a column list and a condition are required, so an update can never reach every
		    // row of the table.
		    if(!string.IsNullOrWhiteSpace(keys)&&!string.IsNullOrWhiteSpace(where))
	        {
			// Wraps the list in commas so each Contains test matches a whole name, e.g.
			// "LoginIP,LoginTime" becomes ",LoginIP,LoginTime,". Spaces inside the list are kept,
			// so names must be split by bare commas.
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
			StringBuilder strSql=new StringBuilder();
			StringBuilder strSql1=new StringBuilder();
			if(keys.Contains(",LoginUsername,"))
			{
				// A null model value becomes SQL null. Any other value is trimmed, cut to its
				// first 50 characters and has single quotes doubled; a 60-character name keeps its
				// first 50.
				strSql1.Append("LoginUsername="+(model.LoginUsername==null?"null":"'"+(model.LoginUsername.Trim().Length<50?model.LoginUsername.Trim():model.LoginUsername.Trim().Substring(0,50)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",LoginError,"))
			{
				strSql1.Append("LoginError="+(model.LoginError==null?"null":"'"+(model.LoginError.Trim().Length<50?model.LoginError.Trim():model.LoginError.Trim().Substring(0,50)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",LoginTime,"))
			{
				// LoginTime is a value type, so it is always written, as a quoted "yyyy-MM-dd
				// HH:mm:ss" string.
				strSql1.Append("LoginTime='"+model.LoginTime.ToString("yyyy-MM-dd HH:mm:ss")+"',");
			}
			if(keys.Contains(",LoginParentName,"))
			{
				strSql1.Append("LoginParentName="+(model.LoginParentName==null?"null":"'"+(model.LoginParentName.Trim().Length<50?model.LoginParentName.Trim():model.LoginParentName.Trim().Substring(0,50)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",LoginIP,"))
			{
				strSql1.Append("LoginIP="+(model.LoginIP==null?"null":"'"+(model.LoginIP.Trim().Length<50?model.LoginIP.Trim():model.LoginIP.Trim().Substring(0,50)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",LoginBrow,"))
			{
				// LoginBrow is cut at 512 characters and LoginPlace at 100, matching the parameter
				// sizes used by Add.
				strSql1.Append("LoginBrow="+(model.LoginBrow==null?"null":"'"+(model.LoginBrow.Trim().Length<512?model.LoginBrow.Trim():model.LoginBrow.Trim().Substring(0,512)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",LoginPlace,"))
			{
				strSql1.Append("LoginPlace="+(model.LoginPlace==null?"null":"'"+(model.LoginPlace.Trim().Length<100?model.LoginPlace.Trim():model.LoginPlace.Trim().Substring(0,100)).Replace("'","''")+"'")+",");
			}
			strSql.Append("update iot_LoginLog set ");
			// Each assignment carried a trailing comma; the last one is stripped before the
			// condition is added.
			strSql.Append(strSql1.ToString().Trim().TrimStart(',').TrimEnd(','));
			if(!string.IsNullOrWhiteSpace(where))
			{
			    strSql.Append(" where "+ where);
			}
			
			// Returns true only when at least one row matched the condition.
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
			return false;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string where)
		{
		    // A blank condition returns false before any SQL is built, so the whole table is never
		    // deleted.
		    if(!string.IsNullOrWhiteSpace(where))
	        {
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from iot_LoginLog ");
			if(!string.IsNullOrWhiteSpace(where))
			{
			    strSql.Append(" where "+ where);
			}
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
			return false;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Elvetra.IOT3.UserModel.iot_LoginLog GetModel(string where,string keys)
		{
			if(!string.IsNullOrWhiteSpace(keys))
	        {
			StringBuilder strSql=new StringBuilder();
			// The keys text, with edge commas removed, becomes the select list verbatim. With no
			// ORDER BY, which matching row TOP 1 returns is left to the server.
			strSql.Append("select  top 1 "+keys.ToString().Trim().TrimStart(',').TrimEnd(',')+" from iot_LoginLog ");
			if(!string.IsNullOrWhiteSpace(where))
			{
			    strSql.Append(" where "+ where);
			}
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
			if(ds.Tables[0].Rows.Count>0)
			{
				// The unnormalised keys are passed on; DataRowToModel wraps them in commas itself.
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
		/// </summary>
		public Elvetra.IOT3.UserModel.iot_LoginLog DataRowToModel(DataRow row,string keys)
		{
		    // Only columns named in keys are read, and each must exist in the row, otherwise the
		    // DataRow indexer throws. A database null reads as DBNull with empty text, so ID and
		    // LoginTime are skipped and the text columns become "".
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
			Elvetra.IOT3.UserModel.iot_LoginLog model=new Elvetra.IOT3.UserModel.iot_LoginLog();
			if (row != null)
			{
				if(keys.Contains(",ID,"))
			    {
					if(row["ID"]!=null && row["ID"].ToString()!="")
					{
					model.ID=int.Parse(row["ID"].ToString());
					}
				}
				if(keys.Contains(",LoginUsername,"))
			    {
					if(row["LoginUsername"]!=null)
					{
						model.LoginUsername=row["LoginUsername"].ToString();
					}
				}
				if(keys.Contains(",LoginError,"))
			    {
					if(row["LoginError"]!=null)
					{
						model.LoginError=row["LoginError"].ToString();
					}
				}
				if(keys.Contains(",LoginTime,"))
			    {
					if(row["LoginTime"]!=null && row["LoginTime"].ToString()!="")
					{
						// The date is parsed from the value's text form under the current culture
						// rather than taken from the DateTime stored in the row.
						model.LoginTime=DateTime.Parse(row["LoginTime"].ToString());
					}
				}
				if(keys.Contains(",LoginParentName,"))
			    {
					if(row["LoginParentName"]!=null)
					{
						model.LoginParentName=row["LoginParentName"].ToString();
					}
				}
				if(keys.Contains(",LoginIP,"))
			    {
					if(row["LoginIP"]!=null)
					{
						model.LoginIP=row["LoginIP"].ToString();
					}
				}
				if(keys.Contains(",LoginBrow,"))
			    {
					if(row["LoginBrow"]!=null)
					{
						model.LoginBrow=row["LoginBrow"].ToString();
					}
				}
				if(keys.Contains(",LoginPlace,"))
			    {
					if(row["LoginPlace"]!=null)
					{
						model.LoginPlace=row["LoginPlace"].ToString();
					}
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
		public DataSet GetList(string where,string keys)
		{
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
		    StringBuilder strSql=new StringBuilder();
			// Wrapping keys in commas and trimming them again leaves the same list as trimming the
			// edge commas once.
			strSql.Append("select "+keys.ToString().Trim().TrimStart(',').TrimEnd(',')+" from iot_LoginLog ");
			if(!string.IsNullOrWhiteSpace(where))
			{
			    strSql.Append(" where "+where);
			}
			DataSet ds = DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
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
			strSql.Append("select count(1) FROM iot_LoginLog ");
			// Unlike Exists, this calls Trim on where directly, so a null condition throws; pass
			// "" to count all rows.
			if(where.Trim()!="")
			{
                strSql.Append(" where " + where);
			}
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
		/// </summary>
		public DataSet GetListByPage(string where,string orderby, int startindex, int endindex,string keys)
		{
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			keys=keys.Trim().TrimStart(',').TrimEnd(',');
			// Qualifies every column with the table name, e.g. "ID,LoginIP" becomes
			// "iot_LoginLog.ID,iot_LoginLog.LoginIP".
			keys= "iot_LoginLog."+keys.Replace(",", ",iot_LoginLog.");
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
			strSql.Append(" SELECT ROW_NUMBER() OVER (");
			// The order list is qualified the same way, e.g. "LoginTime desc" becomes
			// "iot_LoginLog.LoginTime desc". A blank order falls back to newest ID first, and a
			// null orderby or where throws on Trim.
			if (!string.IsNullOrWhiteSpace(orderby.Trim()))
			{
				orderby=orderby.Trim().TrimStart(',').TrimEnd(',');
				orderby= "iot_LoginLog."+orderby.Replace(",", ",iot_LoginLog.");
				strSql.Append("order by " + orderby);
			}
			else
			{
				strSql.Append("order by iot_LoginLog.ID desc");
			}
			strSql.Append(")AS Row, "+keys+"  from iot_LoginLog  ");
			if(!string.IsNullOrWhiteSpace(where.Trim()))
			{
				strSql.Append(" where "+where);
			}
			// ROW_NUMBER starts at 1 and BETWEEN is inclusive, so startindex 1 and endindex 20
			// return the first twenty rows in the chosen order.
			strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
			return DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
			}
			return null;
		}
		#endregion  BasicMethod
	}
}
