using NorthStar_DoMain.Data;
using System.Collections.ObjectModel;

namespace WPF_Scan_Telerik.Model
{
    /// <summary>
    /// 平板及其工序
    /// </summary>
    public class DevicePermission
    {
        public int ID { get; set; }
        /// <summary>
        /// 平板编号
        /// </summary>
        public string DeviceNo { get; set; }
        /// <summary>
        /// 平板的工序
        /// </summary>
        public ObservableCollection<NS_DevicePermission> Details { get; set; }
    }
}
