/*
 * Maps NS_Barcode, which ties each barcode to an order and a step type.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 订单的条码
    /// </summary>
    public partial class NS_Barcode
    {
        public int ID { get; set; }
        public string Barcode { get; set; }
        public string OrderNo { get; set; }
        public int StepTypeID { get; set; }
        /// <summary>
        /// Stays null while the barcode is in production; the work-in-progress window picks out
        /// exactly the null ones.
        /// </summary>
        public DateTime? ProductionEndDate { get; set; }
    }
}
