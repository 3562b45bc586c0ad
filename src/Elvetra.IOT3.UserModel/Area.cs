/*
 * Carries one area record as plain settable properties with no logic of its own. The example gives
 * Depth 1 to the top area and Depth 2 to its districts, linked by ParentID.
 */
using System;
namespace Elvetra.IOT3.UserModel
{
    /// <summary>
    /// 实体类:Area 区域
    /// </summary>
    public class Area
    {
        public int AreaID { get; set; }
        public string AreaCode { get; set; }
        public string AreaName { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Boundary { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public string Remark { get; set; }
        public int Depth { get; set; }
        public int ParentID { get; set; }
    }
}
