/*
 * Holds the signed-in member's data kept in the session, including the member's rank and that
 * rank's menu permissions, which ReadMenu uses to build the menu. It is Serializable, as are the
 * UserRank and RankJurisdiction types it contains, and each of its strings starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace WebLogin.Model
{
    /// <summary>
    /// 登录信息（Session["UserInfo"]）
    /// </summary>
    [Serializable]
    public class Login
    {
        public string UserID { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Name { get; set; } = "";
        public string UserEmail { get; set; } = "";
        public string UserFaceUrl { get; set; } = "";
        public string UserPassWord { get; set; } = "";
        public string UserType { get; set; } = "";
        public UserRank UserRank { get; set; } = new UserRank();
        /// <summary>等级的菜单权限</summary>
        public List<RankJurisdiction> UserMenu { get; set; } = new List<RankJurisdiction>();
        /// <summary>是否第三方登录</summary>
        public bool UserThree { get; set; }
    }
}
