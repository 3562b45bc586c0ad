// Stand-in for SQL Server (not part of the library): listens on 127.0.0.1 and keeps its data in a SQLite file.
using System;
using System.Threading;
namespace Elvetra.IOT3.SqlServer
{
    /// <summary>
    /// SQL Server替身的入口: SqlServer 端口 SQLite文件
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: SqlServer <port> <sqlite file>");
                return;
            }
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
