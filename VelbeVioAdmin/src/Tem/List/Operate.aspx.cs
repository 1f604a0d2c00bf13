/*
 * Dispatches small template-list actions by the action parameter. "property" strips commas only
 * for the numeric check, so a comma-separated id list passes whole to List.Property.
 * "isnoclasscss" toggles the list's IsNoClassCss setting, calls CreateCss and writes the new
 * state. "isyes" calls Property on one id and writes the resulting Issys value. Any other action,
 * a non-numeric id or a failed update produces an error alert, and every path ends with
 * Response.End.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            if (action.Equals("property"))
            {
                if (fun.pnumeric(id.Replace(",", "")))
                {
                    Web.UI.Admin.Tem.List bll = new Web.UI.Admin.Tem.List();
                    if (bll.Property(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "修改模板属性成功。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                }
            }
            else if (action.Equals("isnoclasscss"))
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.List bll = new Web.UI.Admin.Tem.List();
                    if (bll.SetIsNoClassCss(id))
                    {
                        // CreateCss is called with "0" and this id only after SetIsNoClassCss has
                        // succeeded.
                        Web.UI.Admin.Tem.List.CreateCss("0", id);
                        Web.Model.Admin.Tem.List model = bll.View(id);
                        // Writes the inverse of the stored value: "0" when IsNoClassCss is "1",
                        // otherwise "1". For example, a stored "1" replies "0".
                        Response.Write(model.IsNoClassCss.Equals("1") ? "0" : "1");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                }
            }
            else if (action.Equals("isyes"))
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.List bll = new Web.UI.Admin.Tem.List();
                    // This is the same Property call the "property" action makes, but for a single
                    // id, which is then reloaded to report its Issys value.
                    if (bll.Property(id))
                    {
                        Web.Model.Admin.Tem.List model = bll.View(id);
                        Response.Write(model.Issys);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板属性调入出错。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("调入出错。");
            }
            Response.End();
        }
    }
}
