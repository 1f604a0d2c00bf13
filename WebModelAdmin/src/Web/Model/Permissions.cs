namespace Web.Model
{
    /// <summary>
    /// 权限情况
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// 超级管理员
        /// </summary>
        private bool superadmin = false;

        /// <summary>
        /// 添加是否通过
        /// </summary>
        public bool IsAdd = false;
        /// <summary>
        /// 修改是否通过
        /// </summary>
        public bool IsModi = false;
        /// <summary>
        /// 删除是否通过
        /// </summary>
        public bool IsDel = false;
        /// <summary>
        /// 操作是否通过
        /// </summary>
        public bool IsOperate = false;
        /// <summary>
        /// 审核是否通过
        /// </summary>
        public bool IsAudit = false;
        /// <summary>
        /// 是否更新
        /// </summary>
        public bool IsLayout = false;

        /// <summary>
        /// 是否排序
        /// </summary>
        public bool IsOrder = false;

        /// <summary>
        /// 超级管理员
        /// </summary>
        public bool SuperAdmin
        {
            // Every permission flag starts false, so a new Permissions grants nothing until it is
            // set. SuperAdmin is a separate flag, and setting it does not change IsAdd, IsModi or
            // the others, so any superadmin override must be applied by the caller.
            set { superadmin = value; }
            get { return superadmin; }
        }



        /// <summary>
        /// 用户ID
        /// </summary>
        private string userid = "";
        /// <summary>
        /// 用户名
        /// </summary>
        private string username = "";
        /// <summary>
        /// 用户角色ID
        /// </summary>
        private string userroles = "";
        /// <summary>
        /// 角色组ID
        /// </summary>
        private string groupid = "";

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            // The identity fields start as empty strings. UserRoles and GroupID are kept as single
            // strings, and nothing here splits or parses them.
            set { userid = value; }
            get { return userid; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            set { username = value; }
            get { return username; }
        }

        /// <summary>
        /// 用户角色ID
        /// </summary>
        public string UserRoles
        {
            set { userroles = value; }
            get { return userroles; }
        }

        /// <summary>
        /// 角色组
        /// </summary>
        public string GroupID
        {
            set { groupid = value; }
            get { return groupid; }
        }
    }
}
