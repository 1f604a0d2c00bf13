/*
 * Holds one third-party provider row: its code, enabled flag, app ID and key, plus the token
 * fields that UI.ThreeLogin fills in. After a token is taken over, expires_in holds an absolute
 * expiry time as text rather than a number of seconds.
 */
namespace WebLogin.Model
{
    /// <summary>
    /// 第三方登录设置（All_UserThreeLogin）
    /// </summary>
    public class ThreeLogin
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        /// <summary>QQ/Sina</summary>
        public string Code { get; set; } = "";
        public string IsOpen { get; set; } = "";
        /// <summary>应用ID</summary>
        public string OpenID { get; set; } = "";
        /// <summary>应用密钥</summary>
        public string OpenKey { get; set; } = "";
        public string access_token { get; set; } = "";
        public string expires_in { get; set; } = "";
        public string refresh_token { get; set; } = "";
    }
}
