/*
 * Deletes a collection rule by numeric id and then updates its scheduled task. It alerts the
 * result and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
 
using Base.Fun;
 
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using VelbeVio.Window;
using  Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //网站采集删除
            string id = Fetch.getpost("id");//获取标题ID
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Acquisition.Del(id);
                //删除已经建立的定时任务
                Web.UI.Admin.System.AutoTask task = new Web.UI.Admin.System.AutoTask();
                Web.Model.Admin.System.AutoTask ent = new Web.Model.Admin.System.AutoTask();
                ent.Type = "10";
                ent.ClassID = id;
                // Update receives only the key that Add_Plan uses for this rule's plan, Type "10"
                // with ClassID = id, and every other field left at the model's defaults.
                task.Update(ent);
                WindowsReturn.WindowsReturnAlert(true, "成功删除。");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
