/*
 * Renders a category or special page as HTML on request and caches the output for each distinct
 * URL. ClassID must pass fun.pnumeric and IsCategory="1" selects a category over a special. A
 * numeric ID selects the content-level template. Otherwise IsIndex chooses between the record's
 * Index_Tem and List_Tem. If the template's directory holds a non-empty Index.Html, CreateHtml
 * renders the page and the result is cached with its FileCode. That FileCode later sets the
 * response encoding.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using CmsHtml;
using Web.Model.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;

namespace VelbeVio.Plus.DefaultReWriter
{
    public partial class DefaultReWriter : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string ID = Fetch.getpost("ID");
            string IsIndex = Fetch.getpost("IsIndex");
            string IsCategory = Fetch.getpost("IsCategory");
            // tme, in minutes, drives both browser expiry and the server cache; when it is 0
            // nothing is inserted into Cache (see the tme > 0 test below).
            int tme = int.Parse(fun.IsZero(fun.getapp("DhtmlCacheTime")));
            Response.ContentType = "text/html";
            Response.ExpiresAbsolute = System.DateTime.Now.AddMinutes(tme);
            Response.Expires = tme;
            // Hashing the full current URL gives every distinct query string its own cache entry;
            // the encoding is stored alongside under the same key plus "_FileCode".
            string key = Md5.MD5(Fetch.CurrentUrl);
            string viewhtml = "";
            string filecode = "";
            // A ClassID that fails fun.pnumeric produces an empty response with no body written.
            if (fun.pnumeric(ClassID))
            {
                if (Cache[key] == null)
                {
                    string temid = "";
                    string resolvehtml = "";
                    if (IsCategory.Equals("1"))
                    {
                        if (fun.pnumeric(ID))
                        {
                            // With an item ID the content-level template is looked up directly
                            // instead of reading the category record.
                            temid = Category.GetClassContent_Tem(ClassID, "List");
                        }
                        else
                        {
                            Category ct = new Category();
                            Web.Model.Admin.Category ctm = new Web.Model.Admin.Category();
                            if (ct.ViewOne(ref ctm, ClassID))
                            {
                                if (IsIndex.Equals("1"))
                                {
                                    resolvehtml = ctm.Index_Tem;
                                }
                                else
                                {
                                    resolvehtml = ctm.List_Tem;
                                }
                                // The template ID is pulled out of the stored Index_Tem or
                                // List_Tem text and must pass fun.pnumeric below before anything
                                // is rendered.
                                temid = Regxp.RegExpValue(resolvehtml, "List");
                            }
                        }
                    }
                    else
                    {
                        if (fun.pnumeric(ID))
                        {
                            temid = Special.GetSpecialContent_Tem(ClassID, "List");
                        }
                        else
                        {
                            Special sp = new Special();
                            Web.Model.Admin.Special spm = new Web.Model.Admin.Special();
                            if (sp.ViewOne(ref spm, ClassID))
                            {
                                if (IsIndex.Equals("1"))
                                {
                                    resolvehtml = spm.Index_Tem;
                                }
                                else
                                {
                                    resolvehtml = spm.List_Tem;
                                }
                                temid = Regxp.RegExpValue(resolvehtml, "List");
                            }
                        }
                    }
                    // If no usable template ID was found, viewhtml stays empty, nothing is cached,
                    // and an empty body is written.
                    if (fun.pnumeric(temid))
                    {
                        string jstext = "";
                        Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                        string dir = list.ReadPath(temid);
                        if (dir.Length > 0)
                        {
                            // The file text only decides whether rendering goes ahead; CreateHtml
                            // works from TemId and does not receive jstext.
                            jstext = Base.IO.File.ReadFile(Management.RealDirectory("Template/" + dir + "/Index.Html"));
                        }
                        if (jstext.Length > 0)
                        {
                            Html ch = new Html();
                            try
                            {
                                ch.IsDemo = 1;
                                ch.FileName = "demo.dhtml";
                                ch.TemId = temid;
                                // Forwarding the request's query string lets the template see
                                // values such as ID.
                                ch.SetQuerystring = Fetch.FormQueryString();
                                viewhtml = ch.CreateHtml();
                                filecode = ch.FileCode;
                                // Pages whose render reports IsSession are rebuilt on every
                                // request instead of being cached.
                                if (tme > 0 && ch.IsSession == false)
                                {
                                    // Absolute expiry with TimeSpan.Zero sliding means entries
                                    // drop exactly tme minutes after creation regardless of hits.
                                    Cache.Insert(key, viewhtml, null, System.DateTime.Now.AddMinutes(tme), TimeSpan.Zero);
                                    Cache.Insert(key + "_FileCode", filecode, null, System.DateTime.Now.AddMinutes(tme), TimeSpan.Zero);
                                }
                            }
                            catch (Exception) { throw; }
                            finally
                            {
                                // Dispose runs even when CreateHtml throws, and the exception
                                // still propagates to the caller.
                                ch.Dispose();
                            }
                        }
                    }
                }
                else
                {
                    viewhtml = (string)Cache[key];
                    // The encoding entry is cached separately and may be gone while the page entry
                    // remains, so it falls back to empty.
                    filecode = (string)Cache[key + "_FileCode"] ?? "";
                }
                // An unknown encoding name is ignored and the default response encoding stays in
                // place.
                if (filecode.Length > 0) { try { Response.ContentEncoding = System.Text.Encoding.GetEncoding(filecode); } catch (Exception) { } }
                Response.Write(viewhtml);
            }
        }
    }
}
