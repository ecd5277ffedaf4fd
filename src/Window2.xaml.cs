/*
 * Raises an InvalidOperationException from one button on the UI thread, and from the other inside
 * a delegate started with BeginInvoke.
 */
using System;
using System.Windows;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// Window2.xaml 的交互逻辑
    /// </summary>
    public partial class Window2 : Window
    {
        public Window2()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            throw new InvalidOperationException("aaaaaaaa");
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
                RunInBackground(() =>
                {
                    throw new InvalidOperationException("Something has gone wrong.");
                });
        }

        public void RunInBackground(Action action)
        {
            // BeginInvoke starts the delegate asynchronously and returns at once, and EndInvoke is
            // never called on the result.
            action.BeginInvoke(null, null);
        }

    }
}
