/*
 * Dialog that adds a step permission to a device through two cascading combos. The first lists
 * NS_StepType rows with StepNodeID 0; the second lists the NS_Step rows of the chosen type. The
 * selection handlers cache IDs and names in fields, and the click handler builds an
 * NS_DevicePermission from them. It skips the insert when the same device, type and step already
 * exist. When opened with a device number, the number box is locked and the new row is appended to
 * the caller's list.
 */
using NorthStar_DoMain.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// WinDeviceAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinDeviceAdd
    {
        /// <summary>
        /// Null after the parameterless constructor; in that case nothing is appended after a save.
        /// </summary>
        ObservableCollection<NS_DevicePermission> list;
        int TypeID;
        int StepNodeID;
        /// <summary>
        /// Zero means no preset device. The click handler overwrites it through TryParse.
        /// </summary>
        int DeviceNo;
        string TypeName;
        string StepNodeName;
        public WinDeviceAdd(int deviceNo,ObservableCollection<NS_DevicePermission> List)
        {
            list = List;
            this.DeviceNo = deviceNo;
            InitializeComponent();

        }
        
        public WinDeviceAdd()
        {
            InitializeComponent();
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            cb_StepTypeID.ItemsSource = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToList();

            tb_AddDate.Text = DateTime.Now.ToString();//记录日期
            // Zero is treated as not preset, so device number 0 can never be locked in.
            if(DeviceNo!=0) {
                tb_OrderNo.IsReadOnly = true;
                tb_OrderNo.Text = DeviceNo.ToString();
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The out argument writes the DeviceNo field directly; a failed parse leaves it 0.
            if (!int.TryParse(tb_OrderNo.Text, out DeviceNo))
            {
                Apps.Alert("请输入正确的平板编号！");
                return;
            }
            if (cb_StepNodeID.SelectedItem == null)
            {
                Apps.Alert("请选择工序！");
                return;
            }
            // Uses the IDs cached by the last selections. Only the step combo is checked, because
            // it has no items until a type has been chosen.
            int sum = Apps.db.NS_DevicePermission.Where(s => s.DeviceNo == DeviceNo&&s.StepTypeID== TypeID&&s.StepID== StepNodeID).Count();
            if (sum == 0)
            {
               // Add returns the same entity instance. After SaveChanges it carries its
               // store-generated key, which the caller's list later uses for deletes by ID.
               var permission= Apps.db.NS_DevicePermission.Add(new NS_DevicePermission {DeviceNo=  DeviceNo, StepTypeID=TypeID,StepID= StepNodeID,StepName= StepNodeName,StepTypeName=TypeName });
                if (Apps.db.SaveChanges() > 0)
                {
                    if(list!=null)
                    list.Add(permission);
                    Apps.Alert("平板工序添加成功！");
                }
            }
            else
                Apps.Alert("添加失败，平板已存在当前工序！");
        }

        private void cb_StepNodeID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_StepNodeID.SelectedItem != null)
            {
                var model = (NS_Step)cb_StepNodeID.SelectedItem;
                this.StepNodeID = model.StepID;
                StepNodeName = model.StepName;
            }
        }

        private void cb_StepTypeID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_StepTypeID.SelectedItem != null)
            {
                var model = (NS_StepType)cb_StepTypeID.SelectedItem;
                this.TypeID = model.ID;
                this.TypeName = model.StepName;

                // Clearing SelectedIndex raises SelectionChanged with a null item, which the step
                // handler ignores. Until a new step is picked, the cached step ID and name keep
                // their old values.
                var list = Apps.db.NS_Step.Where(s => s.StepTypeID == model.ID).ToArray();
                cb_StepNodeID.SelectedIndex = -1;
                cb_StepNodeID.ItemsSource = list;
            }
        }
    }
}
