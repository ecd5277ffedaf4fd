/*
 * Window that lists device step permissions grouped by device number. It supports deleting one
 * permission, deleting a whole device, and adding a permission. On load it reads every
 * NS_DevicePermission row in the background, groups them by DeviceNo, and posts one grid entry per
 * device, each with its own details collection. Deletes go through the shared Apps.db and edit
 * newlist in place, so the grid changes without a reload. Each button's Uid carries either a
 * permission ID or a device number.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinDevice.xaml 的交互逻辑
    /// </summary>
    public partial class WinDevice
    {
        /// <summary>
        /// The grid's item source; it is only changed on the UI thread.
        /// </summary>
        ObservableCollection<Model.DevicePermission> newlist = new ObservableCollection<Model.DevicePermission>();

        public WinDevice()
        {
            InitializeComponent();
            // Exposes Apps.Permission to the grid through its Tag.
            gd_permission.Tag = Apps.Permission;
        }
        
        private void RadWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Bound before loading starts, so rows appear one by one as they are posted.
            GridView.ItemsSource = newlist;
            Apps.RunAsyncData(() =>
            {
                // The background load reads through its own context, so Apps.db stays on the UI
                // thread.
                NS_DevicePermission[] permissionList;
                using (var db = new OBTARA_NorthStarEntities())
                    permissionList = db.NS_DevicePermission.ToArray();
                var group = permissionList.GroupBy(s => s.DeviceNo);
                foreach(var temp in group)
                {
                    // Picks the first row with this key, which makes the entry's ID that row's ID.
                    // For example, rows (ID 5, device 3) and (ID 8, device 3) give one entry with
                    // ID 5 and details [5, 8].
                    var model = permissionList.FirstOrDefault(s => s.DeviceNo == temp.Key);
                    var details = new ObservableCollection<NS_DevicePermission>(permissionList.Where(s => s.DeviceNo == model.DeviceNo).ToArray());
                    // Each Add is posted to the dispatcher because newlist is bound to the grid.
                    GridView.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        newlist.Add(new Model.DevicePermission { ID = model.ID, DeviceNo = model.DeviceNo.ToString(), Details= details });

                    }));
                }
            });

        }

        

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Apps.Confirm("确定要删除这个工序吗？",()=> {
                var button = (RadButton)sender;
                // Here the Uid holds the permission row's ID.
                int ID = Convert.ToInt32(button.Uid);
                var permission = Apps.db.NS_DevicePermission.FirstOrDefault(s => s.ID == ID);
                if (permission != null)
                {
                    Apps.db.NS_DevicePermission.Remove(permission);
                    // The grid entry is found by comparing the device number's string form. The
                    // in-memory detail is removed before SaveChanges runs.
                    var details = newlist.FirstOrDefault(s => s.DeviceNo == permission.DeviceNo.ToString()).Details;
                    details.Remove(details.FirstOrDefault(s => s.ID == ID));
                    if (Apps.db.SaveChanges() > 0)
                    {
                        Apps.Alert("删除成功！");
                    }
                }
            });
     
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            Apps.Confirm("确定要删除这个平板数据吗？", () => {
                var button = (RadButton)sender;
                // Here the Uid holds a device number instead of a row ID.
                int DeviceNo = Convert.ToInt32(button.Uid);
                var permissions = Apps.db.NS_DevicePermission.Where(s => s.DeviceNo == DeviceNo);
                // The device's permission rows and NS_Device rows are deleted in one SaveChanges.
                // The grid entry is removed only if rows were written.
                Apps.db.NS_DevicePermission.RemoveRange(permissions);
                var devices = Apps.db.NS_Device.Where(s => s.DeviceNo == DeviceNo);
                Apps.db.NS_Device.RemoveRange(devices);
                if (Apps.db.SaveChanges() > 0)
                {
                    newlist.Remove(newlist.FirstOrDefault(s => s.DeviceNo == DeviceNo.ToString()));
                    Apps.Alert("删除成功！");
                }
            });

        }

        private void RadButton_Click_2(object sender, RoutedEventArgs e)
        {
            var button = (RadButton)sender;
            int DeviceNo = Convert.ToInt32(button.Uid);
            // Passes the live details collection, so a permission added in WinDeviceAdd appears in
            // this grid at once.
            var list = newlist.FirstOrDefault(s => s.DeviceNo== DeviceNo.ToString()).Details;
            WinDeviceAdd wda = new WinDeviceAdd(DeviceNo,list); 
            wda.Owner = this;
            wda.Show();
        }
    }
}
