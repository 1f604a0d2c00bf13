/*
 * Handles two actions on one field of a model, and both need a numeric modelID and ID.
 * action=class writes the output of Config.SearchFieldView. action=save writes a success alert and
 * then the output of Config.SaveFieldView. Any other action with valid IDs falls through without
 * ending the response.
 */
using System;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 更新前台字段显示状态处理
    /// </summary>
    public class Lists_User : Web.UI.Permissions
    {
        protected string modelID = "";
        protected string FieldID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            modelID = Fetch.getpost("modelID");
            FieldID = Fetch.getpost("ID");
            if (fun.pnumeric(modelID) && fun.pnumeric(FieldID))
            {
                if (action.Equals("class"))
                {
                    Response.Write(Web.UI.Admin.Config.SearchFieldView(modelID, FieldID));
                    Response.End();
                    return;
                }
                if (action.Equals("save"))
                {
                    // The alert is written first, and the text returned by SaveFieldView follows
                    // it in the same response.
                    WindowsReturn.WindowsReturnAlert(true, "成功：更新成功。");
                    Response.Write(Web.UI.Admin.Config.SaveFieldView(modelID, FieldID));
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
