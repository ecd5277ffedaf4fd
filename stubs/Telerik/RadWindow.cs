// Stand-in for Telerik UI for WPF's RadWindow, DialogParameters and WindowClosedEventArgs.
// A RadWindow is the content of a plain WPF Window that Show and ShowDialog create for it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadWindow : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(RadWindow));

        private Window host;

        /// <summary>
        /// Title of the host window, also when set after it is shown.
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        /// <summary>
        /// A RadWindow or a Window; the host window is owned by the window that holds it.
        /// </summary>
        public ContentControl Owner { get; set; }

        /// <summary>
        /// Raised whenever the host window closes.
        /// </summary>
        public event EventHandler<WindowClosedEventArgs> Closed;

        public void Show()
        {
            CreateHost().Show();
        }

        public bool? ShowDialog()
        {
            return CreateHost().ShowDialog();
        }

        public void Close()
        {
            host.Close();
        }

        private Window CreateHost()
        {
            host = new Window { Content = this, WindowStartupLocation = WindowStartupLocation };
            if (Owner != null)
                host.Owner = Window.GetWindow(Owner);
            host.SetBinding(Window.TitleProperty, new Binding("Header") { Source = this });
            if (double.IsNaN(Width) || double.IsNaN(Height))
                host.SizeToContent = SizeToContent.WidthAndHeight;
            else
            {
                // The host takes the size, so the content stretches with it.
                host.Width = Width;
                host.Height = Height;
                Width = Height = double.NaN;
            }
            host.Closed += (s, e) => Closed?.Invoke(this, new WindowClosedEventArgs());
            return host;
        }

        public static void Alert(DialogParameters parameters)
        {
            ShowMessage(parameters, MessageBoxButton.OK);
        }

        /// <summary>
        /// Calls parameters.Closed with DialogResult true for OK and false otherwise.
        /// </summary>
        public static void Confirm(DialogParameters parameters)
        {
            bool ok = ShowMessage(parameters, MessageBoxButton.OKCancel) == MessageBoxResult.OK;
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = ok });
        }

        private static MessageBoxResult ShowMessage(DialogParameters parameters, MessageBoxButton button)
        {
            string text = Convert.ToString(parameters.Content);
            string caption = Convert.ToString(parameters.Header);
            Window owner = parameters.Owner == null ? null : Window.GetWindow(parameters.Owner);
            return owner == null
                ? MessageBox.Show(text, caption, button)
                : MessageBox.Show(owner, text, caption, button);
        }
    }

    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }

    public class DialogParameters
    {
        public object Header { get; set; }

        public object Content { get; set; }

        /// <summary>
        /// May be null: the message box then has no owner.
        /// </summary>
        public ContentControl Owner { get; set; }

        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }
}
