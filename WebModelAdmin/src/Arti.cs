namespace Web.Model.Admin
{
	#region 3、[内容表模型]
	/// <summary>内容表模型
    /// 若<功能>改动时请修改此文件<功能>代码
    /// </summary>
    public partial class Arti
    {
        /// <summary>
        /// A new article starts enabled, but not created, audited or deleted. Every string field
        /// starts empty rather than null.
        /// </summary>
        public Arti() { }

        /// <summary>栏目ID
        /// </summary>
        public string ClassID = "";

        /// <summary>文章ID
        /// </summary>
        public string ArtiID = "";

        /// <summary>添加人
        /// </summary>
        public string AddUser = "";

        /// <summary>标题
        /// </summary>
        public string Title = "";

        /// <summary>审核值
        /// </summary>
        public string AuditValue = "";

        /// <summary>是否启用
        /// </summary>
        public bool IsStatus = true;

        /// <summary>是否生成
        /// </summary>
        public bool IsCreate = false;

        /// <summary>是否审核
        /// </summary>	
        public bool IsAudit = false;

        /// <summary>是否删除
        /// </summary>
        public bool IsDel = false;

        /// <summary>链接地址
        /// </summary>
        public string Url = "";

        public string TemPlate = "";

        /// <summary>
        /// Domain ID, name and path all start empty. Unlike Category's DoMainId, the ID here has no
        /// "0" default.
        /// </summary>
        public string DoMainID = "";
        public string DoMainName = "";
        public string DoMainPath = "";
    }
        #endregion
}
