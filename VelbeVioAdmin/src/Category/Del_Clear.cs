/*
 * Clears the contents of the category posted as Classid. The request passes three checks first:
 * pnumeric on the id, the three-argument AddContent, and a ViewOne lookup. Arti.Del then does the
 * work and may return client script in JsCode. That script is wrapped in a script tag and written
 * back, and the category plugin runs with action=clearcon. Every path ends the response.
 */
using System;

namespace VelbeVio.Admin.Category
{
    public class Del_Clear : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Base.Fun.Fetch.post("Classid");

            if (Base.Fun.fun.pnumeric(ClassID))
            {
                // The section's rights are checked for the right this page asks by its name
                // (Del_Clear: delete) before the content is emptied.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassID, "0", false))
                {
                    Web.UI.Admin.Category BLL = new Web.UI.Admin.Category();
                    Web.Model.Admin.Category Model = new Web.Model.Admin.Category();

                    // ViewOne must find the category before anything is deleted; otherwise only a
                    // not-found message is sent.
                    if (BLL.ViewOne(ref Model, ClassID))
                    {
                        //脚本执行超时时间（秒）。
                        Server.ScriptTimeout = 900000;
                        string JsCode = "";
                        // JsCode is filled by ref and may stay empty, in which case no script tag
                        // is written.
                        Web.UI.Admin.Arti.Del(ClassID, "", "0", "", true,ref JsCode);
                        Window.WindowsReturn.WindowsReturnAlert(true, "栏目内容清空成功。");

                        #region 插件
                        string ModelFileName = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                        if (ModelFileName.Length > 0)
                        {
                            Web.UI.Admin.Content.Model.RunFileName(ModelFileName + "?action=clearcon&Type=0&ClassID=" + ClassID);
                        }
                        #endregion

                        if (JsCode.Length > 0)
                        {
                            Response.Write("<script type=\"text/javascript\">" + JsCode + "</script>");
                        }
                        Response.End();
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("未找到相关记录信息。");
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
