/*
 * Shows and saves the edit form for one record of a form model. Without a save action, it writes
 * the Modify layout filled with the record. With save, it hands the request to Arti.ModiModel,
 * where an empty return means success: the list grid row is reloaded and a success alert shown. A
 * non-empty return is written back unchanged. Every path ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Fun;
using Base.Page;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Model = Web.UI.Admin.Content.Model;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Modi : Permissions
    {
        protected string action = "";
        protected string ID = "";
        protected string modelID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (!fun.pnumeric(modelID))
            {
                modelID = Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID))
            {
                ID = Fetch.getpost("id");
                action = Fetch.getpost("action");
                // Both showing and saving need a numeric record ID. Otherwise only an error alert
                // is written.
                if (fun.pnumeric(ID))
                {
                    if (action.Equals("save"))
                    {
                        string returnstr = Web.UI.Admin.Arti.ModiModel(modelID, ID, IsOperate, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modify, UserRoles);
                        if (returnstr.Length > 0)
                        {
                            Response.Write(returnstr);
                        }
                        else
                        {
                            // Reloads the grid named flex_ plus the model ID, passing this
                            // record's ID.
                            Response.Write(GridReload.flexReload("flex_" + modelID, ID, true));
                            WindowsReturn.WindowsReturnAlert(true, "修改成功！");
                        }
                    }
                    else
                    {
                        Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modify, ID, IsOperate,"0"));
                    }
                   }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                }
                Response.End();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
