/*
 * Holds application-wide shared state and helpers for running work off the UI thread while the
 * main window's status labels show progress. The shared state is one static entity context, the
 * logged-in account and a permission flag. RunAsyncData sets the labels to the requesting and
 * online state on the calling thread, then starts the delegate through the delegate BeginInvoke
 * pattern. Completed or CompletedEnd runs on a pool thread, gets any exception from EndRun and
 * goes back to the dispatcher to show finished or failed. CompletedEnd then runs the caller's
 * follow-up action, but only on success. Alert and Confirm wrap RadWindow dialogs owned by the
 * main window.
 */
using NorthStar_DoMain.Data;
using System;
using System.Runtime.Remoting.Messaging;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace WPF_Scan_Telerik
{
    public class Apps
    {
        /// <summary>
        /// The one context every window reads and writes. It is created when the type is first
        /// used, and the shown code never disposes it, so tracked entities and pending changes last
        /// across screens. Background work opens its own context instead, as WinDevice's loader
        /// does.
        /// </summary>
        public static OBTARA_NorthStarEntities db = new OBTARA_NorthStarEntities();
        public static NS_Account Account;//当前登录账户

        /// <summary>
        /// WinDevice copies this flag into a grid's Tag.
        /// </summary>
        public static bool Permission { get; set; }

        /// <summary>
        /// 开启异步
        /// </summary>
        /// <param name="delayFun"></param>
        public static void RunAsyncData(Action delayFun)
        {
            // Must be called on the UI thread, because it writes labels. It also needs the main
            // window's Content to be a WinMain; otherwise the cast throws before any work starts.
            Window win = Application.Current.MainWindow;
            var main = (WinMain)win.Content;

            main.lb_DateTime.Text = "当前时间：" + DateTime.Now.ToString();
            main.lb_DataStatu.Text = "数据连接状态：请求";
            main.lb_DataStatu.Foreground = Brushes.Orange;
            main.lb_onlineStatu.Text = "当前网络状态：在线";
            main.lb_onlineStatu.Foreground = Brushes.Green;


            // Queues delayFun on the thread pool. Completed is called on that pool thread when it
            // ends, with a null async state.
            delayFun.BeginInvoke(Completed, null);
        }
        /// <summary>
        /// 执行回调
        /// </summary>
        /// <param name="iar"></param>
        public static void Completed(IAsyncResult iar)
        {
            // Runs on the worker thread, so all label updates below are posted to the dispatcher.
            Exception error = EndRun(iar);
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Window win = Application.Current.MainWindow;
                var main = (WinMain)win.Content;

                main.lb_DateTime.Text = "当前时间：" + DateTime.Now.ToString();
                main.lb_DataStatu.Text = error == null ? "数据连接状态：完毕" : "数据连接状态：失败";
                main.lb_DataStatu.Foreground = error == null ? Brushes.Green : Brushes.Red;
                if (error != null)
                    Alert(error.Message);

            }));
        }

        /// <summary>
        /// 开启异步
        /// </summary>
        /// <param name="delayFun"></param>
        public static void RunAsyncData(Action delayFun, Action EndFun)
        {
            Window win = Application.Current.MainWindow;
            var main = (WinMain)win.Content;

            main.lb_DateTime.Text = "当前时间：" + DateTime.Now.ToString();
            main.lb_DataStatu.Text = "数据连接状态：请求";
            main.lb_DataStatu.Foreground = Brushes.Orange;
            main.lb_onlineStatu.Text = "当前网络状态：在线";
            main.lb_onlineStatu.Foreground = Brushes.Green;
            // EndFun travels as the async state, so CompletedEnd can get it back without a shared
            // field.
            delayFun.BeginInvoke(CompletedEnd, EndFun);
        }
        /// <summary>
        /// 执行回调
        /// </summary>
        /// <param name="iar"></param>
        public static void CompletedEnd(IAsyncResult iar)
        {
            Exception error = EndRun(iar);
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Window win = Application.Current.MainWindow;
                var main = (WinMain)win.Content;

                main.lb_DateTime.Text = "当前时间：" + DateTime.Now.ToString();
                main.lb_DataStatu.Text = error == null ? "数据连接状态：完毕" : "数据连接状态：失败";
                main.lb_DataStatu.Foreground = error == null ? Brushes.Green : Brushes.Red;
                if (error != null)
                {
                    Alert(error.Message);
                    // On failure the follow-up action is skipped entirely.
                    return;
                }
                // Runs inside the dispatcher callback, so EndFun may safely touch controls.
                Action action = (Action)iar.AsyncState;
                action.Invoke();

            }));
        }

        /// <summary>
        /// 结束异步，返回后台执行时的异常，成功时为 null
        /// </summary>
        /// <param name="iar"></param>
        static Exception EndRun(IAsyncResult iar)
        {
            // The cast to AsyncResult holds because every IAsyncResult passed here comes from a
            // delegate BeginInvoke. EndInvoke rethrows whatever the delegate threw. The exception
            // is returned rather than thrown, so the callbacks never fault.
            try
            {
                ((Action)((AsyncResult)iar).AsyncDelegate).EndInvoke(iar);
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// 提示弹窗
        /// </summary>
        /// <param name="msg"></param>
        public static void Alert(string msg)
        {
            var parameters = new DialogParameters();
            parameters.Content = msg;
            parameters.Owner = Application.Current.MainWindow;
            parameters.Header = "提示";
            RadWindow.Alert(parameters);
        }
        /// <summary>
        /// 提示弹窗
        /// </summary>
        /// <param name="msg"></param>
        public static void Confirm(string msg,Action action)
        {
            var parameters = new DialogParameters();
            parameters.Header = "提示";
            parameters.Content = msg;
            // DialogResult is nullable. The action runs only on true; a cancel (false) or closing
            // without a choice (null) does nothing.
            parameters.Closed = (s, e) =>
            {
                if(e.DialogResult!=null)
                {
                    if(e.DialogResult==true)
                    {
                        action();
                    }
                }

            };
            parameters.Owner = Application.Current.MainWindow;
            RadWindow.Confirm(parameters);
        }
    }
}
