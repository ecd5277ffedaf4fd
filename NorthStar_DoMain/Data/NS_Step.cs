/*
 * Maps NS_Step: one step of a production type, with its names, a StepTime and four yes/no flags
 * for how the step is run.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 生产类别的工序
    /// </summary>
    public partial class NS_Step
    {
        public int ID { get; set; }
        public int StepTypeID { get; set; }
        public string StepTypeName { get; set; }
        public int StepID { get; set; }
        public string StepName { get; set; }
        public int StepTime { get; set; }
        public bool IsConcurrency { get; set; }
        public bool IsCheckProcess { get; set; }
        public bool IsBatch { get; set; }
        public bool IsTransport { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
