/*
 * Maps one row of the NS_Account table: an employee's AccountNo, login name, password, kind and
 * creation time.
 */
using System;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 员工账户
    /// </summary>
    public partial class NS_Account
    {
        public int ID { get; set; }
        public int AccountNo { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int UserKind { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
