/*
 * Holds one member row, with every field kept as a string, so Status and UserSex are compared as
 * text such as "1". For third-party sign-in, UI.ThreeLogin sets UserName to the provider code plus
 * the openid, sets ThreeLogin to the code and UserPassword to a derived hash, and leaves
 * AccessToken empty.
 */
namespace WebLogin.Model
{
    /// <summary>
    /// 会员（All_Users）
    /// </summary>
    public class User
    {
        public string UserID { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Name { get; set; } = "";
        public string UserEmail { get; set; } = "";
        public string UserPassword { get; set; } = "";
        public string UserFaceUrl { get; set; } = "";
        public string RegisterIP { get; set; } = "";
        public string RegisterTime { get; set; } = "";
        public string LoginTime { get; set; } = "";
        public string LoginIP { get; set; } = "";
        /// <summary>0待邮件激活 1正常 2待审核 3锁定</summary>
        public string Status { get; set; } = "";
        /// <summary>1男 2女</summary>
        public string UserSex { get; set; } = "";
        public string UserType { get; set; } = "";
        /// <summary>会员等级ID</summary>
        public string UserRank { get; set; } = "";
        public string PassCode { get; set; } = "";
        public string EmailCode { get; set; } = "";
        /// <summary>第三方登录代码（QQ/Sina），空为本站注册</summary>
        public string ThreeLogin { get; set; } = "";
        public string OpenID { get; set; } = "";
        public string AccessToken { get; set; } = "";
    }
}
