/*
 * Creates a new, unreleased order from a parent step type, a sub-type, a quantity and an order
 * number. Loading fills the parent combo with top-level types, and selecting a parent stores its
 * ID and name and loads its sub-types into the second combo. The add handler reads the chosen
 * sub-type, checks the inputs, rejects a duplicate order number and inserts the order through
 * Apps.db. The fields carry the chosen types between these handlers, so a parent must be picked
 * before a sub-type and before adding.
 */
using NorthStar_DoMain.Data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinOrderAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinOrderAdd : RadWindow
    {
        /// <summary>
        /// TypeID and TypeName are set when a parent is selected; StepNodeID and StepNodeName are
        /// set by the add handler from the chosen sub-type.
        /// </summary>
        int TypeID, StepNodeID;
        string TypeName, StepNodeName;

        public WinOrderAdd()
        {
            InitializeComponent();
        }
        /// <summary>查询父级
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 查询父级
            cb_StepTypeID.ItemsSource = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToList();
            // Shows the current time as the add date.
            tb_AddDate.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            if (cb_StepNodeID.SelectedItem != null)
            {
                var model = (NS_StepType)cb_StepNodeID.SelectedItem;
                StepNodeID = model.ID;
                StepNodeName = model.StepName;
            }


            // A sub-type must be picked from the list; typed text alone selects nothing.
            if (cb_StepNodeID.SelectedItem == null)
            {
                Apps.Alert("子类别不允许为空！");
                return;
            }
            else if (tb_Quantity.Text == "" || tb_Quantity.Text == "0")
            {
                Apps.Alert("订单数量不能为空或者0！");
                return;
            }
            // Text that is not a whole number, such as "abc", stops here before anything is
            // written.
            if (!int.TryParse(tb_Quantity.Text, out int quantity))
            {
                Apps.Alert("请输入正确的订单数量！");
                return;
            }
            // An order number of "0" is treated the same as an empty one.
            if (tb_OrderNo.Text == "" || tb_OrderNo.Text == "0")
            {
                Apps.Alert("订单编号不能为空！");
                return;
            }

            // Counts existing orders with this number; any match means a duplicate and leads to
            // the alert in the else branch.
            int i = Apps.db.NS_Orders.Where(s => s.OrderNo == tb_OrderNo.Text).Count();
            if (i == 0)
            {
                // The new order starts with RemainingQty equal to Quantity and ProducedQty at 0,
                // so a quantity of 50 gives 50 remaining, and it stays unreleased until it is
                // dispatched.
                Apps.db.NS_Orders.Add(new NS_Orders()
                {
                    CreateDate = DateTime.Now,
                    OrderNo = tb_OrderNo.Text,
                    OrderReleaesStatus = false,
                    ProducedQty = 0,
                    Quantity = quantity,
                    RemainingQty = quantity,
                    StepNodeID = StepNodeID,
                    StepTypeID = TypeID, 
                    StepNodeName = StepNodeName, 
                    StepTypeName = TypeName
                });

                // The success alert appears only when SaveChanges reports at least one written
                // row.
                if (Apps.db.SaveChanges() > 0)
                    Apps.Alert("订单新增成功！");
            }
            else
                Apps.Alert("已存在当前订单！");
        }

       
        private void cb_StepTypeID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_StepTypeID.SelectedItem != null)
            {
                var model = (NS_StepType)cb_StepTypeID.SelectedItem;
                TypeID = model.ID;
                TypeName = model.StepName;
                // Sub-types are the step types whose StepNodeID equals the parent's ID; top-level
                // types have StepNodeID 0.
                var list = Apps.db.NS_StepType.Where(s => s.StepNodeID == model.ID).ToArray();
                // Clears the child search text; the new list leaves no sub-type selected, so one
                // left over from the previous parent fails the check before adding.
                cb_StepNodeID.SearchText = "";
                cb_StepNodeID.ItemsSource = list;
            }
        }
    }
}
