/*
 * Loads one third-party login entry by id into Model. On action=save it replaces the title and the
 * trimmed OpenID and OpenKey from the post, then calls Update.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Three
{
    /// <summary>
    /// 修改第三方登录(id)的名称、OpenID(APP ID)、OpenKey(APP KEY)
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected WebLogin.Model.ThreeLogin Model;
        protected void Page_Load(object sender, EventArgs e)
        {
            WebLogin.DAL.ThreeLogin tlDAL = new WebLogin.DAL.ThreeLogin();
            Model = tlDAL.View(fun.IsZero(Fetch.getpost("id")));
            if (string.IsNullOrEmpty(Model.ID))
            {
                Ami.Message(0, "错误：登录方式不存在。");
            }
            if (Fetch.getpost("action").Equals("save"))
            {
                Model.Title = Fetch.post("Title").Trim();
                Model.OpenID = Fetch.post("OpenID").Trim();
                Model.OpenKey = Fetch.post("OpenKey").Trim();
                if (Model.Title.Length == 0)
                {
                    Ami.Message(0, "请填写名称。");
                }
                // Update returns a count, and only a value above zero counts as success. Success
                // also reloads the flex1 grid in the browser.
                bool ok = tlDAL.Update(Model) > 0;
                Ami.Message(ok ? 1 : 0, ok ? "修改成功。" : "修改失败。", "<script type=\"text/javascript\">$('#flex1').flexReload();</script>");
            }
        }
    }
}
