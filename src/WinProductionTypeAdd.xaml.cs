/*
 * Adds a subcategory under a chosen production category. The constructor that takes an entry locks
 * the picker to that entry's category and appends the saved row to the entry's Details. The
 * parameterless constructor lets the user pick the category. The picker's selection handler keeps
 * TypeID in step with the choice, and saving requires a nonzero TypeID and a name not already used
 * by any NS_StepType row.
 */
using NorthStar_DoMain.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using WPF_Scan_Telerik.Model;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinProductionTypeAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinProductionTypeAdd:RadWindow
    {
        /// <summary>
        /// Null when the window is opened through the parameterless constructor.
        /// </summary>
        MView_ProductionType view_ProductionType;
        /// <summary>
        /// Stays 0 until a category is selected. Since 0 is also the top-level marker, a row with
        /// StepNodeID 0 cannot be created here.
        /// </summary>
        int TypeID;//父类别
        string TypeName;
        public WinProductionTypeAdd(MView_ProductionType ProductionType)
        {
            view_ProductionType = ProductionType;
            InitializeComponent();
        }

        public WinProductionTypeAdd()
        {
            InitializeComponent();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The name is checked against every row, parents included, so a subcategory cannot
            // share a name with any existing category or subcategory.
            int count = Apps.db.NS_StepType.Where(s=>s.StepName==tb_ChildName.Text).Count();
            if (count == 0)
            {
                if (TypeID != 0)
                {
                    // Add returns the same entity it was given, and that instance is also put into
                    // the caller's Details so the grid shows it.
                    var model = Apps.db.NS_StepType.Add(new NS_StepType()
                    {
                        StepName = tb_ChildName.Text,
                        StepNodeID = TypeID,
                    });
                    if (Apps.db.SaveChanges() > 0)
                    {
                        if (view_ProductionType!=null)
                            view_ProductionType.Details.Add(model);

                        Apps.Alert("添加成功！");
                    }
                    else
                        Apps.Alert("添加失败！");
                }
                else
                    Apps.Alert("请选择生产类别！");
            }
            else
                Apps.Alert("添加失败，已存在当前子类别！");
        }
        /// <summary>
        /// 选择生产类别
        /// </summary>
        private void cb_SelectType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var model = (NS_StepType)cb_SelectType.SelectedItem;
            TypeID = model.ID;
            TypeName = model.StepName;
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The timestamp is only displayed; the row saved on click does not use it.
            tb_AddDate.Text = DateTime.Now.ToString();
            //添加父类别数据
            var list_head = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToArray();
            cb_SelectType.ItemsSource = list_head;

            if (view_ProductionType!=null)
            {
                cb_SelectType.IsEnabled = false;
                this.Header = "添加[" + view_ProductionType.StepName + "]子类别";
                // Setting SelectedItem raises SelectionChanged, which is how TypeID gets the
                // parent's ID while the picker is disabled.
                cb_SelectType.SelectedItem = list_head.FirstOrDefault(s=>s.ID==view_ProductionType.ID);
            }
            else
                cb_SelectType.IsEnabled = true;

        }
    }
}
