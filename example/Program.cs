/*
 * Runs Schema.sql against the database named on the command line, then uses the area and
 * dictionary data-access objects. It adds one top-level area and two districts that take the first
 * Add's result as their ParentID, and prints the rows returned for area code 11. It then adds a
 * dictionary item, calls AddDictionary twice with its id, and lists the rows whose Code starts
 * with 001. The script runs before any insert.
 */
using System;
using System.Data;
using System.IO;
using Elvetra.IOT3.DBUtility;
using Elvetra.IOT3.UserDataAccess;
namespace Elvetra.IOT3.Example
{
    /// <summary>
    /// 示例: 建表, 添加区域及子区域并按编码读出, 添加字典项及子项并读出
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Exactly one argument is accepted, so a connection string containing spaces or
            // semicolons must be quoted to reach the program as a single argument.
            if (args.Length != 1)
            {
                Console.WriteLine("usage: Example \"<connection string>\"");
                return;
            }
            string connectionString = args[0];
            // The script is read from the program's output folder, not the working directory, and
            // is sent as a single command text.
            DbHelperSQL.ExecuteSql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), connectionString);

            Area area = new Area(connectionString);
            string keys = "AreaCode,AreaName,Province,City,County,Boundary,Longitude,Latitude,Remark,Depth,ParentID";
            // This area leaves ParentID, Longitude and Latitude unset, so they go to Add as 0. Its
            // returned int becomes the ParentID of both districts below.
            int provinceID = area.Add(new UserModel.Area { AreaCode = "11", AreaName = "Beijing", Province = "Beijing", City = "", County = "", Boundary = "", Remark = "", Depth = 1 }, keys);
            area.Add(new UserModel.Area { AreaCode = "1101", AreaName = "Dongcheng", Province = "Beijing", City = "Beijing", County = "Dongcheng", Boundary = "", Remark = "", Longitude = 116.42m, Latitude = 39.93m, Depth = 2, ParentID = provinceID }, keys);
            area.Add(new UserModel.Area { AreaCode = "1102", AreaName = "Xicheng", Province = "Beijing", City = "Beijing", County = "Xicheng", Boundary = "", Remark = "", Longitude = 116.37m, Latitude = 39.91m, Depth = 2, ParentID = provinceID }, keys);
            Console.WriteLine("Area 11 and its sub-areas:");
            foreach (DataRow row in area.GetSelfAndChildrenAreaByAreaCode("11").Tables[0].Rows)
            {
                Console.WriteLine("  {0} {1} {2} depth {3} parent {4}", row["AreaID"], row["AreaCode"], row["AreaName"], row["Depth"], row["ParentID"]);
            }

            iot_ssiotDictionary dictionary = new iot_ssiotDictionary(connectionString);
            int deviceTypeID = dictionary.Add(new UserModel.iot_ssiotDictionary { Code = "001", Name = "DeviceType", Depth = 0, Value = "", OrderNumber = 1 }, "Code,ParentID,Name,Depth,Value,OrderNumber");
            dictionary.AddDictionary(deviceTypeID, "Sensor");
            dictionary.AddDictionary(deviceTypeID, "Gateway");
            Console.WriteLine("Dictionary item {0} and its children:", deviceTypeID);
            // The filter keeps only rows whose Code begins with 001, ordered by Code. A child
            // therefore appears in the listing only if its code shares that prefix.
            foreach (DataRow row in dictionary.GetList("Code like '001%'", "Code", "DictionaryID,Code,ParentID,Name,OrderNumber").Tables[0].Rows)
            {
                Console.WriteLine("  {0} {1} {2} parent {3} order {4}", row["DictionaryID"], row["Code"], row["Name"], row["ParentID"], row["OrderNumber"]);
            }
        }
    }
}
