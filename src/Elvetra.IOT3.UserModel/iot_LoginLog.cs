/*
 * Plain settable properties for one login log entry, with no logic. LoginTime is non-nullable, so
 * an unset value reads as DateTime.MinValue.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_LoginLog 登录日志
    /// </summary>
    public class iot_LoginLog
    {
        public int ID { get; set; }
        public string LoginUsername { get; set; }
        public string LoginError { get; set; }
        public DateTime LoginTime { get; set; }
        public string LoginParentName { get; set; }
        public string LoginIP { get; set; }
        public string LoginBrow { get; set; }
        public string LoginPlace { get; set; }
    }
}
