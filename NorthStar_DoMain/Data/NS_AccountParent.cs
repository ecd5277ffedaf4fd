/*
 * One row per step an employee may work on: their AccountNo with a StepStypeID and a StepID,
 * mapped to the NS_AccountParent table.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 员工的工序权限
    /// </summary>
    public partial class NS_AccountParent
    {
        public int ID { get; set; }
        public int AccountNo { get; set; }
        public int StepStypeID { get; set; }
        public int StepID { get; set; }
        public DateTime AddTime { get; set; }
    }
}
