/*
 * Reads and writes rows of the iot_EmailValidationLog table by building SQL text and handing it to
 * DbHelperSQL, along with the connection string stored at construction. Callers pass a raw SQL
 * condition as where, which is appended after " where ". They also pass a comma-separated column
 * list as keys, which picks the columns an insert or update writes and the columns a query
 * selects. GetModel passes the same keys it selected on to DataRowToModel, so the row and the
 * column checks line up. Methods that take keys return null, false or -1 without touching the
 * database when keys is blank.
 */
using System;
using System.Text;
using System.Data;
using Elvetra.IOT3.DBUtility;//Please add references
using Elvetra.IOT3.UserModel;

namespace Elvetra.IOT3.UserDataAccess
{
	/// <summary>
	/// 数据访问类:iot_EmailValidationLog
	/// </summary>
	public class iot_EmailValidationLog
	{
		/// <summary>
		/// Passed to every DbHelperSQL call; stays empty when the parameterless constructor is
		/// used.
		/// </summary>
		private string iotconnectionString = "";
		public iot_EmailValidationLog(string iotconnectionString)
		{
			this.iotconnectionString = iotconnectionString;
		}
		public iot_EmailValidationLog()
		{ }
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Delegates to the shared helper with the ID column and this table's name.
		return DbHelperSQL.GetMaxID("ID", "iot_EmailValidationLog",iotconnectionString); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string where)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from iot_EmailValidationLog");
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
		public int Add(Elvetra.IOT3.UserModel.iot_EmailValidationLog model,string keys)
		{
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			// Wraps the list in commas so each Contains test matches a whole name, e.g. "
			// Email,UserID, " becomes ",Email,UserID,". Spaces inside the list are kept, so names
			// must be split by bare commas: ", UserID" would not match ",UserID,".
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
			StringBuilder strSql=new StringBuilder();
			StringBuilder strSql1=new StringBuilder();
			StringBuilder strSql2=new StringBuilder();
			strSql.Append("insert into iot_EmailValidationLog(");
			if(keys.Contains(",EmailValidationUID,"))
			{
				strSql1.Append("EmailValidationUID,");
				// The value is trimmed, cut to its first 32 characters, and has single quotes
				// doubled before being quoted. A null value throws here, since no null check is
				// made.
				strSql2.Append("'"+(model.EmailValidationUID.Trim().Length<32?model.EmailValidationUID.Trim():model.EmailValidationUID.Trim().Substring(0,32)).Replace("'","''")+"',");
			}
			// AddTime is always inserted; when it is not named in keys, the current local time is
			// written instead of the model's value.
			if(keys.Contains(",AddTime,"))
			{
				strSql1.Append("AddTime,");
				strSql2.Append("'"+model.AddTime.ToString("yyyy-MM-dd HH:mm:ss")+"',");
			}
			else
			{
				strSql1.Append("AddTime,");
                strSql2.Append("'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',");
			}
			// Email and UserID are likewise always inserted, falling back to an empty string and 0
			// when not named in keys; only EmailValidationUID can be left out entirely.
			if(keys.Contains(",Email,"))
			{
				strSql1.Append("Email,");
				strSql2.Append("'"+(model.Email.Trim().Length<64?model.Email.Trim():model.Email.Trim().Substring(0,64)).Replace("'","''")+"',");
			}
            else
			{
                strSql1.Append("Email,");
                strSql2.Append("'',");
			}
			if(keys.Contains(",UserID,"))
			{
				strSql1.Append("UserID,");
				strSql2.Append(""+model.UserID+",");
			}
			else
			{
				strSql1.Append("UserID,");
				strSql2.Append("0,");
			}
			// Each column and value was appended with a trailing comma; the last one is stripped
			// so the lists close cleanly.
			strSql.Append(strSql1.ToString().Trim().TrimStart(',').TrimEnd(',')+")");
			strSql.Append(" values (");
			strSql.Append(strSql2.ToString().Trim().TrimStart(',').TrimEnd(',')+")");
			// Running SELECT @@IDENTITY in the same batch makes GetSingle return the identity
			// value just generated for the inserted row.
			strSql.Append(";select @@IDENTITY");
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
			// -1 marks a blank keys list, for which no insert was attempted; a null result from
			// the insert itself gives 0 instead.
			return -1;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Elvetra.IOT3.UserModel.iot_EmailValidationLog model,string where,string keys)
		{
		    // Both a column list and a condition are required, so an update can never reach every
		    // row of the table.
		    if(!string.IsNullOrWhiteSpace(keys)&&!string.IsNullOrWhiteSpace(where))
	        {
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
			StringBuilder strSql=new StringBuilder();
			StringBuilder strSql1=new StringBuilder();
			if(keys.Contains(",EmailValidationUID,"))
			{
				// A null model value is written as SQL null, and anything else is trimmed, cut to
				// 32 characters and quote-escaped. ID and AddTime are not updatable through this
				// method.
				strSql1.Append("EmailValidationUID="+(model.EmailValidationUID==null?"null":"'"+(model.EmailValidationUID.Trim().Length<32?model.EmailValidationUID.Trim():model.EmailValidationUID.Trim().Substring(0,32)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",Email,"))
			{
				strSql1.Append("Email="+(model.Email==null?"null":"'"+(model.Email.Trim().Length<64?model.Email.Trim():model.Email.Trim().Substring(0,64)).Replace("'","''")+"'")+",");
			}
			if(keys.Contains(",UserID,"))
			{
				strSql1.Append("UserID="+model.UserID+",");
			}
			strSql.Append("update iot_EmailValidationLog set ");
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
			strSql.Append("delete from iot_EmailValidationLog ");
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
		public Elvetra.IOT3.UserModel.iot_EmailValidationLog GetModel(string where,string keys)
		{
			if(!string.IsNullOrWhiteSpace(keys))
	        {
			StringBuilder strSql=new StringBuilder();
			// The keys text, with edge commas removed, becomes the select list verbatim. With no
			// ORDER BY, which matching row TOP 1 returns is left to the server.
			strSql.Append("select  top 1 "+keys.ToString().Trim().TrimStart(',').TrimEnd(',')+" from iot_EmailValidationLog ");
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
		public Elvetra.IOT3.UserModel.iot_EmailValidationLog DataRowToModel(DataRow row,string keys)
		{
		    // Only columns named in keys are read, and each must exist in the row, otherwise the
		    // DataRow indexer throws. A database null reads as DBNull, whose text is empty, so ID,
		    // AddTime and UserID are skipped while the string columns become "".
		    if(!string.IsNullOrWhiteSpace(keys))
	        {
			keys=","+keys.Trim().TrimStart(',').TrimEnd(',')+",";
			Elvetra.IOT3.UserModel.iot_EmailValidationLog model=new Elvetra.IOT3.UserModel.iot_EmailValidationLog();
			if (row != null)
			{
				if(keys.Contains(",ID,"))
			    {
					if(row["ID"]!=null && row["ID"].ToString()!="")
					{
						model.ID=int.Parse(row["ID"].ToString());
					}
				}
				if(keys.Contains(",EmailValidationUID,"))
			    {
					if(row["EmailValidationUID"]!=null)
					{
						model.EmailValidationUID=row["EmailValidationUID"].ToString();
					}
				}
				if(keys.Contains(",AddTime,"))
			    {
					if(row["AddTime"]!=null && row["AddTime"].ToString()!="")
					{
						model.AddTime=DateTime.Parse(row["AddTime"].ToString());
					}
				}
				if(keys.Contains(",Email,"))
			    {
					if(row["Email"]!=null)
					{
						model.Email=row["Email"].ToString();
					}
				}
				if(keys.Contains(",UserID,"))
			    {
					if(row["UserID"]!=null && row["UserID"].ToString()!="")
					{
						model.UserID=int.Parse(row["UserID"].ToString());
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
			strSql.Append("select "+keys.ToString().Trim().TrimStart(',').TrimEnd(',')+" from iot_EmailValidationLog ");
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
			strSql.Append("select count(1) FROM iot_EmailValidationLog ");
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
			// Qualifies every column with the table name, e.g. "ID,Email" becomes
			// "iot_EmailValidationLog.ID,iot_EmailValidationLog.Email".
			keys= "iot_EmailValidationLog."+keys.Replace(",", ",iot_EmailValidationLog.");
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
			strSql.Append(" SELECT ROW_NUMBER() OVER (");
			// The order list is qualified the same way, e.g. "AddTime desc,ID" becomes
			// "iot_EmailValidationLog.AddTime desc,iot_EmailValidationLog.ID". A blank order falls
			// back to newest ID first, and a null orderby or where throws on Trim.
			if (!string.IsNullOrWhiteSpace(orderby.Trim()))
			{
				orderby=orderby.Trim().TrimStart(',').TrimEnd(',');
				orderby= "iot_EmailValidationLog."+orderby.Replace(",", ",iot_EmailValidationLog.");
				strSql.Append("order by " + orderby);
			}
			else
			{
				strSql.Append("order by iot_EmailValidationLog.ID desc");
			}
			strSql.Append(")AS Row, "+keys+"  from iot_EmailValidationLog  ");
			if(!string.IsNullOrWhiteSpace(where.Trim()))
			{
				strSql.Append(" where "+where);
			}
			// ROW_NUMBER starts at 1 and BETWEEN is inclusive, so startindex 11 and endindex 20
			// return the second page of ten rows.
			strSql.AppendFormat(" ) TT  WHERE TT.Row between {0} and {1} ", startindex, endindex);
			return DbHelperSQL.Query(strSql.ToString(),iotconnectionString);
			}
			return null;
		}
		#endregion  BasicMethod
	}
}
