/*
 * Fills protected string fields with option HTML for the class group, list and template or spread
 * selects, working from the posted spid, listid and id. A spid that resolves to a spread replaces
 * listid with that spread's ListId. With a valid id, the template, its list and that list's class
 * are loaded in turn. With only a listid, the template step is skipped, and with neither, only the
 * group options are built. ylistid keeps the posted listid for the LoadTemSpread script and falls
 * back to the resolved listid at the end.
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
    public class Lists_View : Web.UI.Permissions
    {
        protected string id = "";
        protected string ylistid="";
        protected string listid = "";
        protected string classid = "";
        protected string groupclass = "";
        protected string classlist = "";
        protected string temclass = "";
        protected string spid="";
        protected string url = "about:blank";
        protected void Page_Load(object sender, EventArgs e)
        {
            spid = Fetch.getpost("spid");
            listid = Fetch.getpost("listid");
            // ylistid is copied before the spid lookup, so it still holds the posted value after
            // listid is overridden.
            ylistid = listid;
            if (fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread listSpread = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread ListSpreadMode=listSpread.View(spid);
                // listid is replaced only when the spread exists and its ListId differs from the
                // posted value.
                if (ListSpreadMode!=null&&!listid.Equals(ListSpreadMode.ListId))
                {
                    listid = ListSpreadMode.ListId;
                }
            }
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Tem tem = new Web.UI.Admin.Tem.Tem();
                Web.Model.Admin.Tem.Tem temmode=tem.View(id);
                if (temmode != null)
                {
                    // This temclass value is replaced at the ls.ViewOption call below when both
                    // the list and its class are found.
                    temclass=tem.ViewOption(temmode.Listid, id);
                    // The template's Listid is used only when neither the post nor the spread gave
                    // a listid that passes fun.pnumeric.
                    if (!fun.pnumeric(listid))
                    {
                        listid = temmode.Listid;
                    }
                    Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List listmode = list.View(listid);
                    if (listmode != null)
                    {
                        classlist = list.ViewOption("1", listmode.Classid, listid);
                        Web.UI.Admin.Tem.Class tmpclass = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class Classmode = tmpclass.View(listmode.Classid);
                        if (Classmode != null)
                        {

                            groupclass = tmpclass.ViewOption(listmode.Classid);
                            Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                            temclass = ls.ViewOption(listid, spid);
                            if (fun.pnumeric(spid))
                            {
                                // The script runs only when spid is given; it prefers the posted
                                // ylistid and otherwise uses the resolved listid, inserted into
                                // the call unquoted.
                                Response.Write("<script type=\"text/javascript\">LoadTemSpread('.ListViewTem #SpId'," + (fun.pnumeric(ylistid) ? ylistid : listid) + ");</script>");
                            }
                        }
                    }
                }
            }
            else if (fun.pnumeric(listid))
            {
                Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List listmode = list.View(listid);
                if (listmode != null)
                {
                    classlist = list.ViewOption("1", listmode.Classid, listid);
                    Web.UI.Admin.Tem.Class tmpclass = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class Classmode = tmpclass.View(listmode.Classid);
                    if (Classmode != null)
                    {
                        groupclass = tmpclass.ViewOption(listmode.Classid);
                    }
                    // Unlike the id branch, spread options are built here even when the class
                    // record is not found.
                    Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                    temclass = ls.ViewOption(listid, spid);
                }
            }
            else
            {
                Web.UI.Admin.Tem.Class tmpclass = new Web.UI.Admin.Tem.Class();
                groupclass = tmpclass.ViewOption("");
            }
            // When no usable listid was posted, ylistid takes whatever listid was resolved, which
            // may still be empty.
            if (!fun.pnumeric(ylistid))
            {
                ylistid = listid;
            }
        }
    }
}
