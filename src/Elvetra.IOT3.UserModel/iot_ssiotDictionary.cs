/*
 * Plain settable properties for one data-dictionary item. ParentID, Depth and OrderNumber are ints
 * that default to 0 when unset.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_ssiotDictionary 数据字典
    /// </summary>
    public class iot_ssiotDictionary
    {
        public int DictionaryID { get; set; }
        public string Code { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; }
        public int Depth { get; set; }
        public string Value { get; set; }
        public int OrderNumber { get; set; }
    }
}
