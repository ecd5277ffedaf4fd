/*
 * Maps NS_Operate: one barcode's work at one step, with who did it and when it started and ended.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 条码在每道工序的操作
    /// </summary>
    public partial class NS_Operate
    {
        public int ID { get; set; }
        public string Barcode { get; set; }
        public int StepTypeID { get; set; }
        public string StepTypeName { get; set; }
        public int StepID { get; set; }
        public string StepName { get; set; }
        public int GroupStepTime { get; set; }
        public string OperateUser { get; set; }
        /// <summary>
        /// The work-in-progress window counts a row as finished once OperateEndDate is set, and as
        /// unfinished while it is null.
        /// </summary>
        public DateTime? OperateStartDate { get; set; }
        public DateTime? OperateEndDate { get; set; }
        public bool IsUpdateOrder { get; set; }
        public bool IsCheckBefore { get; set; }
    }
}
