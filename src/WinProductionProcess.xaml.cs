/*
 * Lists the production steps of a chosen step type and deletes a step while renumbering everything
 * after it. On load, the combo box gets the step types whose StepNodeID is 0. Choosing one stores
 * its ID and name in fields and loads its steps, ordered by StepID, into Selectlist, which backs
 * the grid. Deleting goes through the shared Apps.db context and saves once at the end. The add
 * and edit buttons open child windows that are handed Selectlist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using NorthStar_DoMain;
using NorthStar_DoMain.Data;
using Telerik.Windows.Controls;

namespace WPF_Scan_Telerik
{
    /// <summary>
    /// 产线工序
    /// </summary>
    public partial class WinProductionProcess : RadWindow
    {
        /// <summary>
        /// Null until a step type has been selected and its steps have loaded.
        /// </summary>
        private ObservableCollection<NS_Step> Selectlist = null;//当前查询的列表

        /// <summary>
        /// 0 means no type is selected yet; the add button checks for it.
        /// </summary>
        private int TypeID = 0;
        private string TypeName = "";

        /// <summary>
        /// 产线工序
        /// </summary>
        public WinProductionProcess()
        {
            InitializeComponent();
            gd_permission.Tag = Apps.Permission;
        }
        /// <summary>
        /// 初始化下拉选择
        /// </summary>
        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Only step types with StepNodeID 0 are offered in the combo box.
            var data = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToArray();
            cb_SelectType.ItemsSource = data;
        }
        /// <summary>
        /// 选择改变
        /// </summary>
        private void cb_SelectType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var Model = (NS_StepType)cb_SelectType.SelectedItem;
            TypeID = Model.ID;
            TypeName = Model.StepName;

            // The steps are queried off the UI thread through their own context, so Apps.db stays
            // on the UI thread, and the grid is only updated through the dispatcher.
            Apps.RunAsyncData(() => {
                NS_Step[] list;
                using (var db = new OBTARA_NorthStarEntities())
                    list = db.Set<NS_Step>().Where(s => s.StepTypeID == TypeID).OrderBy(s => s.StepID).ToArray();
                GridView.Dispatcher.BeginInvoke(new Action(() => {
                    // Each selection builds a new collection, so child windows opened earlier keep
                    // the previous instance.
                    Selectlist = new ObservableCollection<NS_Step>(list);
                    GridView.ItemsSource = Selectlist;
                }));
            });
        }

        /// <summary>
        /// 点中删除
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // The whole deletion runs inside the action passed to Apps.Confirm.
            Apps.Confirm("确定要删除流程吗？\r\n 注意：将删除[工序]、[流程记录]、[平板权限]", new Action(() =>
            {
                var button = (RadButton)sender;
                // The button's Uid holds the database ID of the step on its row.
                var id = Convert.ToInt32(button.Uid);
                var Model = Apps.db.NS_Step.FirstOrDefault(s => s.ID == id);

                // Remove only marks the step; nothing is written until SaveChanges at the end, so
                // every change below is saved together.
                Apps.db.NS_Step.Remove(Model);
                // Device permissions for the whole type are loaded now and filtered further down,
                // before the renumbering.
                var SelectDeviceList = Apps.db.NS_DevicePermission.Where(s => s.StepTypeID == Model.StepTypeID).ToList();
                //修改 
                List<NS_Step> stepList = Apps.db.NS_Step.Where(s => s.StepTypeID == Model.StepTypeID).OrderBy(s => s.StepID).ToList();
                // The query still reads the deleted row from the database, so it is taken out of
                // the in-memory list here.
                stepList.Remove(Model);
                List<NS_Step> newStepList = stepList.Where(s => s.StepID > Model.StepID).ToList();
                newStepList.ForEach(temp =>
                {
                    // Deleting step 3 of steps 1 to 5 turns steps 4 and 5 into 3 and 4.
                    temp.StepID -= 1;
                });

                // Operate records at the deleted step of this type.
                var operateList = Apps.db.NS_Operate.Where(s => s.StepTypeID == Model.StepTypeID && s.StepID == Model.StepID).ToList();
                if (operateList.Count != 0)
                    Apps.db.NS_Operate.RemoveRange(operateList);

                // For each barcode that had a record at the deleted step, that barcode's records
                // at later steps move down by one.
                operateList.ForEach(model =>
                {
                    var laterOperates = Apps.db.NS_Operate.Where(s => s.Barcode == model.Barcode && s.StepID > model.StepID).ToList();
                    laterOperates.Remove(model);
                    laterOperates.ForEach(laterOperate => { laterOperate.StepID = laterOperate.StepID - 1; });
                });
                var devicePermissions = Apps.db.NS_DevicePermission.Where(s => s.StepTypeID == Model.StepTypeID && s.StepID == Model.StepID);
                // Count() runs its own query before RemoveRange.
                if (devicePermissions.Count() != 0)
                    Apps.db.NS_DevicePermission.RemoveRange(devicePermissions);

                var parentlist = Apps.db.NS_AccountParent.Where(s => s.StepStypeID == Model.StepTypeID && s.StepID == Model.StepID);
                if (parentlist.Count() != 0)
                    Apps.db.NS_AccountParent.RemoveRange(parentlist);


                // Account-parent links to later steps move down by one to follow the renumbered
                // steps.
                var laterAccountParents = Apps.db.NS_AccountParent.Where(s => s.StepStypeID == Model.StepTypeID && s.StepID > Model.StepID).ToList();
                laterAccountParents.ForEach(model =>
                {
                    model.StepID = model.StepID - 1;
                });
                // Error and info rows for later steps shift down by one as well.
                Apps.db.NS_Error.Where(s => s.ErrorStepTypeID == Model.StepTypeID && s.ErrorStepID > Model.StepID).ToList().ForEach(model =>
                {
                    model.ErrorStepID = model.ErrorStepID - 1;
                });
                Apps.db.NS_Info.Where(s => s.StepTypeID == Model.StepTypeID && s.StepID > Model.StepID).ToList().ForEach(model =>
                {
                    model.StepID = model.StepID - 1;
                });



                var laterDevicePermissions = SelectDeviceList.Where(s => s.StepTypeID == Model.StepTypeID && s.StepID > Model.StepID).ToList();
                laterDevicePermissions.ForEach(dpmodel =>
                {
                    dpmodel.StepID = dpmodel.StepID - 1;
                    // stepList already holds the renumbered steps, so a permission moved from step
                    // 4 to step 3 takes the name of the step that used to be 4.
                    dpmodel.StepName = stepList.FirstOrDefault(s => s.StepID == dpmodel.StepID).StepName;
                });
                // The grid is updated only when SaveChanges reports written rows.
                if (Apps.db.SaveChanges() > 0)
                {
                    // Only the deleted row leaves the grid. The other rows came from the
                    // background query's context and keep their old StepID values, which is why
                    // the message asks for the window to be reopened.
                    var find = Selectlist.First(s => s.ID == id);
                    Selectlist.Remove(find);

                    Apps.Alert("流程 [" + Model.StepName + "] 删除成功。\r\n请重新打开窗口以便查看更新后的内容！");
                }
            }));
        }
        /// <summary>
        /// 添加
        /// </summary>
        private void RadButton_Click_1(object sender, RoutedEventArgs e)
        {
            if (TypeID != 0)
            {
                // The add window receives the collection shown in the grid.
                WinProductionProcessAdd win = new WinProductionProcessAdd(Selectlist);
                win.Owner = this;
                win.Show();
            }
            else
                Apps.Alert("请选择要添加的型号类别！");
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void RadButton_Click_2(object sender, RoutedEventArgs e)
        {
            if (GridView.SelectedItem != null)
            {
                // The edit window receives the selected step together with the grid's collection.
                WinProductionProcessEdit win = new WinProductionProcessEdit((NS_Step)GridView.SelectedItem, Selectlist);
                win.Owner = this;
                win.Show();
            }
            else
                Apps.Alert("请选择你要修改的工序！");
        }
    }
}
