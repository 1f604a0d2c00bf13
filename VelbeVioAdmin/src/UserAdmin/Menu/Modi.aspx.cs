/*
 * Loads the menu item by id (defaulting through IsZero) into Model for the form. On action=save,
 * Add.FromPost overwrites title, url, isframe and UserType before Update. parentID and depth are
 * not changed, so an edit keeps the item in place.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Menu
{
    /// <summary>
    /// 修改会员中心菜单(id)
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected WebLogin.Model.UserMenu Model;
        protected void Page_Load(object sender, EventArgs e)
        {
            WebLogin.DAL.UserMenu umDAL = new WebLogin.DAL.UserMenu();
            Model = umDAL.Read(fun.IsZero(Fetch.getpost("id")));
            if (Model.id.Length == 0)
            {
                Ami.Message(0, "错误：菜单不存在。");
            }
            if (Fetch.getpost("action").Equals("save"))
            {
                Add.FromPost(Model);
                if (Model.title.Length == 0)
                {
                    Ami.Message(0, "请填写名称。");
                }
                bool ok = umDAL.Update(Model);
                Ami.Message(ok ? 1 : 0, ok ? "修改成功。" : "修改失败。", "<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx','',' ','.Rnr');</script>");
            }
        }
    }
}
