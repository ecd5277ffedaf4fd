/*
 * Maps NS_Info, a row holding a step type ID and a step ID.
 */
namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 工序信息
    /// </summary>
    public partial class NS_Info
    {
        public int ID { get; set; }
        public int StepTypeID { get; set; }
        public int StepID { get; set; }
    }
}
