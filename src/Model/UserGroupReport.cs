/*
 * One report row: for a step type and step, an employee by number and name, with how many items
 * they completed.
 */
namespace WPF_Scan_Telerik.Model
{
    /// <summary>
    /// 报表：员工在一道工序完成的数量
    /// </summary>
    public class UserGroupReport
    {
        public int StepTypeID { get; set; }
        public string StepTypeName { get; set; }
        public int StepID { get; set; }
        public string StepName { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        public string OperateUser { get; set; }
        public string OperateUserName { get; set; }
        /// <summary>
        /// 完成数量
        /// </summary>
        public int Counts { get; set; }
        /// <summary>
        /// 工时，不由查询返回
        /// </summary>
        public int StepTime { get; set; }
    }
}
