using System;
using System.IO;
using Elvetra.IOT3.DBUtility;
using Elvetra.IOT3.SqlServer;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    /// <summary>
    /// 每个测试一个SQL Server替身: 空闲端口, 新的数据库, 已建表
    /// </summary>
    public class SqlServerStandIn
    {
        public readonly string ConnectionString;

        public SqlServerStandIn()
        {
            // Port 0 lets the server choose a free port, which is read back through Port. The Guid
            // file name keeps the databases of different tests apart.
            TdsServer server = new TdsServer(0, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
            server.Start();
            ConnectionString = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=sa;Pooling=false";
            DbHelperSQL.ExecuteSql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), ConnectionString);
        }
    }
}
