/*
 * Creates a template block from the posted fields, storing the posted id as the block's Listid. It
 * requires an id that passes fun.pnumeric, non-empty Content, no clash reported by AddTrue and an
 * empty result from IsLegal. With action "winsave", a non-empty TemMessage is returned to the
 * caller instead of saving. After Add, Relationship.UpdateTem runs, and then the action picks the
 * reply: "winsave" renders a preview and returns an object with Style and Html, "menuwinsave"
 * returns the Label, and any other action shows an alert and reloads grid flex1.
 */
using System;
using System.IO;
using System.Text;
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
using VelbeVio.Window.List.Grid;
using Web.UI.Html;
using CmsHtml;
using Base.IO;
namespace VelbeVio.Admin.Tem.Tem
{
    public class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.post("id");
            string action = Fetch.post("action");
            string html = fun.NoCon(Fetch.post("Content"));
            string css = fun.NoCon(Fetch.post("Css"));
            string title = fun.NoCon(Fetch.post("title"));
            string lab = fun.NoCon(Fetch.post("Label"));
            string isjs = fun.IsZero(Fetch.post("isjs"));
            string listid=Fetch.post("ListId");
            if (fun.pnumeric(id))
            {
                if (html.Length > 0)
                {
                    Web.UI.Admin.Tem.Tem tem = new Web.UI.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem temMode = new Web.Model.Admin.Tem.Tem();
                    temMode.Listid = id;
                    temMode.Title = title;
                    temMode.Html = html;
                    temMode.Css = css;
                    temMode.Label = lab;
                    temMode.IsJs = isjs;
                    if (!tem.AddTrue(temMode))
                    {
                        // IsLegal receives the model by ref and may change it, TemMessage
                        // included; any non-empty result is written as-is and nothing is saved.
                        string legal = tem.IsLegal(ref temMode);
                        if (legal.Length>0)
                        {
                            Response.Write(legal);
                        }
                        else
                        {
                            // For "winsave", a non-empty TemMessage is returned as ['0', message,
                            // '', 0] and Add is skipped; other actions ignore TemMessage.
                            if (action.Equals("winsave")&&temMode.TemMessage.Length>0)
                            {
                                Response.Write("['0','"+temMode.TemMessage+"','',0]");
                            }
                            else
                            {
                                if (tem.Add(ref temMode))
                                {
                                    Web.UI.Admin.Tem.Relationship rl = new Web.UI.Admin.Tem.Relationship();
                                    // Relationship.UpdateTem is called with an empty string and
                                    // the new Id; any non-empty reply is written in place of the
                                    // action-specific response.
                                    legal = rl.UpdateTem("",temMode.Id);
                                    if (!String.IsNullOrEmpty(legal))
                                    {
                                        Response.Write(legal);
                                    }
                                    else
                                    {
                                        if (action.Equals("winsave"))
                                        {
                                            CmsHtml.Html html2 = new CmsHtml.Html();
                                            Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                                            Web.Model.Admin.Tem.List listmode=new Web.Model.Admin.Tem.List();
                                            // The posted ListId, when it passes fun.pnumeric,
                                            // decides which template directory the preview uses;
                                            // otherwise the block's own Listid (the posted id) is
                                            // used.
                                            if(fun.pnumeric(listid))
                                            {
                                                listmode.Id = listid;
                                            }
                                            else
                                            {
                                                listmode.Id = temMode.Listid;
                                            }
                                            string cpath = list.ReadPath(listmode.Id);
                                            // VarValue.yq and Parameter.yq are read from Template/
                                            // plus the list path; the first is prepended to the
                                            // block's Label to form the content rendered by
                                            // CreateHtml.
                                            string js = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + cpath + "/VarValue.yq"));
                                            html2.TemContentPath = list.ReadParentPath(listmode.Id);
                                            html2.SetQuerystring= Base.IO.File.ReadFile(Management.RealDirectory("Template/" + cpath + "/Parameter.yq"));
                                            html2.TemContent = js + temMode.Label;
                                            html2.IsDemo = 1;
                                            html2.IsNoGoUrl = true;
                                            string Content = html2.CreateHtml();
                                            // Both {$Path$} and [$Path$] in the posted CSS become
                                            // /Template/ plus the parent path; a parent path of
                                            // "a/b" gives "/Template/a/b".
                                            css = css.Replace("{$Path$}", "/Template/" + html2.TemContentPath).Replace("[$Path$]", "/Template/" + html2.TemContentPath);
                                            System.Text.StringBuilder SBlist = new System.Text.StringBuilder();
                                            string[] ay;
                                            // _BaseFileJs is read after CreateHtml, and each entry
                                            // is split on commas; names ending in .css (any case)
                                            // become link tags, and all others become script tags.
                                            foreach (string temstr in html2._BaseFileJs)
                                            {
                                                ay = temstr.Split(',');
                                                foreach (string bstr in ay)
                                                {
                                                    if (bstr.ToLower().EndsWith(".css"))
                                                    {
                                                        SBlist.Append("<link href=\"" + bstr + "\" rel=\"stylesheet\" type=\"text/css\" />");
                                                    }
                                                    else
                                                    {
                                                        SBlist.Append("<script src=\"" + bstr + "\" type=\"text/javascript\"></script>");
                                                    }
                                                }
                                            }
                                            html2.Dispose();
                                            // Style joins the posted CSS and html2.Css() with a
                                            // line break only when the posted CSS is non-empty;
                                            // Html is the rendered page plus the file tags, passed
                                            // through SetHtml and then htmltojavascript.
                                            Response.Write("{Style:'" + JScript.htmltojavascript(css + (css.Length > 0 ? "\r\n" : "") + html2.Css()) + "',Html:'" + JScript.htmltojavascript(VelbeVioHtml.SetHtml(Content + SBlist.ToString()), false) + "'}");
                                        }
                                        else if (action.Equals("menuwinsave"))
                                        {
                                            Response.Write(temMode.Label);
                                        }
                                        else
                                        {
                                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "添加区块成功。");
                                            // The grid is reloaded to show the new block by its
                                            // Id.
                                            Response.Write(GridReload.flexReload("flex1", temMode.Id, true));
                                        }
                                    }
                                }
                                else
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：信息添加错误。");
                            }
                        }
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：存在相同项。");
                }
                else
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：HTML代码必须填写。");
            }
            else
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            Response.End();
        }
    }
}
