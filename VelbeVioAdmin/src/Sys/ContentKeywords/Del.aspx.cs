/*
 * Deletes a content keyword by numeric ID and asks for confirmation when the keyword is marked as
 * system-added. A keyword with IsSys 0 is deleted at once. One with IsSys 1 first gets a confirm
 * dialog whose accept button posts back to this page with action "del", which deletes it and
 * reloads the grid.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    /// <summary>
    /// 删除内容关键字
    /// </summary>
    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                var contentKeyword = new Web.UI.Admin.System.ContentKeyword();
                Web.Model.Admin.System.ContentKeyword cKeyword = contentKeyword.View(id);
                if (cKeyword != null)
                {
                    // The "del" action lets the confirmed second request through whatever IsSys
                    // is. An IsSys other than 0 or 1, sent without "del", produces no output.
                    if (cKeyword.IsSys == 0 || action.Equals("del"))
                    {
                        if (contentKeyword.Del(id))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "成功：删除成功。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：删除失败。");
                        }
                    }
                    else if (cKeyword.IsSys == 1)
                    {
                        Response.Write("<script type=\"text/javascript\">Dialog.confirm(\"系统自动提取添加是否手动删除？\", function(){AjaxFun('System/ContentKeywords/Del.aspx','action=del&id=" + id + "','',function(){" + GridReload.flexReload("flex1", false) + "});}, null, 300, 50, '继续删除', '取消删除');</script>");
                    }

                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                }
            }
            Response.End();
        }
    }
}
