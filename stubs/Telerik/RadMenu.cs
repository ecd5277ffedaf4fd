// Stand-in for Telerik UI for WPF's RadMenu, RadMenuItem and RadButton, on WPF's Menu, MenuItem
// and Button. RadMenuItem's Click passes RadRoutedEventArgs.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadMenu : Menu
    {
    }

    public class RadMenuItem : MenuItem
    {
        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        public new event RadRoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Each click raises MenuItem's Click and then this one; Telerik's RadMenuItem is no
        /// MenuItem and raises only its own.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }
    }

    public class RadButton : Button
    {
    }
}
