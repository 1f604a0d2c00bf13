/*
 * Deletes template data-source settings by id, refusing a record whose IsSys is "1". Commas are
 * removed only for the numeric check, so a comma-separated list passes and is handed whole to View
 * and Del. If View returns null, no message is written and the response just ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                Web.Model.Admin.Tem.Mdb demo = bll.View(id);
                if (demo != null)
                {
                    // IsSys is compared with the string "1"; any other value lets the delete go
                    // ahead.
                    if (demo.IsSys == "1")
                    {
                        WindowsReturn.WindowsReturnAlert("系统参数无法删除。");
                    }
                    else
                    {
                        if (bll.Del(id))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "设置删除成功。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("设置删除调入出错。");
                        }
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("设置删除调入出错。");
            }
            Response.End();
        }
    }
}
