/*
 * Plain settable properties for one interface-call log record. UseTime is a non-nullable DateTime,
 * so an unset value reads as DateTime.MinValue.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_APILog 接口调用日志
    /// </summary>
    public class iot_APILog
    {
        public int ID { get; set; }
        public string WebURL { get; set; }
        public string AsmxURL { get; set; }
        public string Method { get; set; }
        public string Parameters { get; set; }
        public DateTime UseTime { get; set; }
        public string IP { get; set; }
        public string Token { get; set; }
    }
}
