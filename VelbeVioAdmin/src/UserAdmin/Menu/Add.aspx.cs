/*
 * Adds a member-centre menu item under ParentID, which defaults through IsZero. Depth is 0 for a
 * top item and the parent's depth plus one otherwise. The other fields come from FromPost, which
 * Modi.aspx also uses.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Menu
{
    /// <summary>
    /// 添加会员中心菜单：ParentID为0时为顶部菜单，否则为上级的下一层(最多三层)
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        protected string ParentID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ParentID = fun.IsZero(Fetch.getpost("ParentID"));
            if (Fetch.getpost("action").Equals("save"))
            {
                WebLogin.DAL.UserMenu umDAL = new WebLogin.DAL.UserMenu();
                WebLogin.Model.UserMenu parent = umDAL.Read(ParentID);
                // Example: a parent at depth "1" gives depth 2, which is allowed. A parent at
                // depth 2 gives 3, which the check below rejects.
                WebLogin.Model.UserMenu um = FromPost(new WebLogin.Model.UserMenu { parentID = ParentID, depth = ParentID.Equals("0") ? "0" : (int.Parse(fun.IsZero(parent.depth)) + 1).ToString() });
                // Rejected cases are an empty title, a non-top parent that Read did not find, or a
                // depth above 2.
                if (um.title.Length == 0 || (!ParentID.Equals("0") && parent.id.Length == 0) || int.Parse(um.depth) > 2)
                {
                    Ami.Message(0, "请填写名称；上级须为顶部菜单或目录。");
                }
                // Insert returns a string, and only a numeric one counts as success.
                bool ok = fun.pnumeric(umDAL.Insert(um));
                Ami.Message(ok ? 1 : 0, ok ? "添加成功。" : "添加失败。", "<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx','',' ','.Rnr');</script>");
            }
        }

        /// <summary>表单的名称、地址、打开方式、会员类型</summary>
        public static WebLogin.Model.UserMenu FromPost(WebLogin.Model.UserMenu um)
        {
            um.title = Fetch.post("Title").Trim();
            um.url = Fetch.post("Url").Trim();
            // IsFrame becomes "1" only for an exact "1"; every other value becomes "0".
            um.isframe = Fetch.post("IsFrame").Equals("1") ? "1" : "0";
            um.UserType = Fetch.post("UserType").Trim();
            return um;
        }
    }
}
