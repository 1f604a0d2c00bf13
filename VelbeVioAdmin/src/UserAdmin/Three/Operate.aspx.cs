/*
 * Toggles the open flag of each third-party login whose id is in the comma-separated "id" value. A
 * record with IsOpen "1" is set to "0" and any other value to "1". The reply reports success when
 * at least one setIsOpen call counted an update.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Three
{
    /// <summary>
    /// 开启/关闭第三方登录(id，可多个以逗号分隔)：ThreeLogin.setIsOpen
    /// </summary>
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            WebLogin.DAL.ThreeLogin tlDAL = new WebLogin.DAL.ThreeLogin();
            int count = 0;
            foreach (string id in Fetch.getpost("id").Split(','))
            {
                WebLogin.Model.ThreeLogin tl = tlDAL.View(fun.IsZero(id));
                if (!string.IsNullOrEmpty(tl.ID))
                {
                    count += tlDAL.setIsOpen(tl.IsOpen.Equals("1") ? "0" : "1", tl.ID);
                }
            }
            Ami.Message(count > 0 ? 1 : 0, count > 0 ? "已切换开启/关闭。" : "错误：登录方式不存在。");
        }
    }
}
