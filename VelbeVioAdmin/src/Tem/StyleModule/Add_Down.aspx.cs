/*
 * Downloads and installs a style module into a numbered module database. It checks the parameters,
 * then checks whether the style already exists. It either installs the style or asks the browser
 * to confirm an overwrite. Every outcome is written straight to the response as script or an
 * alert, and the request then ends.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.BLL;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Add_Down : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Mdbid = Fetch.getpost("MdbId");
            string action = Fetch.getpost("action");
            string Dir = Fetch.getpost("Dir");
            string iswin = Fetch.getpost("iswin");
            string objid = Fetch.getpost("objid");
            // A non-empty action and a numeric MdbId are both required; any other combination
            // falls through to the parameter error alert.
            if (action.Length > 0&&fun.pnumeric(Mdbid))
            {
                string create = Fetch.getpost("create");
                string newcreate = Fetch.getpost("newcreate");
                // Installation runs when create is "1" or when the style is not yet present.
                // Otherwise the StyleModuleIsExit script is emitted with the same action, iswin,
                // Dir and MdbId, so the client can submit again.
                if (create.Equals("1")||!Web.UI.Admin.Tem.StyleModule.WwwDowhStyleIsexit(action))
                {
                    string errstring = "";
                    string Css = "";
                    // WwwDowhStyle reports through its ref arguments: errstring carries the
                    // failure message and Css the new style's id.
                    if (Web.UI.Admin.Tem.StyleModule.WwwDowhStyle(Mdbid, action, Dir, newcreate, ref errstring, ref Css))
                    {
                        // In window mode with a numeric Css, the upload dialog is closed and
                        // AddStyleModleSave receives the new id and objid; otherwise a plain
                        // completion alert is shown.
                        if (iswin.Length > 0 && fun.pnumeric(Css))
                        {
                            Response.Write("<script type=\"text/javascript\">if(UploadFileMessDiag){UploadFileMessDiag.close();}AddStyleModleSave(0, '" + Mdbid + "', '" + Css + "', '','" + System.Web.HttpUtility.JavaScriptStringEncode(objid) + "');</script>");
                        }
                        else
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "已下载安装完成。");
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(errstring);
                }
                else
                    Response.Write("<script type=\"text/javascript\">StyleModuleIsExit('" + System.Web.HttpUtility.JavaScriptStringEncode(action) + "&iswin="+System.Web.HttpUtility.JavaScriptStringEncode(iswin)+"','" + System.Web.HttpUtility.JavaScriptStringEncode(Dir) + "'," + Mdbid + ")</script>");
            }
            else
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            // Ends the response so that no page markup follows the emitted script or alert.
            Response.End();
        }
    }
}
