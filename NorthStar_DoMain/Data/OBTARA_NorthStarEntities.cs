/*
 * An Entity Framework 6 context over an existing database that exposes each table and view as a
 * DbSet, whose rows map to the class of the same name.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace NorthStar_DoMain.Data
{
    /// <summary>
    /// 生产扫描数据库：连接字符串 OBTARA_NorthStarEntities，库表由 NorthStar_DoMain.sql 创建
    /// </summary>
    public partial class OBTARA_NorthStarEntities : DbContext
    {
        /// <summary>
        /// A static constructor runs once, before the first context is built, so every instance
        /// gets the null initializer. With it, EF neither creates nor checks the schema, so a class
        /// that disagrees with its table fails only when it is queried.
        /// </summary>
        static OBTARA_NorthStarEntities()
        {
            // 数据库已存在，不由模型创建或迁移
            Database.SetInitializer<OBTARA_NorthStarEntities>(null);
        }

        /// <summary>
        /// The name= form makes EF read the connection string from the application config and throw
        /// if no entry has that name.
        /// </summary>
        public OBTARA_NorthStarEntities()
            : base("name=OBTARA_NorthStarEntities")
        {
        }

        /// <summary>
        /// Without this, EF would pluralize and look for tables such as NS_Accounts.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // 表名与类名相同
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public virtual DbSet<NS_Account> NS_Account { get; set; }
        public virtual DbSet<NS_AccountParent> NS_AccountParent { get; set; }
        public virtual DbSet<NS_Step> NS_Step { get; set; }
        public virtual DbSet<NS_StepType> NS_StepType { get; set; }
        public virtual DbSet<NS_DevicePermission> NS_DevicePermission { get; set; }
        public virtual DbSet<NS_Device> NS_Device { get; set; }
        public virtual DbSet<NS_Orders> NS_Orders { get; set; }
        public virtual DbSet<NS_Barcode> NS_Barcode { get; set; }
        public virtual DbSet<NS_Operate> NS_Operate { get; set; }
        public virtual DbSet<NS_Error> NS_Error { get; set; }
        public virtual DbSet<NS_Info> NS_Info { get; set; }
        /// <summary>
        /// The views are mapped like tables, and EF keys each one by its ID property, so rows that
        /// share an ID come back as the same object.
        /// </summary>
        public virtual DbSet<View_Remaining> View_Remaining { get; set; }
        public virtual DbSet<View_Operate> View_Operate { get; set; }
        public virtual DbSet<View_AccountParent> View_AccountParent { get; set; }
    }
}
