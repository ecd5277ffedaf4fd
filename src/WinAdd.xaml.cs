/*
 * Form for creating a login account. The click handler checks, in order, that a permission is
 * chosen, that the account number and password are non-empty, and that the number parses as an
 * int. It then inserts an NS_Account through the shared Apps.db, but only if no account with that
 * number exists.
 */
using NorthStar_DoMain.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinAdd 
    {
        public WinAdd()
        {
            InitializeComponent();
            tb_AddDate.Text = DateTime.Now.ToString();//记录日期
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in this order; the first one that fails shows its alert and returns.
            if(tb_permission.SelectedIndex==-1)
            {
                Apps.Alert("请选择权限！");
                return;
            }
            if (tb_AccountNo.Text.Length == 0)
            {
                Apps.Alert("请输入用户名！");
                return;
            }
            if (tb_Password.Text.Length == 0)
            {
                Apps.Alert("请输入密码！");
                return;
            }
            // The duplicate check uses the parsed value. For example, "00123" becomes 123 and
            // therefore collides with an existing 123.
            if (!int.TryParse(tb_AccountNo.Text, out int accountNo))
            {
                Apps.Alert("请输入正确的工号！");
                return;
            }
            NS_Account acc = new NS_Account();
            acc.AccountNo = accountNo;
            acc.CreateDate = DateTime.Now;
            acc.UserName = tb_UserName.Text;
            acc.Password = tb_Password.Text;
            // The combo's selected index is stored as the UserKind value, so the order of its
            // items defines the kinds.
            acc.UserKind = tb_permission.SelectedIndex;

            int sum = Apps.db.NS_Account.Where(s => s.AccountNo == acc.AccountNo).Count();
            if (sum == 0)
            {
                Apps.db.NS_Account.Add(acc);
                // SaveChanges returns the number of rows written, so 0 counts as failure.
                if(Apps.db.SaveChanges()>0)
                {
                    Apps.Alert("添加成功！");
                }
                else
                    Apps.Alert("添加失败！");
            }
            else
                Apps.Alert("添加失败，员工已存在！");

        }
    }
}
