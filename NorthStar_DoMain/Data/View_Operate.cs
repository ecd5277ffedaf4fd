/*
 * Maps a view of every operation row, cut down to barcode, step, user, and start and end times.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 视图：全部操作
    /// </summary>
    public partial class View_Operate
    {
        public int ID { get; set; }
        public string Barcode { get; set; }
        public int StepID { get; set; }
        public string OperateUser { get; set; }
        public DateTime? OperateStartDate { get; set; }
        public DateTime? OperateEndDate { get; set; }
    }
}
