// Stand-in for Telerik UI for WPF's themes: the stand-in controls draw with WPF's own styles,
// so the application theme is only kept.
namespace Telerik.Windows.Controls
{
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    public class Theme
    {
    }

    public class VisualStudio2019Theme : Theme
    {
    }
}
