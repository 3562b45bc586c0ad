using System;
using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_LoginLogTests
    {
        private const string Keys = "ID,LoginUsername,LoginError,LoginTime,LoginParentName,LoginIP,LoginBrow,LoginPlace";
        private readonly iot_LoginLog log = new iot_LoginLog(new SqlServerStandIn().ConnectionString);

        private int Add(string username, int hour)
        {
            // ID is in the key list, yet Add still returns the next identity, 1 and then 2.
            return log.Add(new UserModel.iot_LoginLog { LoginUsername = username, LoginError = "", LoginTime = new DateTime(2026, 4, 1, hour, 0, 0), LoginParentName = "Elvetra", LoginIP = "127.0.0.1", LoginBrow = "Firefox", LoginPlace = "北京" }, Keys);
        }

        [Fact]
        public void LoginsAreLoggedUpdatedReadPagedAndDeleted()
        {
            Assert.Equal(1, Add("admin", 9));
            Assert.Equal(2, Add("operator", 10));

            UserModel.iot_LoginLog model = log.GetModel("LoginUsername='admin'", Keys);
            Assert.Equal(1, model.ID);
            Assert.Equal(new DateTime(2026, 4, 1, 9, 0, 0), model.LoginTime);
            Assert.Equal("北京", model.LoginPlace);

            // The 54-character message is expected cut to its first 50 characters, ending at "in
            // a", with the quote mark kept. LoginBrow is not listed and stays unchanged.
            Assert.True(log.Update(new UserModel.iot_LoginLog { LoginError = "wrong password, it's been entered three times in a row", LoginTime = new DateTime(2026, 4, 2, 11, 0, 0) }, "ID=1", "LoginError,LoginTime"));
            model = log.GetModel("ID=1", Keys);
            Assert.Equal("wrong password, it's been entered three times in a", model.LoginError);
            Assert.Equal(new DateTime(2026, 4, 2, 11, 0, 0), model.LoginTime);
            Assert.Equal("Firefox", model.LoginBrow);

            Assert.True(log.Exists("LoginError<>''"));
            Assert.Equal(new object[] { "admin", "operator" }, log.GetList("", "LoginUsername").Tables[0].Rows.Cast<DataRow>().Select(r => r["LoginUsername"]));
            // After the update, the admin login is the only one past the cut-off, so the count is
            // 1.
            Assert.Equal(1, log.GetRecordCount("LoginTime>'2026-04-02'"));
            Assert.Equal("operator", log.GetListByPage("", "", 1, 1, "LoginUsername").Tables[0].Rows[0]["LoginUsername"]);
            // Ordered by LoginTime, operator now comes first because the update moved admin's time
            // a day later.
            Assert.Equal("operator", log.GetListByPage("", "LoginTime", 1, 1, "LoginUsername").Tables[0].Rows[0]["LoginUsername"]);
            Assert.Equal(2, log.GetMaxId());

            // LoginPlace is listed and null on the new model, so the column is cleared.
            Assert.True(log.Update(new UserModel.iot_LoginLog(), "ID=2", "LoginPlace"));
            Assert.True(log.Exists("ID=2 and LoginPlace is null"));
            Assert.True(log.Delete("ID=2"));
            Assert.False(log.Exists("ID=2"));
        }
    }
}
