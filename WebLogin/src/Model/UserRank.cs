/*
 * Holds one member rank; it is Serializable because Login, kept in the session, embeds it.
 */
using System;

namespace WebLogin.Model
{
    /// <summary>
    /// 会员等级（All_UserRank）
    /// </summary>
    [Serializable]
    public class UserRank
    {
        public string id { get; set; } = "";
        public string rankName { get; set; } = "";
        public string rankPic { get; set; } = "";
        public string isDef { get; set; } = "";
    }
}
