/*
 * Maps the view that joins each employee step permission with the employee's UserName and the
 * names of its step type and step.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 视图：员工的工序权限及其名称
    /// </summary>
    public partial class View_AccountParent
    {
        public int ID { get; set; }
        public int AccountNo { get; set; }
        public string UserName { get; set; }
        public int StepStypeID { get; set; }
        public string TypeName { get; set; }
        public int StepID { get; set; }
        public string StepName { get; set; }
        public DateTime AddTime { get; set; }
    }
}
