/*
 * Plain settable properties for one email-validation log entry. EmailValidationUID is a string,
 * not a Guid, so the class accepts any text.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_EmailValidationLog 邮箱验证日志
    /// </summary>
    public class iot_EmailValidationLog
    {
        public int ID { get; set; }
        public string EmailValidationUID { get; set; }
        public string Email { get; set; }
        public int UserID { get; set; }
        public DateTime AddTime { get; set; }
    }
}
