/*
 * Adds a production step to a top-level step type and records it against barcodes already in
 * production. The load handler fills the type combo. When the window was given a non-empty step
 * list, it also locks the combo to that list's type. The selection handler stores the chosen type,
 * and the button uses it. If the entered number is free, the button saves the new step along with
 * one operate record per unfinished barcode of that type. If the number is taken, it asks to
 * renumber the later steps and their linked records upward, then calls itself again to insert.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NorthStar_DoMain.Data;

namespace WPF_Scan_Telerik {
    /// <summary>
    /// WinProductionProcessAdd.xaml 的交互逻辑
    /// </summary>
    public partial class WinProductionProcessAdd : Telerik.Windows.Controls.RadWindow {
        /// <summary>
        /// Steps of the type being edited; when non-empty its first item fixes the type and the
        /// combo is locked. Only the second constructor sets it, and a successful add appends to
        /// it when it is set.
        /// </summary>
        ObservableCollection<NS_Step> SelectList;

        public WinProductionProcessAdd() {
            InitializeComponent();
        }

        public WinProductionProcessAdd(ObservableCollection<NS_Step> selectList) {
            SelectList = selectList;
            InitializeComponent();
        }
        /// <summary>
        /// Both are set only by the selection handler; a TypeID of 0 means no type has been chosen
        /// yet.
        /// </summary>
        int TypeID;
        string TypeName;
        private void RadButton_Click(object sender, RoutedEventArgs e) {
            //获取录入的id
            var id = Convert.ToInt32(tb_StepID.Value);
            if (TypeID != 0) {
                //获取所有工序步骤序号
                int Count = Apps.db.NS_Step.Where(s => s.StepTypeID == TypeID && s.StepID == id).Count();

                if (Count == 0) {
                    //查询影响条码记录
                    var list = Apps.db.NS_Barcode.Where(s => s.ProductionEndDate == null && s.StepTypeID == TypeID).ToList();
                    if (list.Count > 0) {
                        list.ForEach(model => {
                            NS_Operate mo = new NS_Operate();
                            //根据id后一道工序查
                            var modelNs_Operate = Apps.db.NS_Operate.Where(s => s.Barcode == model.Barcode && s.StepTypeID == TypeID && s.StepID == id + 1).FirstOrDefault();
                            // If the barcode has already finished the step right after the new one
                            // (id + 1), the new step is stamped as started and ended now. For
                            // example, when inserting step 3 and the barcode's step 4 has an end
                            // date, the barcode gets a completed step 3. Otherwise the record is
                            // added without dates.
                            if (modelNs_Operate != null && modelNs_Operate.OperateEndDate.HasValue) {
                                mo.Barcode = model.Barcode;
                                mo.StepTypeID = TypeID;
                                mo.StepID = id;
                                mo.StepTypeName = TypeName;
                                mo.StepName = tb_StepName.Text;
                                mo.OperateStartDate = DateTime.Now;
                                mo.OperateEndDate = mo.OperateStartDate;
                                mo.OperateUser = "00000";
                                mo.IsUpdateOrder = false;
                                mo.GroupStepTime = 0;
                                mo.IsCheckBefore = cb_IsCheckProcess.IsChecked.Value;
                            } else {
                                mo.Barcode = model.Barcode;
                                mo.StepTypeID = TypeID;
                                mo.StepID = id;
                                mo.StepTypeName = TypeName;
                                mo.StepName = tb_StepName.Text;
                                mo.IsUpdateOrder = false;
                                mo.GroupStepTime = 0;
                                mo.IsCheckBefore = cb_IsCheckProcess.IsChecked.Value;
                            }
                            // The record is only added here; the SaveChanges call below commits it
                            // together with the new step.
                            Apps.db.NS_Operate.Add(mo);
                        });
                    }

                    NS_Step NewModel = new NS_Step() {
                        StepID = id,
                        CreateDate = DateTime.Now,
                        IsBatch = cb_IsBatch.IsChecked.Value,
                        IsCheckProcess = cb_IsCheckProcess.IsChecked.Value,
                        IsConcurrency = cb_IsConcurrency.IsChecked.Value,
                        IsTransport = false,
                        StepName = tb_StepName.Text,
                        StepTime = Convert.ToInt32(tb_StepTime.Value),
                        StepTypeID = TypeID,
                        StepTypeName = TypeName,

                    };
                    Apps.db.NS_Step.Add(NewModel);
                    // The new step and all the operate records added above are saved by this
                    // single call.
                    if (Apps.db.SaveChanges() > 0) {
                        // The caller's collection is updated only after the save succeeds, so its
                        // list shows the new step without reloading.
                        if (SelectList != null)
                            SelectList.Add(NewModel);
                        Apps.Alert("添加成功！");
                        // Advancing the number lets consecutive adds run 5, 6, 7 without retyping
                        // it.
                        tb_StepID.Value = tb_StepID.Value + 1;
                    } else
                        Apps.Alert("添加失败，请重试！");
                } else {
                    Apps.Confirm("当前工序编号已存在？\r\n 你是否要插入此工序编号?", () => {
                        // Every step numbered at or above id moves up by one, together with its
                        // account parent, device permission, operate, error and info rows that
                        // match its old number. For example, inserting at 3 when steps 3, 4 and 5
                        // exist makes them 4, 5 and 6, which frees 3.
                        var list = Apps.db.NS_Step.Where(s => s.StepTypeID == TypeID && s.StepID >= id).ToList();
                        list.ForEach(model => {
                            //绑定档案
                            var listNs_AccountParent = Apps.db.NS_AccountParent.Where(s => s.StepStypeID == model.StepTypeID && s.StepID == model.StepID).ToList();
                            listNs_AccountParent.ForEach(ap => {
                                ap.StepID = model.StepID + 1;
                            });
                            var listNs_DevicePermission = Apps.db.NS_DevicePermission.Where(s => s.StepTypeID == model.StepTypeID && s.StepID == model.StepID).ToList();
                            listNs_DevicePermission.ForEach(dp => {
                                dp.StepID = model.StepID + 1;
                            });
                            var listNs_Operate = Apps.db.NS_Operate.Where(s => s.StepTypeID == model.StepTypeID && s.StepID == model.StepID).ToList();
                            listNs_Operate.ForEach(op => { op.StepID = model.StepID + 1; });
                            var listNs_Error = Apps.db.NS_Error.Where(s => s.ErrorStepTypeID == model.StepTypeID && s.ErrorStepID == model.StepID).ToList();
                            listNs_Error.ForEach(op => { op.ErrorStepID = model.StepID + 1; });
                            var listNs_Info = Apps.db.NS_Info.Where(s => s.StepTypeID == model.StepTypeID && s.StepID == model.StepID).ToList();
                            listNs_Info.ForEach(op => { op.StepID = model.StepID + 1; });
                            // The step's own number is bumped last because the queries above
                            // filter on model.StepID and still need its old value.
                            model.StepID = model.StepID + 1;
                        });
                        if (Apps.db.SaveChanges() > 0) {
                            // Once the shift is saved the number is free, so the repeated click
                            // takes the Count == 0 path and inserts the step.
                            RadButton_Click(sender, e);
                        } else
                            Apps.Alert("添加失败，程序异常，请联系管理员！");
                    });

                }
            } else
                Apps.Alert("请选择型号类别！");

        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e) {
            // Only step types with StepNodeID 0 are offered.
            var list = Apps.db.NS_StepType.Where(s => s.StepNodeID == 0).ToArray();
            cb_SelectType.ItemsSource = list;
            tb_AddDate.Text = DateTime.Now.ToString();
            if (SelectList != null && SelectList.Count != 0) {
                // The type of the list's first step is preselected and the combo is disabled, so
                // new steps join the type being edited.
                cb_SelectType.SelectedItem = list.Where(s => s.ID == SelectList.First().StepTypeID).FirstOrDefault();
                cb_SelectType.IsEnabled = false;
            }
            else
                cb_SelectType.IsEnabled = true;
        }

        private void cb_SelectType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var model = (NS_StepType)cb_SelectType.SelectedItem;
            // TypeName comes from the type's StepName, and it is copied onto each new step and
            // operate record.
            TypeID = model.ID;
            TypeName = model.StepName;
        }
    }
}
