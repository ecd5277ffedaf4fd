/*
 * Maps NS_Device: one tablet by DeviceNo, whether it is online, and the readings and flags it
 * reports.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 平板及其上报的状态
    /// </summary>
    public partial class NS_Device
    {
        public int ID { get; set; }
        public int DeviceNo { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Each reading is nullable, so a value the tablet has not reported stays null instead of
        /// reading as zero.
        /// </summary>
        public double? QGTemperature { get; set; }
        public double? ZZTemperature { get; set; }
        public double? JJTemperature { get; set; }
        public double? AirPressure { get; set; }
        public double? InternalTemperature { get; set; }
        public double? InternalHumidity { get; set; }
        public double? Focus { get; set; }
        public bool IsDrawer { get; set; }
        public bool IsFindAir { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
