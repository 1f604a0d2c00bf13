/*
 * Handles the save request for a collection rule. On action "save" it loads or creates an
 * Acquisition model, fills it from the request, and checks that the title, the address and (for
 * direct links) the link URL are present. It then stores the model through Acquisition.Add. Every
 * branch of the save path writes an alert and then ends the response, so no page markup follows.
 * Other actions fall through, and the page renders normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Base.Xml;
using Base.IO;
using Web.UI.Admin;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //新增页面;
            string action = Fetch.getpost("action");//获取操作类型
            // Only "save" is processed in code; any other value, including an empty one, lets the
            // form page render.
            if (action.Equals("save"))
            {
                //操作类型=保存
                Web.UI.Admin.System.Acquisition Acq = new Web.UI.Admin.System.Acquisition();

                Web.Model.Admin.System.Acquisition model = new Web.Model.Admin.System.Acquisition();

                string acqid = Fetch.getpost("ID");

                // A numeric ID loads the stored record with View, so fields not posted here (such
                // as Content) keep their saved values; otherwise the empty model is treated as a
                // new rule.
                if (fun.pnumeric(acqid))
                {
                    model = Acq.View(acqid);
                }

                model.Title = Server.UrlDecode(Fetch.getpost("Title"));
                model.DoMainCode = Server.UrlDecode(Fetch.getpost("DoMainCode"));
                model.Url = Server.UrlDecode(Fetch.getpost("Url"));
                // IsDirectLink and OrderBy are normalised with fun.IsZero; the check below treats
                // only the string "1" as direct-link mode.
                model.IsDirectLink = fun.IsZero(Fetch.getpost("IsDirectLink"));
                model.LinkUrl = Fetch.getpost("LinkUrl");
                model.OrderBy = fun.IsZero(Fetch.getpost("OrderBy"));
                // The checks run in order: title, then address, then link URL. The first missing
                // one decides the alert.
                if (!string.IsNullOrEmpty(model.Title))
                {
                    if (!string.IsNullOrEmpty(model.Url))
                    {
                        // In direct-link mode a link URL is required; Response.End here stops the
                        // request before Add is reached.
                        if (model.IsDirectLink.Equals("1") && string.IsNullOrEmpty(model.LinkUrl))
                        {
                            WindowsReturn.WindowsReturnAlert("错误：防盗链的引用网址必须填写。");
                            Response.End();
                        }
                        //new
                        if (!fun.pnumeric(acqid))
                        {
                            string AcqList = HttpUtility.UrlDecode(Fetch.getpost("Acquisition_List"));//列表
                            string AcqPage = HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Page"));//列表分页
                            string AcqConnent = HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Content"));//内容
                            string AcqConnentPage = HttpUtility.UrlDecode(Fetch.getpost("Acquisition_ContentPage"));//内容分页
                            model.Content = AcqList + AcqPage + AcqConnent + AcqConnentPage;
                        }
                        // Add is called for both new and loaded records; on success the grid
                        // "flex1" is reloaded with model.ID before the alert.
                        if (Acq.Add(model))
                        {
                            Response.Write(GridReload.flexReload("flex1", model.ID, "1", true));
                            //add成功后执行;
                            WindowsReturn.WindowsReturnAlert(true, "成功：添加成功。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：添加失败");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：采集地址必须填写。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：采集名称必须填写。");
                }
                Response.End();
            }
        }
    }
}
