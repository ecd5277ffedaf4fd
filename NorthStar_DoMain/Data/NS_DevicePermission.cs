/*
 * Maps NS_DevicePermission: the step type and step a tablet, by DeviceNo, is set up for, with both
 * names stored next to the IDs.
 */
namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 平板的工序
    /// </summary>
    public partial class NS_DevicePermission
    {
        public int ID { get; set; }
        public int DeviceNo { get; set; }
        public int StepTypeID { get; set; }
        public string StepTypeName { get; set; }
        public int StepID { get; set; }
        public string StepName { get; set; }
    }
}
