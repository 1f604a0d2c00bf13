/*
 * Links a member rank to one menu item through menuID, which ReadMenu and View compare with menu
 * IDs. It is Serializable because Login holds a list of it.
 */
using System;

namespace WebLogin.Model
{
    /// <summary>
    /// 等级菜单权限（All_RankJurisdiction）
    /// </summary>
    [Serializable]
    public class RankJurisdiction
    {
        public string id { get; set; } = "";
        public string userRankID { get; set; } = "";
        public string menuID { get; set; } = "";
        public string UserType { get; set; } = "";
        public string url { get; set; } = "";
    }
}
