/*
 * Data holder for a back-office user row covering identity, department links, password, email,
 * role list, lock state and login tracking. The counters and the lock flag are integers starting
 * at zero; everything else is a string starting empty, times included. An instance is either built
 * empty and filled property by property, or built in one go by the full constructor, whose
 * thirteen parameters follow the property order.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>后台用户(Manager_Users表)，RoleIDS为逗号分隔的角色ID
    /// </summary>
    public class Users
    {
        public Users() { }
        /// <summary>
        /// Copies each argument into the property of the same name with no checking or conversion,
        /// so every value must already be in the form the row stores.
        /// </summary>
        public Users(int UserID, string DepartmentID, string AdminDepartmentID, string UserName, string UserPass, string Email, string RoleIDS,
            int IsLock, int LoginTimes, string LastLoginTime, string LastLoginIP, string LastLoginOutTime, int LoginErrorTimes)
        {
            this.UserID = UserID; this.DepartmentID = DepartmentID; this.AdminDepartmentID = AdminDepartmentID; this.UserName = UserName;
            this.UserPass = UserPass; this.Email = Email; this.RoleIDS = RoleIDS; this.IsLock = IsLock; this.LoginTimes = LoginTimes;
            this.LastLoginTime = LastLoginTime; this.LastLoginIP = LastLoginIP; this.LastLoginOutTime = LastLoginOutTime; this.LoginErrorTimes = LoginErrorTimes;
        }
        public int UserID { get; set; }
        public string DepartmentID { get; set; } = "";
        public string AdminDepartmentID { get; set; } = "";
        public string UserName { get; set; } = "";
        public string UserPass { get; set; } = "";
        public string Email { get; set; } = "";
        public string RoleIDS { get; set; } = "";
        public int IsLock { get; set; }
        public int LoginTimes { get; set; }
        public string LastLoginTime { get; set; } = "";
        public string LastLoginIP { get; set; } = "";
        public string LastLoginOutTime { get; set; } = "";
        public int LoginErrorTimes { get; set; }
    }
}
