/*
 * Prepares values for the style-module add list page: a page number that defaults to 1, plus the
 * request's action, iswin and objid. The module database id falls back to Mdb.ViewListOne when it
 * is not numeric. With action "view" it also builds a title link for that database.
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
    public class Add_Lists : Web.UI.Permissions
    {
        /// <summary>
        /// Read from the posted form only (Fetch.post), unlike the other fields, which use getpost.
        /// </summary>
        protected string page="";
        protected string action = "";
        protected string MdbId = "";
        protected string MdbName = "";
        protected string objid = "";
        protected string iswin="";
        protected void Page_Load(object sender, EventArgs e)
        {
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            MdbId = Fetch.getpost("MdbId");
            iswin = Fetch.getpost("iswin");
            objid = Fetch.getpost("objid");
            if(!fun.pnumeric(MdbId))
            {
                // A missing or non-numeric MdbId is replaced here, so the view branch below always
                // receives the id chosen by ViewListOne.
                MdbId = Web.UI.Admin.Tem.Mdb.ViewListOne();
            }
            if (action.Equals("view"))
            {
                Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                Web.Model.Admin.Tem.Mdb mdbmode = mdb.View(MdbId);
                // The anchor's onclick returns false, so it marks the current database without
                // navigating.
                MdbName = "<a href=\"\" onclick=\"return false;\" class=\"dq\">" + mdbmode.Title + "</a>";
            }
        }
    }
}
