/*
 * Handles two property actions on template groups through Cls.Property. action=property accepts
 * one id or a comma-separated list and reports only success or failure. action=isyes accepts a
 * single id, calls Property, and then writes the group's resulting Isyes value as the whole
 * response for the caller to display. Any other action gets a generic load error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using Base.Fun;
using VelbeVio.Window;


using Web.Model.Admin.Tem;
using Base.PassKey;
using Web.UI.Admin.Tem;
using Base.IO;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板组操作
    /// </summary>
    public partial class Operate : Web.UI.Permissions
    {
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            //修改模板组属性
            if (action.Equals("property"))
            {
                // Commas are removed before the numeric check. For example, "3,5,8" is checked as
                // "358", while Property still receives the original list.
                if (id.Replace(",", "").pnumeric())
                {
                    Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                    if (Cls.Property(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "修改模板组属性成功。");
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板组属性调入出错。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板组属性调入出错。");
                    Response.End();
                }
            }
            else if (action.Equals("isyes"))
            {
                // isyes takes only a single numeric id, because one value is written back.
                if (id.pnumeric())
                {
                    Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                    
                    if (Cls.Property(id))
                    {
                        // The empty model is replaced at once by View's result. The read happens
                        // after Property, so Isyes shows the updated state.
                        Web.Model.Admin.Tem.Class model = new Web.Model.Admin.Tem.Class();
                        model = Cls.View(id);
                        Response.Write(model.Isyes);
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板组属性调入出错。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板组属性调入出错。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("调入出错。");
                Response.End();
            }
        }
    }
}
