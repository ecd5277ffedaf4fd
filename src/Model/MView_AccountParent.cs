/*
 * Groups one employee's number, name and creation date with their permission rows, the shape a
 * master-detail list needs.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.ObjectModel;

namespace WPF_Scan_Telerik.Model
{
    /// <summary>
    /// 员工及其工序权限
    /// </summary>
    public class MView_AccountParent
    {
        public int AccountNo { get; set; }
        public string UserName { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// 员工的工序权限
        /// </summary>
        public ObservableCollection<View_AccountParent> Details { get; set; }
    }
}
