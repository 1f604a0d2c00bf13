/*
 * Edits a stored acquisition record chosen by a numeric ID posted with the request. A post with
 * action "save" loads the stored record through View and overwrites its editable fields with
 * posted values. It then checks title, URL and the referrer-link pair, calls Update, and answers
 * with an alert, plus a grid reload script on success; every save branch ends the response.
 * Without "save", the record is loaded into AcqModel for the page markup to show. A non-numeric ID
 * ends the request with a parameter error alert.
 */
using System;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition
{
    /// <summary>
    /// 修改采集对象页面
    /// </summary>
    public class Modi : Permissions
    {
        /// <summary>
        /// Starts as an empty model and is replaced by the loaded record on a display request.
        /// </summary>
        protected Web.Model.Admin.System.Acquisition AcqModel = new Web.Model.Admin.System.Acquisition();
 

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                var acq = new Web.UI.Admin.System.Acquisition();
                if (action.Equals("save"))
                {
                    var myAcqModel = new Web.Model.Admin.System.Acquisition();
                    // Loading the stored record first means fields this form does not set keep
                    // their saved values when Update writes the whole model back. Content is one
                    // of them when Type is "1".
                    myAcqModel = acq.View(id);
                    myAcqModel.ID = id;
                    myAcqModel.Title = Server.UrlDecode(Fetch.getpost("Title"));
                    myAcqModel.DoMainCode = Server.UrlDecode(Fetch.getpost("DoMainCode"));
                    myAcqModel.Url = Server.UrlDecode(Fetch.getpost("Url"));
                    myAcqModel.IsDirectLink = fun.IsZero(Fetch.getpost("IsDirectLink"));
                    myAcqModel.LinkUrl = Fetch.getpost("LinkUrl");
                    myAcqModel.OrderBy = fun.IsZero(Fetch.getpost("OrderBy"));
                    if (!string.IsNullOrEmpty(myAcqModel.Title))
                    {
                        if (!string.IsNullOrEmpty(myAcqModel.Url))
                        {
                            // Only the exact string "1" turns on the link check. Response.End
                            // stops the request here, so Update is never reached without a
                            // LinkUrl.
                            if (myAcqModel.IsDirectLink.Equals("1")&&string.IsNullOrEmpty(myAcqModel.LinkUrl))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：防盗链的引用网址必须填写。");
                                Response.End();
                            }
                            // Any Type other than "1", including a missing one, rebuilds Content
                            // by joining the four decoded rule fields in list, page, content,
                            // content-page order.
                            if (!Fetch.getpost("Type").Equals("1"))//基本采集
                            {
                                string acquisitionList =
                                    HttpUtility.UrlDecode(Fetch.getpost("Acquisition_List"));
                                string acquisitionPage =
                                    HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Page"));
                                string acquisitionContent =
                                    HttpUtility.UrlDecode(Fetch.getpost("Acquisition_Content"));
                                string acquisitionContentPage =
                                    HttpUtility.UrlDecode(Fetch.getpost("Acquisition_ContentPage"));
                                myAcqModel.Content = acquisitionList + acquisitionPage + acquisitionContent +
                                                     acquisitionContentPage;
                            }
                            if (acq.Update(myAcqModel))
                            {
                                Response.Write(GridReload.flexReload("flex1", id, true));
                                WindowsReturn.WindowsReturnAlert(true, "成功：修改成功。");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：修改失败。");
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

                    // Ends the response after every check or update outcome, so the display path
                    // below never runs for a save.
                    Response.End();
                    return;
                }

                AcqModel = acq.View(id);
                // A loaded record whose ID fails fun.pnumeric is treated as not found. A null
                // result skips this check and the page renders with AcqModel null.
                if (AcqModel != null && !fun.pnumeric(AcqModel.ID))
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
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
