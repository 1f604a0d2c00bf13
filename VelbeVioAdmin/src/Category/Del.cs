/*
 * Deletes the category posted as Classid after a rights check, runs the category plugin with
 * action=del and sends back the script that Del returns. AddContent fills the inherited IsOperate,
 * IsAdd, IsModi, IsDel, IsAudit and IsOrder flags by ref. Only IsDel decides whether the delete
 * goes ahead; the other flags are passed on to Del. Every path ends the response.
 */
using System;

namespace VelbeVio.Admin.Category
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Base.Fun.Fetch.post("Classid");

            if (Base.Fun.fun.pnumeric(ClassID))
            {
                // A false return and a true return with IsDel unset both lead to the same refusal
                // message.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassID, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsDel)
                    {
                        //脚本执行超时时间（秒）。
                        Server.ScriptTimeout = 900000;
                        // The long script timeout set just above lets the delete run in this one
                        // request.
                        Web.UI.Admin.Category BLL = new Web.UI.Admin.Category();

                        string ajax = BLL.Del(ClassID, IsAdd, IsModi, IsDel, IsOperate, IsOrder);
                        // A non-empty string from Del means success and is written back as client
                        // script; an empty one is reported as failure.
                        if (ajax.Length > 0)
                        {
                            string ModelFileName = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                            if (ModelFileName.Length > 0)
                            {
                                Web.UI.Admin.Content.Model.RunFileName(ModelFileName + "?action=del&Type=0&ClassID=" + ClassID);
                            }

                            Window.WindowsReturn.WindowsReturnAlert(true, "删除栏目及栏目内容成功。");
                            Response.Write(ajax);
                            Response.End();
                        }
                        else
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：删除栏目失败。");
                            Response.End();
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                        Response.End();
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                    Response.End();
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
