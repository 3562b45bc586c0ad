using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_ssiotDictionaryPowerTests
    {
        private const string Keys = "DictionaryPowerID,DictionaryID,UserGroupID,UserID";
        /// <summary>
        /// Kept in a field so the tree test can create dictionary items on the same database.
        /// </summary>
        private readonly SqlServerStandIn standIn = new SqlServerStandIn();
        private readonly iot_ssiotDictionaryPower power;

        public iot_ssiotDictionaryPowerTests()
        {
            // Set here because a field initializer cannot read the standIn instance field.
            power = new iot_ssiotDictionaryPower(standIn.ConnectionString);
        }

        [Fact]
        public void PermissionsAreAddedUpdatedReadPagedAndDeleted()
        {
            // Only DictionaryID is listed, so the group and user are read back as 0.
            Assert.Equal(1, power.Add(new UserModel.iot_ssiotDictionaryPower { DictionaryID = 4, UserGroupID = 5, UserID = 6 }, "DictionaryID"));
            Assert.Equal(2, power.Add(new UserModel.iot_ssiotDictionaryPower { DictionaryID = 7, UserGroupID = 8, UserID = 9 }, "DictionaryID,UserGroupID,UserID"));
            UserModel.iot_ssiotDictionaryPower model = power.GetModel("DictionaryPowerID=1", Keys);
            Assert.Equal("4 0 0", model.DictionaryID + " " + model.UserGroupID + " " + model.UserID);

            // Only UserGroupID is written, and UserID 99 is ignored.
            Assert.True(power.Update(new UserModel.iot_ssiotDictionaryPower { UserGroupID = 3, UserID = 99 }, "DictionaryPowerID=1", "UserGroupID"));
            model = power.GetModel("DictionaryPowerID=1", Keys);
            Assert.Equal("4 3 0", model.DictionaryID + " " + model.UserGroupID + " " + model.UserID);

            Assert.Equal(new object[] { 7 }, power.GetList("UserID=9", "DictionaryID").Tables[0].Rows.Cast<DataRow>().Select(r => r["DictionaryID"]));
            Assert.Equal(1, power.GetRecordCount("UserGroupID=3"));
            // No order puts the newer row, DictionaryID 7, first. Ordering by DictionaryID on the
            // next call gives 4.
            Assert.Equal(7, power.GetListByPage("", "", 1, 1, "DictionaryID").Tables[0].Rows[0]["DictionaryID"]);
            Assert.Equal(4, power.GetListByPage("", "DictionaryID", 1, 1, "DictionaryID").Tables[0].Rows[0]["DictionaryID"]);
            Assert.True(power.Exists("DictionaryID=7"));
            Assert.Equal(2, power.GetMaxId());

            Assert.True(power.Delete("DictionaryID=7"));
            Assert.False(power.Exists("DictionaryID=7"));
        }

        [Fact]
        public void TheTreeMarksWhatAGroupOrUserHoldsAndShowsOthersOnlyWhatTheyHold()
        {
            iot_ssiotDictionary dictionary = new iot_ssiotDictionary(standIn.ConnectionString);
            // Items: 001 gets ID 1, its children Sensor (001001) and Gateway (001002) get IDs 2
            // and 3, and 002 gets ID 4.
            int deviceType = dictionary.Add(new UserModel.iot_ssiotDictionary { Code = "001", Name = "DeviceType", Depth = 0, Value = "" }, "Code");
            int sensor = dictionary.AddDictionary(deviceType, "Sensor");
            int gateway = dictionary.AddDictionary(deviceType, "Gateway");
            int unit = dictionary.Add(new UserModel.iot_ssiotDictionary { Code = "002", Name = "Unit", Depth = 0, Value = "" }, "Code");
            // Permission rows 1 to 5 follow these calls: group 5 holds Sensor, group 7 holds
            // DeviceType, Sensor and Unit, and user 9 holds Gateway.
            Hold(5, 0, sensor);
            Hold(7, 0, deviceType);
            Hold(7, 0, sensor);
            Hold(7, 0, unit);
            Hold(0, 9, gateway);

            // Each expected mark equals the held item's DictionaryID (Sensor 2, Gateway 3), not
            // the permission row's own ID (1 and 5). Unheld items show blank. Login user 1 in
            // group 1 holds nothing here yet is shown the whole 001 branch.
            Assert.Equal("001:,001001:2,001002:", Tree(0, 5, -1, 0, 1, 1));
            // Levels 1 to 1 drop the root, while -1 to 0 above return the root and both children.
            Assert.Equal("001001:2,001002:", Tree(0, 5, 1, 1, 1, 1));
            Assert.Equal("001:,001001:2,001002:3", Tree(9, 5, -1, 0, 1, 1));
            // Logged in as user 3 of group 7, which lacks Gateway, that item is hidden, even in
            // the next call where user 9 holds it.
            Assert.Equal("001:,001001:2", Tree(0, 5, -1, 0, 3, 7));
            Assert.Equal("001:,001001:2", Tree(9, 5, -1, 0, 3, 7));
        }

        private void Hold(int groupid, int userid, int dictionaryid)
        {
            power.Add(new UserModel.iot_ssiotDictionaryPower { UserGroupID = groupid, UserID = userid, DictionaryID = dictionaryid }, "DictionaryID,UserGroupID,UserID");
        }

        private string Tree(int userid, int groupid, int levelMin, int levelMax, int loginuserid, int loginusergroupid)
        {
            DataTable tree = power.GetDictemTreeOtherSelectedUnderParentID(userid, groupid, "001", levelMin, levelMax, loginuserid, loginusergroupid, "DictionaryID,Code");
            // Rows are sorted by Code here, so the expected strings do not depend on the order the
            // query returns.
            return string.Join(",", tree.Rows.Cast<DataRow>().OrderBy(r => r["Code"]).Select(r => r["Code"] + ":" + r["DictionaryPowerID"]));
        }
    }
}
