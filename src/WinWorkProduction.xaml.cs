/*
 * Shows, per step, how many operation rows of the chosen barcodes have ended and how many have
 * not. The barcodes are either every one still in production or one order's. On load,
 * Apps.RunAsyncData gets two delegates: one builds the list with its own context, and the other
 * hands that list to GridView, so the list field carries the result between them.
 */
using NorthStar_DoMain.Data;
using System.Collections;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// 在制品：每道工序已完成与未完成的条码数
    /// </summary>
    public partial class WinWorkProduction : RadWindow
    {
        /// <summary>
        /// Null when the window is made by the parameterless constructor, which switches the query
        /// to every barcode without a ProductionEndDate.
        /// </summary>
        string orderNo;
        /// <summary>
        /// Filled by the first delegate and read by the second, which binds it to the grid.
        /// </summary>
        IList list;

        /// <summary>
        /// 所有未完成生产的条码
        /// </summary>
        public WinWorkProduction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 一个订单的条码
        /// </summary>
        public WinWorkProduction(string OrderNo) : this()
        {
            orderNo = OrderNo;
            this.Header = "在制品[" + OrderNo + "]";
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 后台线程用自己的上下文，Apps.db 只在界面线程上使用
            Apps.RunAsyncData(() =>
            {
                using (var db = new OBTARA_NorthStarEntities())
                {
                    // Still a query rather than a list, so the Contains below becomes a subquery
                    // in the same SQL statement.
                    var barcodes = orderNo == null
                        ? db.NS_Barcode.Where(s => s.ProductionEndDate == null).Select(s => s.Barcode)
                        : db.NS_Barcode.Where(s => s.OrderNo == orderNo).Select(s => s.Barcode);
                    // ToList runs the query inside the using block, before the context is
                    // disposed. For example, 5 rows at one step with 3 end dates set give Finished
                    // 3 and Unfinished 2.
                    list = db.NS_Operate.Where(s => barcodes.Contains(s.Barcode))
                        .GroupBy(s => new { s.StepTypeID, s.StepTypeName, s.StepID, s.StepName })
                        .OrderBy(g => g.Key.StepTypeID).ThenBy(g => g.Key.StepID)
                        .Select(g => new
                        {
                            g.Key.StepTypeName,
                            g.Key.StepID,
                            g.Key.StepName,
                            Finished = g.Count(s => s.OperateEndDate != null),
                            Unfinished = g.Count(s => s.OperateEndDate == null)
                        }).ToList();
                }
            }, () =>
            {
                GridView.ItemsSource = list;
            });
        }
    }
}
