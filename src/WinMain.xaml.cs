/*
 * Main window of the scanning application. The constructor creates one desktop alert manager and
 * adds one clickable label per NS_Device row. Clicking a label opens that device's data window.
 * The menu handlers each create a fresh management window owned by this window. Most open
 * modelessly, so repeated clicks open more instances, while the two "Add" windows for production
 * types and processes open modally. InitShowAlert is public so other code can raise message popups
 * through the shared alert manager.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows;
using NorthStar_DoMain.Data;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinMain.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class WinMain : RadWindow
    {
        /// <summary>
        /// Created once in the constructor and reused for every popup InitShowAlert shows.
        /// </summary>
        RadDesktopAlertManager desktopAlertManager;
        public WinMain()
        {
            InitializeComponent();
            desktopAlertManager = new RadDesktopAlertManager(AlertScreenPosition.BottomRight, 5);
            // Reads every device at construction, so devices added later do not appear until the
            // window is rebuilt.
            UserInitData();
        }
        /// <summary>
        /// 每台平板一个标签，点击查看设备详情
        /// </summary>
        void UserInitData()
        {
            foreach (var device in Apps.db.NS_Device.ToList())
            {
                // The device number goes into both Content and ToolTip, and Label_MouseDown reads
                // it back from ToolTip.
                Label label = new Label
                {
                    Content = device.DeviceNo,
                    ToolTip = device.DeviceNo,
                    Margin = new Thickness(5)
                };
                // All labels share one handler, which tells them apart through sender.
                label.MouseDown += Label_MouseDown;
                wp_Device.Children.Add(label);
            }
        }

        private void RadWindow_Closed(object sender, WindowClosedEventArgs e)
        {

        }

        public void InitShowAlert(string msg)
        {
            // Each call shows a popup that closes by itself after 5000 ms; the icon is loaded from
            // a pack URI, so the image must be a resource of the application.
            desktopAlertManager.ShowAlert(new DesktopAlertParameters
            {
                Header = "你有新短消息",
                Content = msg,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/Resources/ICO/msg.png")),
                    Width = 48,
                    Height = 48
                },
                IconColumnWidth = 48,
                IconMargin = new Thickness(10, 0, 20, 0),
                CanAutoClose = true,
                ShowDuration = 5000

            });
        }

        private void RadMenuItem_Click(object sender, RadRoutedEventArgs e)
        {
            WinAdd winAdd = new WinAdd();
            winAdd.Owner = this;
            // Show returns at once, so every click opens another WinAdd.
            winAdd.Show();
        }

        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Label label = (Label)sender;
            // ToolTip holds the DeviceNo set in UserInitData, so the data window opens for the
            // clicked device.
            WinViewData win = new WinViewData(label.ToolTip.ToString());
            win.Owner = this;
            // ShowDialog blocks this window until the device window closes.
            win.ShowDialog();
        }

        private void RadMenuItem_Click_1(object sender, RadRoutedEventArgs e)
        {
            WinUserManage winUserManage = new WinUserManage();
            winUserManage.Owner = this;
            // Opens modelessly like most menu windows, so several can be open at once.
            winUserManage.Show();
        }

        private void RadMenuItem_Click_2(object sender, RadRoutedEventArgs e)
        {
            WinPermission winPermission = new WinPermission();
            winPermission.Owner = this;
            winPermission.Show();
        }

        private void RadMenuItem_Click_3(object sender, RadRoutedEventArgs e)
        {
            WinProductionType winProductionType = new WinProductionType();
            winProductionType.Owner = this;
            winProductionType.Show();
        }

        private void RadMenuItem_Click_5(object sender, RadRoutedEventArgs e)
        {
            WinProductionTypeAdd winProductionTypeAdd = new WinProductionTypeAdd();
            winProductionTypeAdd.Owner = this;
            // Opens modally, unlike the list windows, so the main window waits until the form
            // closes.
            winProductionTypeAdd.ShowDialog();
        }

        private void RadMenuItem_Click_4(object sender, RadRoutedEventArgs e)
        {
            WinProductionProcess winProductionProcess = new WinProductionProcess();
            winProductionProcess.Owner = this;
            winProductionProcess.Show();
        }

        private void RadMenuItem_Click_6(object sender, RadRoutedEventArgs e)
        {
            WinProductionProcessAdd winProductionProcessAdd = new WinProductionProcessAdd();
            winProductionProcessAdd.Owner = this;
            // Also modal, like the production-type add form above.
            winProductionProcessAdd.ShowDialog();
        }

        private void RadMenuItem_Click_7(object sender, RadRoutedEventArgs e)
        {
            WinOrder winOrder = new WinOrder();
            winOrder.Owner = this;
            winOrder.Show();
        }

        private void RadMenuItem_Click_8(object sender, RadRoutedEventArgs e)
        {
            WinOrderAdd winOrderAdd = new WinOrderAdd();
            winOrderAdd.Owner = this;
            // Opens modelessly even though it is an add form, unlike the modal add forms above.
            winOrderAdd.Show();
        }

        private void RadMenuItem_Click_9(object sender, RadRoutedEventArgs e)
        {
            WinWorkProduction winWorkProduction = new WinWorkProduction();
            winWorkProduction.Owner = this;
            winWorkProduction.Show();
        }

        private void RadMenuItem_Click_10(object sender, RadRoutedEventArgs e)
        {
            WinDevice winDevice = new WinDevice();
            winDevice.Owner = this;
            winDevice.Show();
        }

        private void RadMenuItem_Click_11(object sender, RadRoutedEventArgs e)
        {
            WinDeviceAdd winDeviceAdd = new WinDeviceAdd();
            winDeviceAdd.Owner = this;
            winDeviceAdd.Show();
        }

        private void RadMenuItem_Click_13(object sender, RadRoutedEventArgs e)
        {
            WinReport winReport = new WinReport();
            winReport.Owner = this;
            winReport.Show();
        }

        private void RadMenuItem_Click_12(object sender, RadRoutedEventArgs e)
        {
            // Ends the application no matter which child windows are still open.
            Application.Current.Shutdown();
        }
    }
}
