/*
 * Deletes the workflow with the id request value, and its Workflow_User rows, once fun.pnumeric
 * accepts that id. It then calls Web.UI.Admin.System.Workflow.Dispose and replies with a success
 * alert plus a flex1 grid reload script. Any other id gets an error alert, and the response always
 * ends.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    /// <summary>
    /// 工作流删除
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            if (fun.pnumeric(ID))
            {
                Web.BLL.Admin.System.Workflow wf = new Web.BLL.Admin.System.Workflow();
                wf.Delete(ID);

                Workflow_User wfu = new Workflow_User();
                wfu.Delete(ID);

                Web.UI.Admin.System.Workflow.Dispose();

                WindowsReturn.WindowsReturnAlert(true, "成功：删除工作流成功。");
                Response.Write(GridReload.flexReload("flex1", true));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误：");
            }
            Response.End();
        }
    }
}
