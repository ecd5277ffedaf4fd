/*
 * Shows a plain WPF window whose constructor only loads the content defined in its XAML.
 */
using System.Windows;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinLoding.xaml 的交互逻辑
    /// </summary>
    public partial class WinLoding : Window
    {
        public WinLoding()
        {
            InitializeComponent();
           
        }

      
        
    }

  



  
}
