using System.Data;
using System.Linq;
using Xunit;
namespace Elvetra.IOT3.UserDataAccess.Tests
{
    public class iot_ssiotDictionaryTests
    {
        private const string Keys = "DictionaryID,Code,ParentID,Name,Depth,Value,OrderNumber";
        private readonly iot_ssiotDictionary dictionary = new iot_ssiotDictionary(new SqlServerStandIn().ConnectionString);

        private int Add(string code, string name, int orderNumber)
        {
            return dictionary.Add(new UserModel.iot_ssiotDictionary { Code = code, Name = name, Depth = 0, Value = "v", OrderNumber = orderNumber }, Keys);
        }

        [Fact]
        public void ItemsAreAddedUpdatedReadPagedAndDeleted()
        {
            Assert.Equal(1, Add("001", "DeviceType", 2));
            Assert.Equal(2, Add("002", "Unit", 1));

            // Only Name is written, cut to 16 characters with its quote mark kept, giving "It's a
            // long name". Value keeps "v".
            Assert.True(dictionary.Update(new UserModel.iot_ssiotDictionary { Name = "It's a long name here", Value = "kept" }, "DictionaryID=1", "Name"));
            // The first row by Code is 001, the item just updated.
            UserModel.iot_ssiotDictionary model = dictionary.GetModel("Depth=0", "Code", Keys);
            Assert.Equal("It's a long name", model.Name);
            Assert.Equal("v", model.Value);
            Assert.Equal(2, model.OrderNumber);
            Assert.True(dictionary.Update(new UserModel.iot_ssiotDictionary(), "DictionaryID=1", "Value"));
            Assert.True(dictionary.Exists("DictionaryID=1 and Value is null"));
            // Ordered by OrderNumber, Unit (order 1) comes before DeviceType (order 2).
            Assert.Equal("002", dictionary.GetModel("", "OrderNumber", "Code").Code);

            Assert.Equal(new object[] { "002", "001" }, dictionary.GetList("Depth=0", "Code desc", "Code").Tables[0].Rows.Cast<DataRow>().Select(r => r["Code"]));
            Assert.Equal(2, dictionary.GetRecordCount(""));
            // No order puts the newer item, 002, on row 1. Ordering by OrderNumber desc on the
            // next call puts 001 first.
            Assert.Equal("002", dictionary.GetListByPage("", "", 1, 1, "Code").Tables[0].Rows[0]["Code"]);
            Assert.Equal("001", dictionary.GetListByPage("Depth=0", "OrderNumber desc", 1, 1, "Code").Tables[0].Rows[0]["Code"]);
            Assert.True(dictionary.Exists("Name='Unit'"));
            Assert.Equal(2, dictionary.GetMaxId());

            Assert.True(dictionary.Delete("DictionaryID=2"));
            Assert.False(dictionary.Exists("Name='Unit'"));
        }

        [Fact]
        public void ChildItemsGetTheNextCodeAndOrderNumberUnderTheirParent()
        {
            int parent = Add("001", "DeviceType", 1);
            int other = Add("002", "Unit", 2);

            // AddDictionary returns the new ID. Each child gets its parent's code plus a
            // three-digit count under that parent (001001, 001002, and 002001 under the other
            // parent), and its order number counts the same way.
            int sensor = dictionary.AddDictionary(parent, "Sensor");
            int gateway = dictionary.AddDictionary(parent, "Gateway");
            // The 20-character name is expected cut to its first 16, losing " 001".
            int meter = dictionary.AddDictionary(other, "智能电表 Smart meter 001");

            Assert.Equal(new[] { 3, 4, 5 }, new[] { sensor, gateway, meter });
            DataTable items = dictionary.GetList("ParentID>0", "DictionaryID", Keys).Tables[0];
            // DataRowToModel fills a model from the row's listed columns, so Code, Name,
            // OrderNumber and ParentID can be compared as one string.
            Assert.Equal(new[] { "001001 Sensor 1 under 1", "001002 Gateway 2 under 1", "002001 智能电表 Smart meter 1 under 2" },
                items.Rows.Cast<DataRow>().Select(r => dictionary.DataRowToModel(r, Keys)).Select(m => m.Code + " " + m.Name + " " + m.OrderNumber + " under " + m.ParentID));
        }
    }
}
