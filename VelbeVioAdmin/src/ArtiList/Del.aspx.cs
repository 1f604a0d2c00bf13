/*
 * Deletes the content records named by a posted id list for one model and reports the outcome to
 * the browser, with a separate recycle mode chosen by the action value. Page_Load checks the ids
 * and the caller's role, calls Arti.Del, and on success runs the model's callback file and any
 * script Arti.Del returns before showing the success alert.
 */
using System;
using VelbeVio.Window;
using Web.UI.Admin.NoTable;
using Base.Conn;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 删除页面
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            string modelID = fun.IsZero(Fetch.getpost("modelID"));
            string action = Fetch.getpost("action");
            // Commas are stripped before the numeric check, so a list such as 3,7,12 is tested as
            // 3712; any other character skips everything and the response ends empty.
            if (fun.pnumeric(ID.Replace(",", "")))
            {
                string Type = fun.IsZero(Fetch.getpost("Type"));
                if (true == Roles.GetRolePer())
                {
                    string TabA = "";
                    // The fifth argument is false only when action is recycle; Arti.Del fills TabA
                    // by ref with script that is written out below.
                    bool IsBool = Web.UI.Admin.Arti.Del(modelID, ID, Type, ref TabA, action.Equals("recycle") ? false : true, false);
                    if (IsBool)
                    {
                        string FileName = Web.UI.Admin.Content.Model.GetModelFileName(modelID);
                        if (FileName.Length > 0)
                        {
                            // The model's callback file is told which action ran (delrecycle or
                            // del), with the same Type, modelID and id list.
                            Response.Write(Web.UI.Admin.Content.Model.RunFileName(FileName + "?action=" + (action.Equals("recycle") ? "delrecycle" : "del") + "&Type=" + Type + "&modelID=" + modelID + "&ID=" + ID));
                        }

                        if (false == string.IsNullOrEmpty(TabA))
                        {
                            Response.Write("<script type=\"text/javascript\">" + TabA + "</script>");
                        }
                        WindowsReturn.WindowsReturnAlert(true, "删除成功。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：删除失败。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }

            // Every path ends here, including a failed id check that wrote nothing.
            Response.End();
        }
    }
}
