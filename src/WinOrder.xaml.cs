/*
 * Lists production orders in a Telerik grid and runs the row and toolbar actions on them: delete,
 * dispatch, statistics, date query and Excel export. RadWindow_Loaded fills the list field in the
 * background and binds it to the grid, and each row button passes its order number through its
 * Uid. Delete and dispatch write through the shared Apps.db context and then update list so the
 * grid matches, while the query shows a filtered copy of list. Delete, dispatch and query all read
 * list, so they depend on the load having finished first.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinOrder.xaml 的交互逻辑
    /// </summary>
    public partial class WinOrder : RadWindow
    {
        /// <summary>
        /// All orders read at load time, and the source for the grid and for date queries; it stays
        /// null until the background load completes.
        /// </summary>
        ObservableCollection<NS_Orders> list;
        public WinOrder()
        {
            InitializeComponent();
            gd_permission.Tag = Apps.Permission;
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {

            // The first delegate fills list; the second binds it to the grid once the load is
            // done.
            Apps.RunAsyncData(() =>
            {
                // Newest order numbers first; the grid, delete and dispatch all work on this one
                // collection. The background load reads through its own context, so Apps.db stays
                // on the UI thread.
                using (var db = new OBTARA_NorthStarEntities())
                    list = new ObservableCollection<NS_Orders>(db.NS_Orders.OrderByDescending(s => s.OrderNo).ToList());
            }, () =>
            {
                GridView.ItemsSource = list;
            });


        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            RadButton btn = (RadButton)sender;

            // Every row button carries its order number in Uid, and the delete, dispatch and
            // statistics handlers all read it the same way.
            string ID = btn.Uid;

            // The removals run only if the user accepts the confirmation.
            Apps.Confirm("确定要删除这个订单[" + ID + "]吗？\r\n 注意：删除后所有相关数据都将被清楚？", () =>
            {
                // 删除条码
                var tab_barcode = Apps.db.NS_Barcode.Where(s => s.OrderNo == ID);
                Apps.db.NS_Barcode.RemoveRange(tab_barcode);
                // 删除操作
                var tab_barcodeList = tab_barcode.Select(s => s.Barcode);
                // tab_barcodeList is still a query, so this becomes one database query with a
                // subquery on NS_Barcode; the barcode rows marked above stay in the database until
                // SaveChanges, so their operations are still found.
                var tab_Operate = Apps.db.NS_Operate.Where(s => tab_barcodeList.Contains(s.Barcode));
                Apps.db.NS_Operate.RemoveRange(tab_Operate);


                // 删除订单
                var tab_Orders = Apps.db.NS_Orders.FirstOrDefault(s => s.OrderNo == ID);
                // An order that is already gone is skipped.
                if (tab_Orders != null)
                    Apps.db.NS_Orders.Remove(tab_Orders);

                // 删除对应的不良数据
                var tab_Error = Apps.db.NS_Error.Where(s => s.ErrorOrderNo == ID);
                Apps.db.NS_Error.RemoveRange(tab_Error);


                // One SaveChanges call writes all four kinds of removal; a positive count means at
                // least one row was deleted.
                if (Apps.db.SaveChanges() > 0)
                {
                    // Removing the row from list as well keeps a later date query from showing it
                    // again.
                    var order = list.FirstOrDefault(s => s.OrderNo == ID);
                    list.Remove(order);
                    // After a date query the grid shows its own collection, so the row goes from
                    // it too.
                    ((ObservableCollection<NS_Orders>)GridView.ItemsSource).Remove(order);
                    Apps.Alert("删除成功！");
                }
            });


        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            RadButton btn = (RadButton)sender;

            string ID = btn.Uid;
            // The status is checked on the entity from Apps.db, not on the copy in list, so the
            // database value decides whether dispatch is allowed.
            var model = Apps.db.NS_Orders.FirstOrDefault(s => s.OrderNo == ID);
            if (model == null)
            {
                Apps.Alert("订单不存在！");
                return;
            }

            // Only an order that has not been released yet may be dispatched; a released one ends
            // in the alert in the else branch.
            if (!model.OrderReleaesStatus)
            {
                try
                {
                    Apps.Confirm("确定要派单[" + ID + "]吗？\r\n", () =>
                    {
                        // The status and date are set only once the user has confirmed; the
                        // SaveChanges call below writes them.
                        model.OrderReleaesStatus = true;
                        model.CreateDate = DateTime.Now;
                        // 订单下所有条码
                        var tab_barcode = Apps.db.NS_Barcode.Where(s => s.OrderNo == ID);
                        // 对应工序
                        var tab_stepList = Apps.db.NS_Step.Where(s => s.StepTypeID == model.StepTypeID);

                        // i counts barcodes, not operation rows: 3 barcodes and 4 steps add 12
                        // NS_Operate rows, and the alert reports 3.
                        int i = 0;
                        foreach (var item in tab_barcode)
                        {
                            foreach (var items in tab_stepList)
                            {
                                // One operation row per barcode and step, copying the step's
                                // details; IsUpdateOrder starts false and IsCheckBefore comes from
                                // the step's IsCheckProcess.
                                NS_Operate add = new NS_Operate()
                                {

                                    Barcode = item.Barcode,
                                    StepTypeID = items.StepTypeID,
                                    StepTypeName = items.StepTypeName,
                                    StepID = items.StepID,
                                    StepName = items.StepName,
                                    GroupStepTime = items.StepTime,
                                    IsUpdateOrder = false,
                                    IsCheckBefore = items.IsCheckProcess

                                };

                                Apps.db.NS_Operate.Add(add);

                            }

                            i++;
                        }
                        // The status change on model is saved together with the new rows, so the
                        // count is positive even when the order has no barcodes, and the alert
                        // then reports 0.
                        if (Apps.db.SaveChanges() > 0)
                        {
                            // Marks the copy in list as well, so the grid shows the order as
                            // released without reloading.
                            list.FirstOrDefault(s => s.OrderNo == ID).OrderReleaesStatus = true;
                            Apps.Alert($"已成功派发({i})单！");
                        }
                        else
                        {
                            // Reached only when SaveChanges writes no rows at all.
                            Apps.Alert("派单失败，数据错误！！");
                        }
                    });
                }
                catch (Exception ex)
                {

                    Apps.Alert(ex.Message);
                }
            }
            else
            {
                Apps.Alert("不允许重复派单！");
            }


        }
        /// <summary>
        ///  统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click_2(object sender, RoutedEventArgs e)
        {
            RadButton btn = (RadButton)sender;

            string ID = btn.Uid;

            // Opens the statistics window for this order as a non-modal child owned by this
            // window.
            WinWorkProduction win_work = new WinWorkProduction(ID);
            win_work.Owner = this;
            win_work.Show();
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="param"></param>
        private void Export(object param)
        {

            // The argument is expected to be the grid being exported; here it is always GridView.
            RadGridView exporter = param as RadGridView;

            var save = new SaveFileDialog();
            save.DefaultExt = "xlsx";
            save.Filter = "表格/Excel格式|*.xlsx;";
            // DefaultExt adds .xlsx when the user types a file name without an extension.
            if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (var stream = save.OpenFile())
                {
                    // The pager's page size is raised to 500 rows while the workbook is written,
                    // then set back to 33, the size the grid normally uses.
                    dataPager.PageSize = 500;
                    exporter.ExportToXlsx(stream);
                    stream.Close();
                    dataPager.PageSize = 33;
                    Apps.Alert("导出成功！");

                }
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click_3(object sender, RoutedEventArgs e)
        {
            // Both date pickers must hold a value before filtering; an empty start date is
            // reported before the end date is checked.
            if (dp_start.Text == "")
            {
                Apps.Alert("请选择开始日期！");
                return;
            }
            else if (dp_end.Text == "")
            {
                Apps.Alert("请选择结束日期！");
                return;
            }

            // Keeps orders whose OrderStartDate lies between the two dates, both ends included;
            // list itself is left whole, so each query filters all orders again.
            GridView.ItemsSource = new ObservableCollection<NS_Orders>(list.Where(s => s.OrderStartDate >= dp_start.SelectedDate && s.OrderStartDate <= dp_end.SelectedDate));

        }
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click_4(object sender, RoutedEventArgs e)
        {
            if (dp_start.Text == "")
            {
                Apps.Alert("请选择开始日期！");
                return;
            }
            else if (dp_end.Text == "")
            {
                Apps.Alert("请选择结束日期！");
                return;
            }

            // The dates are checked but not applied here; the export writes whatever GridView
            // currently shows, which is filtered only if the query button was used.
            Export(GridView);




        }
    }
}
