/*
 * Pairs a production type's ID and name with its sub-types, held as NS_StepType rows, for a
 * master-detail view.
 */
using NorthStar_DoMain.Data;
using System.Collections.ObjectModel;

namespace WPF_Scan_Telerik.Model
{
    /// <summary>
    /// 生产类别及其子类别
    /// </summary>
    public class MView_ProductionType
    {
        public int ID { get; set; }
        public string StepName { get; set; }
        /// <summary>
        /// 子类别
        /// </summary>
        public ObservableCollection<NS_StepType> Details { get; set; }
    }
}
