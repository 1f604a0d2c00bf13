/*
 * Writes the result of Workflow.SetIsOpen for the id request value when fun.pnumeric accepts that
 * id. The response always ends, so the caller receives only that text or nothing.
 */
using System;
using Web.UI.Admin.System;
using Base.Fun;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    /// <summary>
    /// 工作流管理
    /// </summary>
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            if (fun.pnumeric(ID))
            {
                Response.Write(Web.UI.Admin.System.Workflow.SetIsOpen(ID));
            }
            Response.End();
        }
    }
}
