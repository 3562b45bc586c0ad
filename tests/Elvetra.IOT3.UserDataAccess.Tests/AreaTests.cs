using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class AreaTests
    {
        /// <summary>
        /// Comma-separated columns that Add writes from the model, used for every row the helper
        /// adds.
        /// </summary>
        private const string Keys = "AreaCode,AreaName,Province,City,County,Boundary,Longitude,Latitude,Remark,Depth,ParentID";
        private readonly Area area = new Area(new SqlServerStandIn().ConnectionString);

        private int Add(string code, string name, int depth)
        {
            return area.Add(new UserModel.Area { AreaCode = code, AreaName = name, Province = "P", City = "C", County = "", Boundary = "", Longitude = 116.4m, Latitude = 39.9m, Remark = "r", Depth = depth }, Keys);
        }

        [Fact]
        public void AreasAreAddedUpdatedReadPagedAndDeleted()
        {
            Assert.Equal(1, Add("11", "Beijing", 1));
            Assert.Equal(2, Add("12", "Tianjin", 1));

            // Only AreaName is listed, so the Remark "not written" leaves the stored "r" alone.
            // The expected name has lost its leading spaces and is cut to 16 characters, "A name
            // longer th".
            Assert.True(area.Update(new UserModel.Area { AreaName = "  A name longer than sixteen ", Remark = "not written" }, "AreaID=1", "AreaName"));
            // Only the four listed columns are read back, which is why Province is null even
            // though Add stored "P".
            UserModel.Area model = area.GetModel("AreaID=1", "", "AreaID,AreaName,Remark,Longitude");
            Assert.Equal("A name longer th", model.AreaName);
            Assert.Equal("r", model.Remark);
            Assert.Equal(116.4m, model.Longitude);
            Assert.Null(model.Province);
            // Remark is listed but null on this model, so the row's Remark becomes NULL, as the
            // Exists check confirms.
            Assert.True(area.Update(new UserModel.Area { AreaName = "Peking" }, "AreaID=1", "AreaName,Remark"));
            Assert.True(area.Exists("AreaID=1 and AreaName='Peking' and Remark is null"));
            // GetModel returns the first row in the given order. With AreaID desc that is row 2.
            Assert.Equal(2, area.GetModel("Depth=1", "AreaID desc", "AreaID").AreaID);

            Assert.Equal(new object[] { "11", "12" }, area.GetList("Depth=1", "AreaCode", "AreaCode").Tables[0].Rows.Cast<DataRow>().Select(r => r["AreaCode"]));
            Assert.Equal(2, area.GetRecordCount(""));
            // Page rows 1 to 1 with no order hold the newer row (code 12). Ordering by AreaCode on
            // the next call puts code 11 first.
            DataTable page = area.GetListByPage("", "", 1, 1, "AreaID,AreaCode").Tables[0];
            Assert.Equal("12", Assert.Single(page.Rows.Cast<DataRow>())["AreaCode"]);
            Assert.Equal("11", area.GetListByPage("", "AreaCode", 1, 1, "AreaCode").Tables[0].Rows[0]["AreaCode"]);
            Assert.True(area.Exists("AreaCode='12'"));
            Assert.Equal(2, area.GetMaxId());

            Assert.True(area.Delete("AreaCode='12'"));
            Assert.False(area.Exists("AreaCode='12'"));
        }

        [Fact]
        public void AnAreaIsListedWithItsSubAreasByCode()
        {
            Add("1102", "Xicheng", 2);
            Add("11", "Beijing", 1);
            Add("12", "Tianjin", 1);
            Add("1101", "Dongcheng", 2);
            Add("2111", "Other", 2);

            // The padded code is expected to be trimmed. 1101 and 1102 follow 11 in code order
            // even though 1102 was added first. 12 is left out, and so is 2111, which contains 11
            // but not at its start.
            DataTable areas = area.GetSelfAndChildrenAreaByAreaCode(" 11 ").Tables[0];

            Assert.Equal(new object[] { "11", "1101", "1102" }, areas.Rows.Cast<DataRow>().Select(r => r["AreaCode"]));
        }
    }
}
