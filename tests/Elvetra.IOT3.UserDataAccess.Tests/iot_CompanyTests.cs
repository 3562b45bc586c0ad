using System;
using System.Data;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_CompanyTests
    {
        private readonly iot_Company company = new iot_Company(new SqlServerStandIn().ConnectionString);

        private int Add(string name, bool isDelete)
        {
            // The key list is "all" instead of column names, and the checks below expect the
            // dates, coordinates and flag set here to be stored.
            return company.Add(new UserModel.iot_Company
            {
                Name = name, Url = "http://elvetra.example", CreateTime = new DateTime(2026, 1, 2, 3, 4, 5), ModifyTime = new DateTime(2026, 1, 2, 3, 4, 5), IsDelete = isDelete,
                CompanyContent = "content", Remark = "", Images = "", Code = "C", Corporation = "", CorporationPhone = "", HeadPerson = "", HeadPersonphone = "", OfficeAddress = "",
                Longitude = 116.4m, Latitude = 39.9m
            }, "all");
        }

        [Fact]
        public void CompaniesAreAddedUpdatedReadPagedAndDeleted()
        {
            Assert.Equal(1, Add("Elvetra", false));
            Assert.Equal(2, Add("Removed", true));

            // Longitude is listed but unset, so it is cleared to NULL. Latitude is not listed and
            // keeps 39.9. The apostrophe in the name and the null Url are stored as plain values.
            Assert.True(company.Update(new UserModel.iot_Company { Name = "O'Brien Ltd", Url = null, ModifyTime = new DateTime(2026, 3, 4, 5, 6, 7), IsDelete = false }, "CompanyID=1", "Name,Url,ModifyTime,IsDelete,Longitude"));
            const string keys = "CompanyID,Name,Url,CreateTime,ModifyTime,IsDelete,Longitude,Latitude";
            UserModel.iot_Company model = company.GetModel("CompanyID=1", keys);
            Assert.Equal("O'Brien Ltd", model.Name);
            Assert.True(company.Exists("Url is null and Longitude is null and Latitude=39.9"));
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), model.CreateTime);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), model.ModifyTime);
            Assert.Null(model.Longitude);
            Assert.False(model.IsDelete);
            Assert.True(company.GetModel("CompanyID=2", keys).IsDelete);

            // Only the live company counts. Removed is flagged deleted, so even a condition naming
            // it gives 0.
            Assert.Equal(1, company.GetRecordCount(""));
            Assert.Equal(0, company.GetRecordCount("Name='Removed'"));
            // GetList still returns both companies, flagged one included.
            Assert.Equal(2, company.GetList("", "Name desc", "Name").Tables[0].Rows.Count);
            Assert.Equal("Removed", company.GetList("", "Name desc", "Name").Tables[0].Rows[0]["Name"]);
            // With no order, page row 2 is the older company, ID 1, and row 1 is the flagged one.
            DataRow page = company.GetListByPage("", "", 2, 2, "CompanyID,Name").Tables[0].Rows[0];
            Assert.Equal("O'Brien Ltd", page["Name"]);
            Assert.Equal(2, company.GetMaxId());

            Assert.True(company.Delete("CompanyID=2"));
            Assert.False(company.Exists("CompanyID=2"));
        }
    }
}
