/*
 * Maps the view of unfinished operations: one row per barcode and step.
 */
namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 视图：未完成的操作，permission 为 类别ID_工序号
    /// </summary>
    public partial class View_Remaining
    {
        public int ID { get; set; }
        public string Barcode { get; set; }
        public int StepID { get; set; }
        public bool IsCheckBefore { get; set; }
        /// <summary>
        /// For example, step type 3 with step 12 reads "3_12".
        /// </summary>
        public string permission { get; set; }
    }
}
