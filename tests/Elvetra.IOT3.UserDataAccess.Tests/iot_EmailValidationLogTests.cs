using System;
using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_EmailValidationLogTests
    {
        private const string Keys = "ID,EmailValidationUID,AddTime,Email,UserID";
        private readonly iot_EmailValidationLog log = new iot_EmailValidationLog(new SqlServerStandIn().ConnectionString);

        [Fact]
        public void ValidationsAreLoggedUpdatedReadPagedAndDeleted()
        {
            // AddTime is not listed in the first Add, so the test expects a value stamped near the
            // call. This bound and the one below give a second of slack either side.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // The 36-character UID is expected to be cut to its first 32 characters. Email, UserID
            // and AddTime are not listed.
            Assert.Equal(1, log.Add(new UserModel.iot_EmailValidationLog { EmailValidationUID = "0123456789abcdef0123456789abcdef-cut" }, "EmailValidationUID"));
            Assert.Equal(2, log.Add(new UserModel.iot_EmailValidationLog { EmailValidationUID = "u2", Email = "o'neil@elvetra.example", UserID = 7, AddTime = new DateTime(2026, 2, 3, 4, 5, 6) }, "EmailValidationUID,Email,UserID,AddTime"));

            UserModel.iot_EmailValidationLog model = log.GetModel("ID=1", Keys);
            Assert.Equal("0123456789abcdef0123456789abcdef", model.EmailValidationUID);
            // Unlisted columns come back as an empty Email, UserID 0 and a current AddTime.
            Assert.Equal("", model.Email);
            Assert.Equal(0, model.UserID);
            Assert.InRange(model.AddTime, before, DateTime.Now.AddSeconds(1));
            model = log.GetModel("UserID=7", Keys);
            Assert.Equal("o'neil@elvetra.example", model.Email);
            Assert.Equal(new DateTime(2026, 2, 3, 4, 5, 6), model.AddTime);

            // Only Email and UserID are written, so the UID keeps its cut value.
            Assert.True(log.Update(new UserModel.iot_EmailValidationLog { Email = "new@elvetra.example", UserID = 8 }, "ID=1", "Email,UserID"));
            model = log.GetModel("ID=1", "Email,UserID,EmailValidationUID");
            Assert.Equal("new@elvetra.example 8 0123456789abcdef0123456789abcdef", model.Email + " " + model.UserID + " " + model.EmailValidationUID);

            Assert.True(log.Exists("UserID=8"));
            Assert.Equal(2, log.GetList("", "ID").Tables[0].Rows.Count);
            Assert.Equal(1, log.GetRecordCount("UserID=7"));
            Assert.Equal(new object[] { "u2" }, log.GetListByPage("", "", 1, 1, "EmailValidationUID").Tables[0].Rows.Cast<DataRow>().Select(r => r["EmailValidationUID"]));
            // Ordered by UserID, row 1 is u2 with UserID 7, because the first entry now has UserID
            // 8.
            Assert.Equal("u2", log.GetListByPage("", "UserID", 1, 1, "EmailValidationUID").Tables[0].Rows[0]["EmailValidationUID"]);
            Assert.Equal(2, log.GetMaxId());

            // Email is listed and null on a new model, so the column becomes NULL.
            Assert.True(log.Update(new UserModel.iot_EmailValidationLog(), "ID=2", "Email"));
            Assert.True(log.Exists("ID=2 and Email is null"));
            Assert.True(log.Delete("ID=2"));
            Assert.False(log.Exists("ID=2"));
        }
    }
}
