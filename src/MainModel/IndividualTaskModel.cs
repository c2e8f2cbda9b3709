/*
 * Carries one personal task row; the ID is assigned on insert and starts at 1 in the tests.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 个人任务
    /// </summary>
    public class IndividualTaskModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public DateTime IndividualTaskTime { get; set; }
        public string Remarks { get; set; }
    }
}
