/*
 * Holds the member registration settings, all as strings with empty defaults, so numeric settings
 * such as EmailTime and IpTime must be parsed by whatever reads them. EmailContent and PassContent
 * are message templates; the bracketed placeholders each one uses are listed on it.
 */
namespace WebLogin.Model
{
    /// <summary>
    /// 会员注册设置（All_UserSetup）
    /// </summary>
    public class Setup
    {
        public string IsReg { get; set; } = "";
        public string StopReg { get; set; } = "";
        public string RegMessage { get; set; } = "";
        public string IsEmail { get; set; } = "";
        /// <summary>激活邮件有效小时</summary>
        public string EmailTime { get; set; } = "";
        /// <summary>[#UserName#] [#Time#] [#LinkUrl#]</summary>
        public string EmailContent { get; set; } = "";
        /// <summary>[#UserName#] [#LinkUrl#]</summary>
        public string PassContent { get; set; } = "";
        /// <summary>同一IP注册间隔分钟</summary>
        public string IpTime { get; set; } = "";
        public string IsOpenLoginCode { get; set; } = "";
        public string IsUserType { get; set; } = "";
    }
}
