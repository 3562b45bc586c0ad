/*
 * Checks the rules the data access classes share for bad or unmatched input. Blank key lists or
 * conditions give -1, false or null. Conditions that match no row give false or null. SQL the
 * database rejects reaches the caller as SqlException instead of a sentinel. The first test builds
 * its objects with no connection string and expects each sentinel to come from the blank input
 * alone.
 */
using System;
using System.Data.SqlClient;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class RulesTests
    {
        [Fact]
        public void EmptyKeysOrConditionsGiveMinusOneFalseOrNullWithoutReachingTheDatabase()
        {
            Area area = new Area();
            // A key list of only spaces counts as blank, so Add gives -1.
            Assert.Equal(-1, area.Add(new UserModel.Area(), " "));
            // Update needs both a condition and a key list, and either one blank gives false, as
            // the next line shows for the keys.
            Assert.False(area.Update(new UserModel.Area(), "", "AreaName"));
            Assert.False(area.Update(new UserModel.Area(), "AreaID=1", ""));
            Assert.False(area.Delete(" "));
            // Reads with a blank condition or key list give null rather than an empty result.
            Assert.Null(area.GetModel("", "", ""));
            // This single-argument GetList gives null for a blank condition. GetRecordCount in
            // AreaTests counts every row for the same blank input.
            Assert.Null(area.GetList(""));
            Assert.Null(area.GetListByPage("", "", 1, 9, ""));

            iot_Company company = new iot_Company();
            Assert.Equal(-1, company.Add(new UserModel.iot_Company(), ""));
            Assert.False(company.Update(new UserModel.iot_Company(), "", "Name"));
            Assert.False(company.Delete(""));
            Assert.Null(company.GetModel("", ""));
            Assert.Null(company.GetList("", "", ""));
            Assert.Null(company.GetListByPage("", "", 1, 9, ""));

            iot_ssiotDictionary dictionary = new iot_ssiotDictionary();
            Assert.Equal(-1, dictionary.Add(new UserModel.iot_ssiotDictionary(), ""));
            Assert.False(dictionary.Update(new UserModel.iot_ssiotDictionary(), "DictionaryID=1", ""));
            Assert.False(dictionary.Delete(""));
            Assert.Null(dictionary.GetModel("", "", ""));
            Assert.Null(dictionary.GetList("", "", ""));
            Assert.Null(dictionary.GetListByPage("", "", 1, 9, ""));

            iot_ssiotDictionaryPower power = new iot_ssiotDictionaryPower();
            Assert.Equal(-1, power.Add(new UserModel.iot_ssiotDictionaryPower(), ""));
            Assert.False(power.Update(new UserModel.iot_ssiotDictionaryPower(), "", "UserID"));
            Assert.False(power.Delete(""));
            Assert.Null(power.GetModel("", ""));
            Assert.Null(power.GetList("", ""));
            Assert.Null(power.GetListByPage("", "", 1, 9, ""));
            // The tree query gives null when its key list is blank, even with a root code and a
            // login given.
            Assert.Null(power.GetDictemTreeOtherSelectedUnderParentID(0, 1, "001", -1, 0, 1, 1, ""));

            // None of x, the blank entry and 'y' is an id, so DeleteList gives false.
            Assert.False(new iot_APILog().DeleteList("x, ,'y'"));

            iot_EmailValidationLog email = new iot_EmailValidationLog();
            Assert.Equal(-1, email.Add(new UserModel.iot_EmailValidationLog(), ""));
            Assert.False(email.Update(new UserModel.iot_EmailValidationLog(), "", "Email"));
            Assert.False(email.Delete(""));
            Assert.Null(email.GetModel("", ""));
            Assert.Null(email.GetList("", ""));
            Assert.Null(email.GetListByPage("", "", 1, 9, ""));

            iot_LoginLog login = new iot_LoginLog();
            Assert.Equal(-1, login.Add(new UserModel.iot_LoginLog(), ""));
            Assert.False(login.Update(new UserModel.iot_LoginLog(), "ID=1", ""));
            Assert.False(login.Delete(""));
            Assert.Null(login.GetModel("", ""));
            Assert.Null(login.GetList("", ""));
            Assert.Null(login.GetListByPage("", "", 1, 9, ""));
        }

        [Fact]
        public void UpdatesAndDeletesThatMatchNoRowGiveFalse()
        {
            // All objects below share one empty database, so every condition matches nothing.
            string connectionString = new SqlServerStandIn().ConnectionString;
            Area area = new Area(connectionString);
            Assert.False(area.Update(new UserModel.Area { AreaName = "x" }, "AreaID=9", "AreaName"));
            Assert.False(area.Delete("AreaID=9"));
            Assert.Null(area.GetModel("AreaID=9", "", "AreaID"));
            // GetMaxId gives 0 on an empty table.
            Assert.Equal(0, area.GetMaxId());

            iot_Company company = new iot_Company(connectionString);
            Assert.False(company.Update(new UserModel.iot_Company { Name = "x" }, "CompanyID=9", "Name"));
            Assert.False(company.Delete("CompanyID=9"));

            iot_ssiotDictionary dictionary = new iot_ssiotDictionary(connectionString);
            Assert.False(dictionary.Update(new UserModel.iot_ssiotDictionary { Name = "x" }, "DictionaryID=9", "Name"));
            Assert.False(dictionary.Delete("DictionaryID=9"));

            iot_ssiotDictionaryPower power = new iot_ssiotDictionaryPower(connectionString);
            Assert.False(power.Update(new UserModel.iot_ssiotDictionaryPower(), "DictionaryPowerID=9", "UserID"));
            Assert.False(power.Delete("DictionaryPowerID=9"));

            iot_APILog api = new iot_APILog(connectionString);
            // This Update takes its row from the model's ID, 9, which matches no row.
            Assert.False(api.Update(new UserModel.iot_APILog { ID = 9, WebURL = "", AsmxURL = "", Method = "", Parameters = "", UseTime = DateTime.Now, IP = "", Token = "" }));
            Assert.False(api.Delete(9));
            // A bare id list is accepted, but id 9 deletes nothing, so the result is false.
            Assert.False(api.DeleteList("9"));
            Assert.Null(api.GetModel(9));

            iot_EmailValidationLog email = new iot_EmailValidationLog(connectionString);
            Assert.False(email.Update(new UserModel.iot_EmailValidationLog(), "ID=9", "UserID"));
            Assert.False(email.Delete("ID=9"));

            iot_LoginLog login = new iot_LoginLog(connectionString);
            Assert.False(login.Update(new UserModel.iot_LoginLog { LoginIP = "x" }, "ID=9", "LoginIP"));
            Assert.False(login.Delete("ID=9"));
        }

        [Fact]
        public void SqlThatTheDatabaseRefusesReachesTheCallerAsSqlException()
        {
            Area area = new Area(new SqlServerStandIn().ConnectionString);
            // A misnamed column makes the database refuse each statement. The methods let the
            // SqlException out instead of turning it into false or null, so those sentinels keep
            // meaning no matching row.
            Assert.Throws<SqlException>(() => area.Exists("NoSuchColumn=1"));
            Assert.Throws<SqlException>(() => area.GetList("NoSuchColumn=1", "", "AreaID"));
            Assert.Throws<SqlException>(() => area.Delete("NoSuchColumn=1"));
            Assert.Throws<SqlException>(() => area.Update(new UserModel.Area { AreaName = "x" }, "NoSuchColumn=1", "AreaName"));
        }
    }
}
