/*
 * Edits one existing step and writes the change back to the caller's collection. The load handler
 * fills the type combo and the form from the given step. The button loads the stored step by ID,
 * overwrites its fields from the form, and saves. On success it rebuilds the shared collection so
 * that the edited step is last, then closes the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NorthStar_DoMain.Data;

namespace WPF_Scan_Telerik {
    /// <summary>
    /// WinProductionProcessEdit.xaml 的交互逻辑
    /// </summary>
    public partial class WinProductionProcessEdit : Telerik.Windows.Controls.RadWindow {
        private int TypeID;
        private string TypeName;
        private NS_Step Model;
        /// <summary>
        /// The collection is owned by the caller and updated in place, so the caller's bound view
        /// changes without reloading.
        /// </summary>
        ObservableCollection<NS_Step> List;


        public WinProductionProcessEdit(NS_Step model, ObservableCollection<NS_Step> list) {
            this.Model = model;
            List = list;
            InitializeComponent();

        }
        private void RadButton_Click(object sender, RoutedEventArgs e) {
            List.Remove(Model);
            // The stored row is fetched by ID, and these field changes are what SaveChanges
            // writes.
            NS_Step NewModel = Apps.db.NS_Step.Where(s => s.ID == Model.ID).FirstOrDefault();


            NewModel.StepID = Convert.ToInt32(tb_StepID.Value);

            // CreateDate is reset to the current time on every edit.
            NewModel.CreateDate = DateTime.Now;
            NewModel.IsBatch = cb_IsBatch.IsChecked.Value;
            NewModel.IsCheckProcess = cb_IsCheckProcess.IsChecked.Value;
            NewModel.IsConcurrency = cb_IsConcurrency.IsChecked.Value;
            NewModel.IsTransport = false;
            NewModel.StepName = tb_StepName.Text;
            NewModel.StepTime = Convert.ToInt32(tb_StepTime.Value);
            // The type comes from the combo, which may differ from the step's original type.
            NewModel.StepTypeID = TypeID;
            NewModel.StepTypeName = TypeName;

            if (Apps.db.SaveChanges() > 0) {
                // The collection is copied, cleared and refilled, and then NewModel is appended at
                // the end.
                NS_Step[] steps = new NS_Step[List.Count];
                List.Remove(Model);
                List.CopyTo(steps, 0);
                List.Clear();
                foreach (var item in steps) {
                    List.Add(item);
                }
                List.Add(NewModel);
                Apps.Alert("修改成功！");
                this.Close();
            } else
                Apps.Alert("添加失败，请重试！");
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e) {
            var list = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToArray();
            cb_SelectType.ItemsSource = list;

            tb_StepID.Value = Model.StepID;
            cb_IsBatch.IsChecked = Model.IsBatch;
            cb_IsCheckProcess.IsChecked = Model.IsCheckProcess;
            cb_IsConcurrency.IsChecked = Model.IsConcurrency;
            tb_AddDate.Text = DateTime.Now.ToString();
            tb_StepName.Text = Model.StepName.ToString();
            tb_StepTime.Value = Model.StepTime;
            // Setting SelectedItem raises the selection handler, which fills TypeID and TypeName
            // before any save.
            cb_SelectType.SelectedItem = list.FirstOrDefault(s => s.ID == Model.StepTypeID);
        }

        private void cb_SelectType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var model = (NS_StepType)cb_SelectType.SelectedItem;
            TypeID = model.ID;
            TypeName = model.StepName;
        }
    }
}
