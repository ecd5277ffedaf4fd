namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 生产类别（StepNodeID 为 0）及其子类别（StepNodeID 为父类别 ID）
    /// </summary>
    public partial class NS_StepType
    {
        public int ID { get; set; }
        public string StepName { get; set; }
        public int StepNodeID { get; set; }
    }
}
