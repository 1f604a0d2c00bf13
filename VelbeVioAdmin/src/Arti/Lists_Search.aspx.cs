/*
 * Prepares the advanced-search markup of a model for the page template. A numeric ModelID fills
 * SearchStrAll, while an empty result or a non-numeric ModelID shows an alert and ends the
 * response.
 */
using Base.Fun;
using VelbeVio.Window;
using System;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 文档管理
    /// </summary>
    public class Lists_Search : Web.UI.Permissions
    {
        protected string SearchStrAll = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string ModelID = fun.IsZero(Fetch.getpost("ModelID"));
            string Type = fun.IsZero(Fetch.getpost("Type"));
            if (fun.pnumeric(ModelID))
            {
                //高级搜索查询内容绑定
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, Type);
                if (SearchStrAll.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert(true, "错误：没有高级搜索项。");
                    Response.End();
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
