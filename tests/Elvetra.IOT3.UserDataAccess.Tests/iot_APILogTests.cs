using System;
using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_APILogTests
    {
        private readonly iot_APILog log = new iot_APILog(new SqlServerStandIn().ConnectionString);

        private int Add(string method, int day)
        {
            // The 5000-character Parameters value checks that long text is stored whole. The day
            // argument gives each call a distinct UseTime.
            return log.Add(new UserModel.iot_APILog { WebURL = "/web", AsmxURL = "/api.asmx", Method = method, Parameters = new string('p', 5000), UseTime = new DateTime(2026, 5, day, 8, 30, 0), IP = "127.0.0.1", Token = "t" });
        }

        [Fact]
        public void CallsAreLoggedUpdatedReadPagedAndDeleted()
        {
            Assert.Equal(1, Add("GetAreas", 1));
            Assert.Equal(2, Add("GetCompanies", 2));
            Assert.Equal(3, Add("Login", 3));

            UserModel.iot_APILog model = log.GetModel(1);
            Assert.Equal(5000, model.Parameters.Length);
            Assert.Equal(new DateTime(2026, 5, 1, 8, 30, 0), model.UseTime);
            model.Method = "GetAreaTree";
            model.Parameters = "id=1";
            Assert.True(log.Update(model));
            Assert.Equal("GetAreaTree", log.GetModel(1).Method);
            Assert.Equal("id=1", log.GetModel(1).Parameters);
            Assert.True(log.Exists(1));

            Assert.Equal(3, log.GetList("").Tables[0].Rows.Count);
            // GetList with a count returns that many rows in the given order, here the two latest
            // calls, days 3 and 2.
            Assert.Equal(new object[] { "Login", "GetCompanies" }, log.GetList(2, "", "UseTime desc").Tables[0].Rows.Cast<DataRow>().Select(r => r["Method"]));
            Assert.Equal(2, log.GetRecordCount("UseTime>'2026-05-01 12:00:00'"));
            // Rows 2 to 2 with no order give the row with ID 2.
            Assert.Equal("GetCompanies", log.GetListByPage("", "", 2, 2).Tables[0].Rows[0]["Method"]);
            // Ordered by Method, the renamed GetAreaTree sorts before GetCompanies and Login.
            Assert.Equal("GetAreaTree", log.GetListByPage("", "Method", 1, 3).Tables[0].Rows[0]["Method"]);
            Assert.Equal(3, log.GetMaxId());

            Assert.True(log.Delete(3));
            Assert.False(log.Exists(3));
            // Neither x nor 'y' is an id, so nothing is deleted and the result is false. The next
            // list is expected to delete row 2 from its quoted, spaced entry and pass over x and
            // the absent 99.
            Assert.False(log.DeleteList("x,'y'"));
            Assert.True(log.DeleteList("x, '2' ,99"));
            Assert.Equal(new object[] { 1 }, log.GetList("").Tables[0].Rows.Cast<DataRow>().Select(r => r["ID"]));
        }
    }
}
