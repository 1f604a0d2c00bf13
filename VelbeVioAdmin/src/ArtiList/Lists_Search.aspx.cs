/*
 * Loads every advanced search item for a model into SearchStrAll for the page markup to render. A
 * non-numeric model id, or a model with no search items, writes an error alert and ends the
 * response.
 */
using Base.Fun;
using System;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists_Search : Web.UI.Permissions
    {
        /// <summary>
        /// Stays empty unless the model id is numeric; the page goes on to render only when it is
        /// non-empty.
        /// </summary>
        protected string SearchStrAll = "";
        protected string ModelID = "";
        protected string Type = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            ModelID = Fetch.getpost("ModelID");
            Type = Fetch.getpost("Type").IsZero();
            if (ModelID.pnumeric())
            {
                //获取模型所有搜索项
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, Type);
                // An empty string means the model has no advanced search items.
                if (SearchStrAll.Length == 0)
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：没有高级搜索项。");
                    Response.End();
                    return;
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
