/*
 * Fetches a remote page for the visual collection tool and writes it back after
 * Acquisition_Content.ReadRegexUrlContent processes it. It derives from Page, not Permissions, so
 * it checks self-referral and login itself; a failed check ends with an empty response. DoMainCode
 * names the character set used for the response header and for the read.
 */
using System;
using System.Web.UI;
using System.Text;
using Base;
using Base.Fun;
using Base.Web;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Acquisition_Content = Web.UI.Admin.System.Acquisition_Content;

namespace VelbeVio.Admin.Sys.Acquisition
{
    /// <summary>
    /// 读取采集网址内容
    /// </summary>
    public class Lists_View : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                var myAcqModel = new Web.Model.Admin.System.Acquisition();

                myAcqModel.DoMainCode = Server.UrlDecode(Fetch.getpost("DoMainCode"));

                myAcqModel.Url = Server.UrlDecode(Fetch.getpost("Url"));
                myAcqModel.IsDirectLink = Fetch.getpost("IsDirectLink");
                myAcqModel.LinkUrl = Fetch.getpost("LinkUrl");
                string action=Fetch.getpost("action");
                // Both the decoded DoMainCode and Url are required; otherwise only a welcome text
                // is written.
                if (!string.IsNullOrEmpty(myAcqModel.DoMainCode) && !string.IsNullOrEmpty(myAcqModel.Url))
                {
                    string domainCode = myAcqModel.DoMainCode;
                    string dResult = "";
                    // Encoding.GetEncoding throws ArgumentException for a name it does not know,
                    // so DoMainCode must be a valid encoding name.
                    Response.HeaderEncoding = Encoding.GetEncoding(domainCode);
                    // Action content reads AcquisitionContentUrl instead of Url; an empty value
                    // leaves dResult empty.
                    if (action.Equals("content"))
                    {
                        var AcquisitionContentUrl=Fetch.getpost("AcquisitionContentUrl");
                        if (!string.IsNullOrEmpty(AcquisitionContentUrl))
                        {
                            // domainCode goes by ref, so Read may change it; the header encoding
                            // set above is not touched again.
                            dResult =
                            Acquisition_Content.ReadRegexUrlContent(
                                WebContent.Read(AcquisitionContentUrl, myAcqModel.LinkUrl, ref domainCode),
                                AcquisitionContentUrl);
                        }
                    }
                    else
                    {
                        dResult =
                            Acquisition_Content.ReadRegexUrlContent(
                                WebContent.Read(myAcqModel.Url, myAcqModel.LinkUrl, ref domainCode),
                                myAcqModel.Url);
                    }
                    
                    // Any empty result, including a content request without a URL, gets a reload
                    // link instead.
                    if (string.IsNullOrEmpty(dResult))
                    {
                        Response.Write("<div><a href=\"\" onclick=\"location.reload();return fasle;\">单击此处刷新，刷新成功之后，单击上一级，再进入下一步操作。</a></div>");
                    }
                    else
                    {
                        Response.Write(dResult);
                    }
                }
                else
                {
                    Response.Write("欢迎使用可视化采集");
                }
            }
            Response.End();
        }
    }
}
