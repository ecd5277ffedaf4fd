/*
 * Plain data holder for one device. It carries the device number, production date, a power flag,
 * three temperature readings and the last heartbeat time. It has no behaviour. The power flag is a
 * bool, so the 0 (off) and 1 (on) in its comment correspond to false and true.
 */
using System;

namespace WPF_OSPlatform_Telerik.Model
{
    public class DeviceInfo
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceNo { get; set; }
        /// <summary>
        /// 出厂时间
        /// </summary>
        public DateTime ProductionDate { get; set; }
        /// <summary>
        /// 开机状态 （0：关机；1：开机）
        /// </summary>
        public bool DeviceSatus { get; set; }
        /// <summary>
        /// 前盖温度
        /// </summary>
        public double QGTemperature { get; set; }
        /// <summary>
        /// 机箱温度
        /// </summary>
        public double JJTemperature { get; set; }
        /// <summary>
        /// 主板温度
        /// </summary>
        public double ZZTemperature { get; set; }
        /// <summary>
        /// 心跳时间
        /// </summary>
        public DateTime HeartTime { get; set; }
    }
}
