using System;
using System.Windows;


using Telerik.Windows.Controls;
using System.Windows.Controls;
using Telerik.Windows.Data;
using System.Windows.Threading;
using NorthStar_DoMain.Data;
using Lierda.WPFHelper;

namespace WPF_Scan_Telerik
{
    public partial class WinViewData : RadWindow
    {


        string deviceNod;
        DispatcherTimer dispatcherTimer;

        public WinViewData(string DeviceNo)
        {


            // DispatcherTimer ticks on the UI thread, so each refresh can write the window's
            // controls directly.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 3);
            dispatcherTimer.Tick += DispatcherTimer_Tick;

            this.deviceNod = DeviceNo;
            InitializeComponent();
            // Both loads run once here so the window is filled before the first tick.
            UseLoad();
            LoadMessage();
            this.Header = $"{DeviceNo}：设备详情";

            // Started last, so the first refresh comes three seconds after the initial load.
            dispatcherTimer.Start();
        }


        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            UseLoad();
            LoadMessage();
        }

        private void LoadMessage()
        {


        }


        private void UseLoad()
        {

        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }
    }
}
