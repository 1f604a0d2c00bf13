/*
 * Loads the member rank by id (defaulting through IsZero) into Rank for the checkbox table. On
 * action=save, RankJurisdiction.Update gets only the rank id; no posted values are passed to it
 * here.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Rank
{
    /// <summary>
    /// 会员等级(id)可用的会员中心菜单：勾选表；action=save保存勾选的UserRankMenuID
    /// </summary>
    public partial class Jurisdiction : Web.UI.Permissions
    {
        protected WebLogin.Model.UserRank Rank;
        protected void Page_Load(object sender, EventArgs e)
        {
            Rank = new WebLogin.DAL.UserRank().Read(fun.IsZero(Fetch.getpost("id")));
            if (Rank.id.Length == 0)
            {
                Ami.Message(0, "错误：会员等级不存在。");
            }
            if (Fetch.getpost("action").Equals("save"))
            {
                WebLogin.UI.RankJurisdiction.Update(Rank.id);
                Ami.Message(1, "权限已保存。");
            }
        }
    }
}
