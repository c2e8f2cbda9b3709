/*
 * Carries one reminder row; Type and Week decide when it is due, with Week a bit mask in which 64
 * marks Sunday, and IsOpen stored as an int flag.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 提醒
    /// </summary>
    public class RemindModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public int Week { get; set; }
        public DateTime RemindTime { get; set; }
        public string Remarks { get; set; }
        public string SoundFileUrl { get; set; }
        public DateTime CreateTime { get; set; }
        public int IsOpen { get; set; }
    }
}
