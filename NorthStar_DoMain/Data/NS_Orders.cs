/*
 * Maps NS_Orders: an order's number, step type and node, its quantities and its release status.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 订单
    /// </summary>
    public partial class NS_Orders
    {
        public int ID { get; set; }
        public string OrderNo { get; set; }
        public int StepTypeID { get; set; }
        public string StepTypeName { get; set; }
        public int StepNodeID { get; set; }
        public string StepNodeName { get; set; }
        /// <summary>
        /// Quantity, ProducedQty and RemainingQty are all stored separately; nothing here keeps
        /// RemainingQty equal to Quantity minus ProducedQty.
        /// </summary>
        public int Quantity { get; set; }
        public int ProducedQty { get; set; }
        public int RemainingQty { get; set; }
        public bool OrderReleaesStatus { get; set; }
        public DateTime? OrderStartDate { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
