/*
 * Adds one permission row, linking an account to a step type and a step, and mirrors it into the
 * account row it was given. Loading fills the type list with root step types. Picking a type
 * reloads the step list, and picking a step records its ID and name. The add button checks for an
 * existing (account, type, step) row, inserts through Apps.db, then appends a hand-built view row
 * to the passed-in Details, which the owning grid displays.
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
    /// WinPermissionAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinPermissionAdd : RadWindow
    {
        private MView_AccountParent view_AccountParent;
        /// <summary>
        /// TypeID and StepID stay 0 until the combo boxes raise their selection events. The names
        /// are kept only for the view row built after a save.
        /// </summary>
        private int TypeID = 0;
        private int StepID = 0;
        private string TypeName;
        private string StepName;
        public WinPermissionAdd(MView_AccountParent View_AccountParent)
        {
            view_AccountParent = View_AccountParent;
            InitializeComponent();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // A new type reloads the step list and clears its selection, so a step of the previous
            // type is never paired with it.
            if (cb_SelectStep.SelectedItem == null)
            {
                Apps.Alert("请选择工序！");
                return;
            }
            // A count of zero for this (account, type, step) key is the only case that inserts.
            // Otherwise it reports that the permission already exists.
            int i = Apps.db.NS_AccountParent.Where(s => s.AccountNo == view_AccountParent.AccountNo && s.StepStypeID == TypeID && s.StepID == StepID).Count();
            if (i == 0)
            {
                NS_AccountParent model = Apps.db.NS_AccountParent.Add(new NS_AccountParent()
                {
                    StepStypeID = TypeID,
                    StepID = StepID,
                    AccountNo = view_AccountParent.AccountNo,
                    AddTime = DateTime.Now
                });
                // model.ID is read only after SaveChanges, so the view row carries the key as
                // saved.
                if (Apps.db.SaveChanges() > 0)
                {
                    // Built by hand instead of re-read from the view. Its AddTime is a fresh
                    // DateTime.Now, so it can differ slightly from the stored one.
                    NorthStar_DoMain.Data.View_AccountParent view = new NorthStar_DoMain.Data.View_AccountParent
                    {
                        ID = model.ID,
                        AccountNo = view_AccountParent.AccountNo,
                        AddTime = DateTime.Now,
                        StepID = StepID,
                        StepStypeID = TypeID,
                        UserName = view_AccountParent.UserName,
                        StepName = StepName,
                        TypeName = TypeName
                    };
                    view_AccountParent.Details.Add(view);
                    Apps.Alert("添加成功！");
                }
                else Apps.Alert("添加失败！");
            }
            else Apps.Alert("添加失败，已存在当前权限！");
        }

        private void cb_SelectType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NS_StepType model = (NS_StepType)cb_SelectType.SelectedItem;
            TypeID = model.ID;
            TypeName = model.StepName;
            // Only steps whose StepTypeID matches the chosen type are offered.
            var list = Apps.db.NS_Step.Where(s => s.StepTypeID == model.ID).ToArray();
            cb_SelectStep.ItemsSource = list;
        }

        private void cb_SelectStep_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem can be null after the step list is replaced. The earlier StepID is then
            // left unchanged, but the add button refuses to proceed while no step is selected.
            if (cb_SelectStep.SelectedItem != null)
            {
                NS_Step model = (NS_Step)cb_SelectStep.SelectedItem;
                StepID = model.StepID;
                StepName = model.StepName;
            }
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Header = "添加[" + view_AccountParent.UserName + "]子类别";
            tb_AccountNo.Text = view_AccountParent.AccountNo.ToString();
            tb_UserName.Text = view_AccountParent.UserName;
            tb_AddDate.Text = DateTime.Now.ToString();
            // Only step types with StepNodeID 0 are offered as choices.
            cb_SelectType.ItemsSource = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToList();
        }
    }
}
