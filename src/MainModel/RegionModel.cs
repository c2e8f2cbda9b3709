/*
 * Carries one MCC_REGION row; PARENT_ID points at another REGION_ID, and top-level test data uses
 * PARENT_ID 0 and LEVEL 1.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 地区
    /// </summary>
    public class RegionModel
    {
        public int REGION_ID { get; set; }
        public string REGION_NAME { get; set; }
        public string POSTCODE { get; set; }
        public int PARENT_ID { get; set; }
        public int LEVEL { get; set; }
    }
}
