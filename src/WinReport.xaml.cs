/*
 * Builds a report of finished operations within a date range, counted per category, step and
 * operator, and optionally limited to one employee. The SQL query does the grouping and counting.
 * Each result row is then copied and given the StepTime of the matching NS_Step row, looked up in
 * memory, and the rows are bound to the grid. The employee picker fills its suggestions after a
 * short delay, guarded by a busy flag. The export button saves the grid to an .xlsx file.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using WPF_Scan_Telerik.Model;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinReport.xaml 的交互逻辑
    /// </summary>
    public partial class WinReport : RadWindow
    {
        /// <summary>
        /// True while a delayed lookup is pending. Keystrokes in that window start no new lookup,
        /// but the pending one reads SearchText when it runs, so it uses the latest text.
        /// </summary>
        private bool IsSearchBusy = false;
        public WinReport()
        {
            InitializeComponent();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            if (dp_start.Text=="")
            {
                Apps.Alert("请选择开始日期！");
                return;
            }
            if (dp_end.Text=="")
            {
                Apps.Alert("请选择结束日期！");
                return;
            }
            // All steps are loaded once so each result row can be matched in memory, avoiding a
            // query per row.
            var stepList = Apps.db.NS_Step.ToList();
            string sql = "";
            // Database.SqlQuery binds positional values to @p0, @p1 and so on, so the two date
            // strings fill @p0 and @p1 in the query text.
            var parameters = new List<object> { dp_start.Text, dp_end.Text };
            // Only operations with an end date are counted, and Counts is the number of rows in
            // each group. For example, if one operator finished step 5 of category 2 three times
            // in the range, that produces one row with Counts 3.
            if (tb_searchText.SearchText == "")
                sql = @"select StepTypeID,StepTypeName,StepID,StepName,OperateUser,(select UserName from NS_Account where NS_Account.AccountNo=NS_Operate.OperateUser) as OperateUserName,count(OperateUser) as Counts from [dbo].[NS_Operate] where " +
                    " OperateEndDate is not null and OperateStartDate>=@p0 and OperateEndDate<=@p1 group by StepTypeID,StepTypeName,StepID,StepName,OperateUser";
            else
            {
                sql = @"select StepTypeID,StepTypeName,StepID,StepName,OperateUser,(select UserName from NS_Account where NS_Account.AccountNo=NS_Operate.OperateUser) as OperateUserName,count(OperateUser) as Counts from [dbo].[NS_Operate] where " +
                     " OperateEndDate is not null and OperateStartDate>=@p0 and OperateEndDate<=@p1 and OperateUser=@p2 group by StepTypeID,StepTypeName,StepID,StepName,OperateUser";
                // The worker must be picked from the list; typed text alone selects nothing.
                if (tb_searchText.SelectedItem == null)
                {
                    Apps.Alert("请从列表中选择员工！");
                    return;
                }
                // The account number is passed as text and becomes @p2, which is compared with
                // OperateUser.
                parameters.Add(((NS_Account)tb_searchText.SelectedItem).AccountNo.ToString());
            }
            // Columns are mapped to UserGroupReport properties by name. StepTime is not selected,
            // so it is set below.
            var list = Apps.db.Database.SqlQuery<UserGroupReport>(sql, parameters.ToArray()).ToList();
            var newlist = new List<UserGroupReport>();
            list.ForEach(model => {
                var tempmodel = new UserGroupReport()
                {
                    Counts = model.Counts,
                    OperateUser = model.OperateUser,
                    OperateUserName = model.OperateUserName,
                    StepID = model.StepID,
                    StepName = model.StepName,
                    StepTypeID = model.StepTypeID,
                    StepTypeName = model.StepTypeName,
                };
                // A step is identified by both its category ID and its step ID. When no step
                // matches, StepTime stays 0.
                var temp = stepList.FirstOrDefault(s=>s.StepTypeID== model.StepTypeID&& s.StepID== model.StepID);
                tempmodel.StepTime = 0;
                if (temp != null)
                    tempmodel.StepTime= temp.StepTime;

                newlist.Add(tempmodel);
            });
            GridView.ItemsSource = newlist;
        }

        private void tb_searchText_SearchTextChanged(object sender, EventArgs e)
        {
            // Empty text starts no lookup, and the last suggestion list is kept.
            if (tb_searchText.SearchText.Length >= 1)
            {
                if (!IsSearchBusy)
                {
                    // Set here on the UI thread, before the task starts, so the next keystroke
                    // already sees it.
                    IsSearchBusy = true;
                    // The delay runs on a thread-pool task. The control and the database are then
                    // used only inside Dispatcher.Invoke on the UI thread, and the flag is cleared
                    // once that call returns.
                    Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        tb_searchText.Dispatcher.Invoke((Action)delegate
                        {
                            tb_searchText.TextSearchPath = "UserName";
                            tb_searchText.DisplayMemberPath = "UserName";
                            // The suggestions are NS_Account objects, which is what the report
                            // handler casts SelectedItem back to.
                            tb_searchText.ItemsSource = Apps.db.NS_Account.Where(s => s.UserName.Contains(tb_searchText.SearchText)).ToList();
                        });
                        IsSearchBusy = false;
                    });
                }
            }
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            Export(GridView);
        }
        #region 导出
        private void Export(object param)
        {
            var view = param as RadGridView;
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog
            {
                DefaultExt = "xlsx",
                Filter = "表格/Excel格式|*.xlsx;"
            };
            //显示对话框
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // OpenFile opens the chosen file for writing, replacing any existing contents.
                using (Stream stream = sfd.OpenFile())
                {
                        // Writes the grid's rows to the stream in xlsx format.
                        view.ExportToXlsx(stream);
                        stream.Close();
                        Apps.Alert("导出成功！");
                }
            }
        }
        #endregion
    }
}
