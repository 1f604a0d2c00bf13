/*
 * Deletes a bound site record by id, then clears that domain from category and special settings.
 * Commas are removed before the numeric check, so "3,5" is tested as "35". An id that finds no
 * record writes nothing before the response ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin;
using Web.UI.Admin.WebIIS;
using Web.UI;
using VelbeVio.Window;
using DoMainModel = Web.Model.Admin.WebIIS.DoMain;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            if (fun.pnumeric(ID.Replace(",", "")))
            {
                DoMain dom = new DoMain();
                DoMainModel dm = dom.view(ID);
                if(dm!=null)
                {
                    if (dom.Del(ID))
                    {
                        /*将后台配置和前台网站配置里面的，这个站不存在的，都干掉*/
                        Server.ScriptTimeout = 900000;   //超时限制
                        // 900000 seconds is 250 hours. The domain name and path come from dm,
                        // which was loaded before Del removed the record.
                        Web.UI.Admin.Category.DelDomain(ID, dm.DoMainName, dm.Path);
                        Web.UI.Admin.Special.DelDoMain(ID, dm.DoMainName, dm.Path);
                        WindowsReturn.WindowsReturnAlert(true, "删除成功，如有栏目绑定了此域名，请重新生成栏目及栏目内容。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("删除出错，请手动删除IIS网站。");
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("删除调入出错。");
            }
            Response.End();
        }
    }
}
