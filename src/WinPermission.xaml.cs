/*
 * Lists every account with its permission rows in a Telerik grid, removes single rows after
 * confirmation, and opens WinPermissionAdd for one account. On load, a background task reads
 * accounts and the permission view through a separate context and posts one grid row per account
 * to the UI thread. The `list` collection is the shared state: deletions edit it in place, and the
 * add window gets the same row object, so its additions show here without a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using WPF_Scan_Telerik.Model;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinPermission.xaml 的交互逻辑
    /// </summary>
    public partial class WinPermission : RadWindow
    {
        public WinPermission()
        {
            InitializeComponent();
            gd_permission.Tag = Apps.Permission;
        }
        /// <summary>
        /// Rebuilt on each Loaded. It is only changed on the UI thread, through the dispatcher or
        /// button handlers.
        /// </summary>
        ObservableCollection<MView_AccountParent> list;
        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            list = new ObservableCollection<MView_AccountParent>();
            // Bound while still empty, so accounts appear one at a time as each posted action
            // runs.
            GridView.ItemsSource = list;
            Apps.RunAsyncData(() =>
            {
                // The background load reads through its own context, so Apps.db stays on the UI
                // thread.
                List<NorthStar_DoMain.Data.View_AccountParent> AccountParent;
                NorthStar_DoMain.Data.NS_Account[] Accounts;
                using (var db = new NorthStar_DoMain.Data.OBTARA_NorthStarEntities())
                {
                    AccountParent = db.View_AccountParent.ToList();
                    Accounts = db.NS_Account.ToArray();
                }
                foreach (var temp in Accounts)
                {
                    ObservableCollection<NorthStar_DoMain.Data.View_AccountParent> Details = new ObservableCollection<NorthStar_DoMain.Data.View_AccountParent>();
                    // An account with no permission rows still gets a grid row, with empty
                    // Details.
                    var temList = AccountParent.Where(s => s.AccountNo == temp.AccountNo).OrderBy(s => s.StepStypeID).ToList();
                    // The bound collection must be changed on the UI thread, so each account posts
                    // its own add. The final Details order is by TypeName, and because OrderBy is
                    // stable, rows with equal TypeName keep this StepStypeID order.
                    GridView.Dispatcher.BeginInvoke(new Action(delegate
                    {
                        temList.ForEach(model =>
                        {
                            Details.Add(model);
                        }); list.Add(new MView_AccountParent()
                        {
                            AccountNo = temp.AccountNo,
                            UserName = temp.UserName,
                            CreateDate = temp.CreateDate,
                            Details = new ObservableCollection<NorthStar_DoMain.Data.View_AccountParent>(Details.OrderBy(s => s.TypeName))
                        });
                    }));
                }
            });
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            var button = (RadButton)sender;
            // Here the button's Uid holds the permission row ID. Convert.ToInt32 throws if it is
            // not numeric.
            int ID = Convert.ToInt32(button.Uid);
            Apps.Confirm("确定要删除权限吗？", () =>
            {
                // Runs only if the user confirms. It uses the shared Apps.db on the UI thread.
                var model = Apps.db.NS_AccountParent.FirstOrDefault(s => s.ID == ID);
                if (model != null)
                {
                    Apps.db.NS_AccountParent.Remove(model);
                    // The in-memory row is removed only when the database delete was saved, so the
                    // grid keeps matching the table.
                    if (Apps.db.SaveChanges() > 0)
                    {
                        var ap = list.FirstOrDefault(s => s.AccountNo == model.AccountNo).Details.FirstOrDefault(s => s.ID == ID);
                        list.FirstOrDefault(s => s.AccountNo == model.AccountNo).Details.Remove(ap);
                        Apps.Alert("删除成功！");
                    }
                    else
                    {
                        Apps.Alert("删除失败！");
                    }
                }
            });
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            var button = (RadButton)sender;
            // Here the Uid holds an account number, not a row ID.
            int AccountNo =Convert.ToInt32(button.Uid);
            var view_AccountParent = list.FirstOrDefault(s => s.AccountNo == AccountNo);
            // Passes the grid's own row object, so rows added in the new window land in this
            // grid's Details. Show is non-modal.
            WinPermissionAdd win = new WinPermissionAdd(view_AccountParent);
            win.Owner = this;
            win.Show();
        }
    }
}
