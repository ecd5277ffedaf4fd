/*
 * Application entry point. It wires the global exception handlers, loads the XAML and applies the
 * Telerik theme. At startup it allows only a single running instance, then shows the main window
 * and a modal login dialog owned by it. The error handlers append a timestamped line to log.txt in
 * the base directory. For database and IO exception types, matched by type name, the first-chance
 * handler instead switches the main window's network label to offline.
 */
using Lierda.WPFHelper;
using NorthStar_DoMain.Data;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using WPF_Scan_Telerik;

namespace WPF_OSPlatform_Telerik
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        LierdaCracker cracker = new LierdaCracker();
        public App()
        {
            // Registered before InitializeComponent so that exceptions raised while loading XAML
            // are already observed. Application.Current already refers to this instance, because
            // the base constructor has run.
            this.RegisterEvents();
            InitializeComponent();
            StyleManager.ApplicationTheme = new VisualStudio2019Theme();
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvents()
        {
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
        }

        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {

            // First-chance notifications fire for every thrown exception, including ones caught
            // later, such as those EndRun turns into return values. Matching compares the exact
            // type name, so a subclass with a different name goes to the log branch.
            if (e.Exception.GetType().Name == "SqlException"
                || e.Exception.GetType().Name == "EntityException"
                || e.Exception.GetType().Name == "EntityCommandExecutionException"
                || e.Exception.GetType().Name == "IOException")
            {

                //异常捕获
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {

                    //网络断开
                    Window win = Application.Current.MainWindow;
                    var main = (WinMain)win.Content;
                    main.lb_onlineStatu.Text = "当前网络状态：离线";
                    main.lb_onlineStatu.Foreground = Brushes.Red;

                }));

            }
            else
            {
                // Every other thrown exception, handled or not, gets a line of the form
                // time：TypeName|Message.
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", DateTime.Now.ToString() + "：" + e.Exception.GetType().Name + "|" + e.Exception.Message + "\r\n");
            }


        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            
            // ExceptionObject is typed as object, so only its type name is written, without a
            // message.
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", DateTime.Now.ToString() + "：" + e.ExceptionObject.GetType().Name + "\r\n");
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Handled is left false, so WPF's default unhandled-exception behaviour still follows
            // the log line.
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", DateTime.Now.ToString() + "：" + e.Exception.GetType().Name + "|" + e.Exception.Message + "\r\n");
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // SetObserved is not called, so the runtime's default policy for unobserved exceptions
            // still applies.
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", DateTime.Now.ToString() + "：" + e.Exception.GetType().Name + "|" + e.Exception.Message + "\r\n");
        }

        //程序启动触发
        protected override void OnStartup(StartupEventArgs e)
        {
            cracker.Cracker(30);
            string pr_name = Process.GetCurrentProcess().ProcessName;
            // The count includes this process. For example, a second launch sees Length 2, shows
            // the alert and shuts down.
            if (Process.GetProcessesByName(pr_name).Length > 1)
            {
                Apps.Alert("后台管理已经运行！");
                // base.OnStartup is skipped on this path.
                App.Current.Shutdown();
            }
            else
            {
                WinMain win = new WinMain();
                win.Show();
                WinLogin wl = new WinLogin();
                wl.Owner = win;//指定子窗口对象
                // ShowDialog blocks until the login window closes. base.OnStartup runs only after
                // that, so Startup event handlers fire after login.
                wl.ShowDialog();
                base.OnStartup(e);
            }
        }
    }
}
