/*
 * Deletes an option group by numeric ID. Only when the group delete reports at least one affected
 * row does it remove the group's items through DeleteOnCustom and write a success alert. Otherwise
 * the response ends with no output.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom
{
    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
               Web.BLL.Admin.System.Custom myBll = new Web.BLL.Admin.System.Custom();
                if (myBll.Delete(id)>0)
                {
                    Custom_Item myIBll = new Custom_Item();
                    myIBll.DeleteOnCustom(id);
                    WindowsReturn.WindowsReturnAlert(true, "成功：删除成功。");
                }
                    
            }
            Response.End();
        }
    }
}
