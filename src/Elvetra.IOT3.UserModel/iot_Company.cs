/*
 * Plain settable properties for one company record, with no behaviour of its own.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:iot_Company 公司
    /// </summary>
    public class iot_Company
    {
        public int CompanyID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public int ParentID { get; set; }
        /// <summary>
        /// CreateTime and ModifyTime are non-nullable, so they read as DateTime.MinValue when not
        /// set.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
        public bool IsDelete { get; set; }
        public string CompanyContent { get; set; }
        public string Remark { get; set; }
        public string Images { get; set; }
        public string Code { get; set; }
        public string Corporation { get; set; }
        public string CorporationPhone { get; set; }
        public string HeadPerson { get; set; }
        public string HeadPersonphone { get; set; }
        public string OfficeAddress { get; set; }
        /// <summary>
        /// Unlike Area, the coordinates here are nullable, so a company without a location holds
        /// null instead of 0.
        /// </summary>
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
    }
}
