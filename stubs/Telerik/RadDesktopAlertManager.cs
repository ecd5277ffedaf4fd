// Stand-in for Telerik UI for WPF's desktop alerts: a small window in the bottom-right corner of
// the screen that closes itself after ShowDuration milliseconds when CanAutoClose.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Telerik.Windows.Controls
{
    public enum AlertScreenPosition
    {
        BottomRight
    }

    public class DesktopAlertParameters
    {
        public object Header { get; set; }

        public object Content { get; set; }

        public object Icon { get; set; }

        public double IconColumnWidth { get; set; }

        public Thickness IconMargin { get; set; }

        public bool CanAutoClose { get; set; }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int ShowDuration { get; set; }
    }

    public class RadDesktopAlertManager
    {
        private readonly double offset;

        /// <summary>
        /// Alerts open in the given corner, offset pixels from the edges of the work area.
        /// </summary>
        public RadDesktopAlertManager(AlertScreenPosition position, int offset)
        {
            this.offset = offset;
        }

        public void ShowAlert(DesktopAlertParameters parameters)
        {
            var text = new StackPanel { Margin = new Thickness(0, 10, 10, 10) };
            text.Children.Add(new TextBlock { Text = Convert.ToString(parameters.Header), FontWeight = FontWeights.Bold });
            text.Children.Add(new ContentControl { Content = parameters.Content });
            Grid.SetColumn(text, 1);
            var layout = new Grid();
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(parameters.IconColumnWidth) });
            layout.ColumnDefinitions.Add(new ColumnDefinition());
            layout.Children.Add(new ContentControl { Content = parameters.Icon, Margin = parameters.IconMargin });
            layout.Children.Add(text);

            var alert = new Window
            {
                Content = layout,
                Width = 320,
                SizeToContent = SizeToContent.Height,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true
            };
            alert.Loaded += (s, e) =>
            {
                // Alerts shown together overlap at one spot in this stub, where Telerik's manager
                // stacks them.
                alert.Left = SystemParameters.WorkArea.Right - alert.ActualWidth - offset;
                alert.Top = SystemParameters.WorkArea.Bottom - alert.ActualHeight - offset;
            };
            alert.Show();

            if (parameters.CanAutoClose)
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(parameters.ShowDuration) };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    alert.Close();
                };
                timer.Start();
            }
        }
    }
}
