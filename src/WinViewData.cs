/*
 * Shows the live status and error log of one device and refreshes both every three seconds. The
 * constructor stores the device number, builds the UI, loads both views once, sets the header and
 * then starts the timer. Each tick repeats the same two loads. Both loaders parse the stored
 * device number to an int and query the shared Apps.db context. The timer is stopped when the
 * window closes.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;


using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Threading;
using NorthStar_DoMain.Data;
using Lierda.WPFHelper;

namespace WPF_Scan_Telerik
{
    public partial class WinViewData : RadWindow
    {


        string deviceNo;
        DispatcherTimer dispatcherTimer;

        public WinViewData(string DeviceNo)
        {


            dispatcherTimer = new DispatcherTimer();
            // new TimeSpan(0, 0, 3) is hours, minutes, seconds, so three seconds pass between
            // refreshes.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 3);
            dispatcherTimer.Tick += DispatcherTimer_Tick;
            // Stopped when the window closes, so a closed window no longer polls.
            this.Closed += (s, e) => dispatcherTimer.Stop();

            // This must be set before UseLoad and LoadMessage run, because both parse it.
            this.deviceNo = DeviceNo;
            InitializeComponent();
            UseLoad();
            LoadMessage();
            // For device "12" the header reads "12：设备详情".
            this.Header = $"{DeviceNo}：设备详情";

            // The timer starts after the first load, so the first tick comes about three seconds
            // after the window opens.
            dispatcherTimer.Start();
        }


        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            UseLoad();
            LoadMessage();
        }

        /// <summary>
        /// 设备的不良记录，最新的在前
        /// </summary>
        private void LoadMessage()
        {
            // Convert.ToInt32 throws a FormatException if the device number is not numeric.
            int number = Convert.ToInt32(deviceNo);
            // The first ToList runs the filter and sort against the database. The Select that
            // joins date and text then runs in memory on the loaded rows.
            error_List.ItemsSource = Apps.db.NS_Error.Where(s => s.ErrorDeviceNo == number)
                .OrderByDescending(s => s.CreateDate).ToList()
                .Select(s => s.CreateDate + "：" + s.ErrorContent).ToList();
        }


        /// <summary>
        /// 设备状态：不跟踪读取，每次显示数据库中的当前值
        /// </summary>
        private void UseLoad()
        {
            int number = Convert.ToInt32(deviceNo);
            var device = Apps.db.NS_Device.AsNoTracking().FirstOrDefault(s => s.DeviceNo == number);
            // If no device matches, the labels keep their previous text.
            if (device == null)
                return;
            lb_IsOnline.Text = device.IsOnline ? "状态：在线" : "状态：离线";
            lb_QGTemperature.Text = "前盖温度：" + device.QGTemperature;
            lb_ZZTemperature.Text = "主板温度：" + device.ZZTemperature;
            lb_JJTemperature.Text = "机箱温度：" + device.JJTemperature;
            lb_AirPressure.Text = "气压：" + device.AirPressure;
            lb_InternalTemperature.Text = "内部温度：" + device.InternalTemperature;
            lb_InternalHumidity.Text = "内部湿度：" + device.InternalHumidity;
            lb_Focus.Text = "焦距：" + device.Focus;
            cb_IsDrawer.IsChecked = device.IsDrawer;
            cb_IsFindAir.IsChecked = device.IsFindAir;
            lb_CreateDate.Text = "时间：" + device.CreateDate;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }
    }
}
