/*
 * Plain settable properties linking a DictionaryID to a UserGroupID and a UserID, all ints
 * defaulting to 0.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_ssiotDictionaryPower 数据字典权限
    /// </summary>
    public class iot_ssiotDictionaryPower
    {
        public int DictionaryPowerID { get; set; }
        public int DictionaryID { get; set; }
        public int UserGroupID { get; set; }
        public int UserID { get; set; }
    }
}
