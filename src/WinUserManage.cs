/*
 * Lists every account in a grid and deletes an account, along with its NS_AccountParent rows,
 * after the user confirms. Loading runs inside Apps.RunAsyncData and hands the new collection to
 * the grid through the grid's Dispatcher. Deletion goes through the shared Apps.db context. When
 * the save writes rows, the matching item is removed from the same collection, so the grid
 * updates. Deletion relies on the list that the Loaded handler creates.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// 用户管理页面
    /// </summary>
    public partial class WinUserManage:RadWindow
    {
        /// <summary>
        /// Bound to the grid as its ItemsSource, so removing an item here removes its row from the
        /// grid.
        /// </summary>
        ObservableCollection<NS_Account> list;

        public WinUserManage()
        {
            this.InitializeComponent();
            this.gd_permission.Tag = Apps.Permission;
        }


        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Apps.RunAsyncData(new Action(() => {
                // ToArray runs the query here, so the grid gets a loaded snapshot of all accounts,
                // not a live query. It reads through its own context, so Apps.db stays on the UI
                // thread.
                NS_Account[] tempList;
                using (var db = new OBTARA_NorthStarEntities())
                    tempList = db.NS_Account.ToArray();
                this.list = new ObservableCollection<NS_Account>(tempList);

                // ItemsSource is set through the grid's Dispatcher so that the assignment happens
                // on the thread that owns the grid.
                this.GridView.Dispatcher.BeginInvoke(new Action(() => {
                    this.GridView.ItemsSource = this.list;
                }));
            }));
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            RadButton button = (RadButton)sender;
            // The button's Uid carries the account number; Convert.ToInt32 gives 0 for a null Uid
            // and throws on non-numeric text.
            int accountNo = Convert.ToInt32(button.Uid);
            Apps.Confirm("确定要删除员工：["+ button.Uid + "]吗？\r\n注意：删除此员工后权限也将删除？", new Action(()=> {
                //实现删除代码
                NS_Account account = Apps.db.NS_Account.FirstOrDefault(s=>s.AccountNo == accountNo);
                var ap = Apps.db.NS_AccountParent.Where(s=>s.AccountNo == accountNo);
                Apps.db.NS_Account.Remove(account);
                Apps.db.NS_AccountParent.RemoveRange(ap);
                // SaveChanges returns the number of rows written, counting the account and each
                // parent row, so any value above 0 is treated as success.
                if (Apps.db.SaveChanges()>0)
                {
                    // The item is removed from the bound collection instead of reloading, so the
                    // grid drops the row at once.
                    this.list.Remove(this.list.FirstOrDefault(s => s.AccountNo == accountNo));
                    Apps.Alert("删除成功！");
                }
                else
                {
                    Apps.Alert("删除失败！");
                }
            }));
        }
    }
}
