/*
 * Login window that checks an account number and password against NS_Account, records the user's
 * permission level in Apps, and can remember the credentials in App.db with the password encrypted
 * per Windows user. The constructor loads any saved credentials, and the click handler writes them
 * back after a successful login. isLogin links the click handler to the Closed handler, so closing
 * without logging in shuts the application down. get_RemainingDevice separately filters
 * View_Remaining rows by permission and drops rows whose barcode still has unfinished earlier
 * operations.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinLogin.xaml 的交互逻辑
    /// </summary>
    public partial class WinLogin : RadWindow
    {
		/// <summary>
		/// 查询剩余工时，排除前序操作未完成的对象
		/// </summary>
		/// <param name="Permission">权限列表</param>
		/// <returns>剩余工时对象</returns>
		public List<View_Remaining> get_RemainingDevice(string[] Permission)
		{
			OBTARA_NorthStarEntities db = new OBTARA_NorthStarEntities();
			// Loads every remaining-work row whose permission is in the array, so Permission must
			// not be null.
			var data = db.View_Remaining.Where(s => Permission.Contains(s.permission)).ToList();
			// Operations missing a start or end date are loaded once, so the loop below filters
			// them in memory.
			var Operates = db.View_Operate.Where(s => s.OperateStartDate == null || s.OperateEndDate == null).ToList();
			// The loop enumerates a copy because data.RemoveAll changes the list, and changing a
			// List during foreach over it throws.
			View_Remaining[] dataCopy = new View_Remaining[data.Count];
			data.CopyTo(dataCopy);
			foreach (View_Remaining temp in dataCopy)
			{
				// Keeps the part before the first '_', e.g. "A123_2" gives "A123"; a barcode with
				// no '_' makes IndexOf return -1 and Remove throw.
				string barcode = temp.Barcode.Remove(temp.Barcode.IndexOf('_'));
				if (temp.IsCheckBefore)
				{
					// The row is dropped when any unfinished operation on the same barcode has a
					// lower StepID than the row's own step.
					int count = Operates.Where(s => s.Barcode == barcode && s.StepID < temp.StepID && (s.OperateEndDate == null || s.OperateStartDate == null || s.OperateUser == null)).Count();
					if (count != 0)
					{
						// RemoveAll removes every row carrying this ID, not just the current one.
						data.RemoveAll(s => s.ID == temp.ID);
					}
				}
				else
				{
					// Rows without IsCheckBefore are compared against the fixed bound 5 instead of
					// their own StepID.
					int count = Operates.Where(s => s.Barcode == barcode && s.StepID < 5 && (s.OperateEndDate == null || s.OperateStartDate == null || s.OperateUser == null)).Count();
					if (count != 0)
					{
						data.RemoveAll(s => s.ID == temp.ID);
					}
				}
			}
			return data;
		}

		/// <summary>
		/// Set only after a successful login, and read by RadWindow_Closed.
		/// </summary>
		bool isLogin = false;
        /// <summary>
        /// 登陆窗体构造
        /// </summary>
        public WinLogin()
        {
            InitializeComponent();
            string appFilePath = AppDomain.CurrentDomain.BaseDirectory + "/App.db";
            if (System.IO.File.Exists(appFilePath))
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(appFilePath);
                // App.db holds the account on its first line and the protected password on its
                // second; a missing second line gives null, which UnprotectPassword passes
                // through.
                this.tb_account.Text = reader.ReadLine();
                this.tb_password.Password = UnprotectPassword(reader.ReadLine());
                reader.Close();
                // Ticking the box means the next successful login rewrites the file.
                this.cb_check.IsChecked = true;
            }
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Parses only to validate the text: empty, non-numeric or out-of-range text
                // throws, shows the alert and returns. Because of this, the emptiness check below
                // only ever catches an empty password.
                Convert.ToInt32(tb_account.Text);
            }
            catch
            {
                Apps.Alert("请输入正确的账户名！");
                return;
            }
            string appFilePath = AppDomain.CurrentDomain.BaseDirectory + "/App.db";
            if (tb_account.Text != "" && tb_password.Password != "")
            {
                //参数化
                int account = Convert.ToInt32(tb_account.Text);
                // The match is stored in Apps.Account, which the rest of the application shares;
                // null means no account with this number and password.
                Apps.Account = Apps.db.NS_Account.Where(s => s.AccountNo == account && s.Password == tb_password.Password).FirstOrDefault();
                if (Apps.Account != null)
                {
					// UserKind 0 is refused, 2 sets Apps.Permission to true, and any other kind
					// sets it to false.
					if (Apps.Account.UserKind == 0)
					{
						Apps.Alert("账户权限不足，不能使用本系统！");
					}
					else
					{
						if (Apps.Account.UserKind == 2)
							Apps.Permission = true;
						else
							Apps.Permission = false;
						// Set before Close so the Closed handler does not shut the application
						// down.
						isLogin = true;
						if (this.cb_check.IsChecked == true)
						{
							// Overwrites App.db. When the box is unticked, an existing file is
							// left unchanged.
							System.IO.StreamWriter fileWrite = new System.IO.StreamWriter(appFilePath, false);
							fileWrite.WriteLine(tb_account.Text);
							fileWrite.WriteLine(ProtectPassword(tb_password.Password));
							fileWrite.Close();
						}
						((WinMain)this.Owner).gd_permission.Tag = Apps.Permission;
						this.Close();
					}
				}
                else
                {
                    Apps.Alert("账户或者密码错误！");
                }
            }
            else
            {
                Apps.Alert("请输入账户密码！");
            }
        }

        private static string ProtectPassword(string password)
        {
            byte[] data = Encoding.UTF8.GetBytes(password);
            // DataProtectionScope.CurrentUser means only the same Windows user can decrypt it, and
            // Base64 keeps it to one text line.
            return Convert.ToBase64String(ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser));
        }

        private static string UnprotectPassword(string stored)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(stored))
                return stored;
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                // Text that is not Base64 is returned as stored.
                return stored;
            }
            catch (CryptographicException)
            {
                // A blob that cannot be decrypted, for example one saved by another Windows user,
                // is also returned as stored.
                return stored;
            }
        }

        private void RadWindow_Closed(object sender, WindowClosedEventArgs e)
        {
            // Closing the login window without logging in ends the whole application.
            if (!isLogin)
                System.Windows.Application.Current.Shutdown();
        }
    }
}
