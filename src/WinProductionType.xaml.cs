/*
 * Shows the production categories as a two-level list and lets the user delete a subcategory or
 * open the add window for a category. On load, every NS_StepType row is read once and grouped in
 * memory: rows with StepNodeID 0 become top-level entries, and each entry's Details holds the rows
 * that point to it. The window-level list is filled by the Loaded handler, and both button
 * handlers look items up in it. Deletes are written to the database first and mirrored in the list
 * only after they are saved.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Telerik.Windows.Controls;
using WPF_Scan_Telerik.Model;

namespace WPF_Scan_Telerik

{
    /// <summary>
    /// WinProductionType.xaml 的交互逻辑
    /// </summary>
    public partial class WinProductionType: RadWindow
    {
        ObservableCollection<MView_ProductionType> list;
        public WinProductionType()
        {
            InitializeComponent();
            gd_permission.Tag = Apps.Permission;
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            RadButton rdbtn = (RadButton)sender;
            // The button's Uid carries the category ID as text, and Convert.ToInt32 turns it back
            // into the key used for the lookup.
            int ID = Convert.ToInt32(rdbtn.Uid);
            MView_ProductionType model = list.FirstOrDefault(s => s.ID == ID);
            // Passing the bound entry lets the add window append the new subcategory to this
            // entry's Details, so the grid updates without a reload.
            WinProductionTypeAdd win = new WinProductionTypeAdd(model);
            win.Owner = this;
            win.ShowDialog();
        }

        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            RadButton rdbtn = (RadButton)sender;
            // The ID is read before the confirmation, and the deletion runs inside the callback
            // passed to Apps.Confirm.
            int ID = Convert.ToInt32(rdbtn.Uid);
            Apps.Confirm("确定要删除子类别吗？", () =>
            {
                var model=Apps.db.NS_StepType.FirstOrDefault(s=>s.ID == ID);
                if (model != null)
                {
                    Apps.db.NS_StepType.Remove(model);
                    // SaveChanges returns the number of rows written, so only a count above zero
                    // counts as success and updates the grid.
                    if (Apps.db.SaveChanges()>0)
                    {
                        // The deleted row's StepNodeID names its parent, which locates the Details
                        // collection holding the row shown in the grid.
                        var temp = list.FirstOrDefault(s => s.ID == model.StepNodeID).Details.FirstOrDefault(s => s.ID == ID);
                        list.FirstOrDefault(s => s.ID == model.StepNodeID).Details.Remove(temp);
                        Apps.Alert("删除成功！");
                    }
                    else
                    {
                        Apps.Alert("删除失败！");
                    }
                }
            });
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A fresh collection is built on every load, so the grid always reflects the database
            // at that moment.
            list = new ObservableCollection<MView_ProductionType>();
            var NS_StepType_list = new ObservableCollection<NS_StepType>(Apps.db.NS_StepType.ToArray());
            // StepNodeID 0 marks a top-level category. For example, a row with ID 3 and StepNodeID
            // 0 is a parent, and a row with StepNodeID 3 is listed under it.
            var list_head = NS_StepType_list.Where(s => s.StepNodeID == 0);
            foreach (var temp in list_head)
            {
                var list_child = new ObservableCollection<NS_StepType>(NS_StepType_list.Where(s => s.StepNodeID == temp.ID));
                list.Add(new MView_ProductionType()
                {
                    ID = temp.ID,
                    StepName = temp.StepName,
                    Details = list_child,
                });
            }
            GridView.ItemsSource = list;

        }

        private void RadWindow_Loaded_1(object sender, RoutedEventArgs e)
        {
        }
    }
}
