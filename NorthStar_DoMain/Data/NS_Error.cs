/*
 * Maps NS_Error: one defect report naming the order, step type, step and tablet it came from, with
 * free text and the time it was made.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 不良记录
    /// </summary>
    public partial class NS_Error
    {
        public int ID { get; set; }
        public string ErrorOrderNo { get; set; }
        public int ErrorStepTypeID { get; set; }
        public int ErrorStepID { get; set; }
        public int ErrorDeviceNo { get; set; }
        public string ErrorContent { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
