/*
 * Builds option markup for a label editing page. When the list id is numeric, it builds class,
 * list and extended-style options around that list. Otherwise it builds only the class options. It
 * derives from Page rather than Permissions, and it records in IsStyleAdd whether the user holds
 * permission 4 on the style add page.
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
    public class Lists_Label : System.Web.UI.Page
    {
        protected string objid = "";
        protected string listid = "";
        protected string groupclass = "";
        protected string classlist = "";
        protected string temclass = "";
        /// <summary>
        /// True when the user holds permission 4 on Tem/StyleModule/Add.aspx under the management
        /// directory.
        /// </summary>
        protected bool IsStyleAdd;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsStyleAdd = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Tem/StyleModule/Add.aspx", 4);
            // The raw value passes through fun.IsZero first; the numeric check below then picks
            // which options are built.
            listid = fun.IsZero(Fetch.getpost("listid"));
            objid = Fetch.getpost("objid");
            if (fun.pnumeric(listid))
            {
                Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List listmode = list.View(listid);
                // An unknown list id leaves groupclass, classlist and temclass all empty.
                if (listmode != null)
                {
                    // List options for the list's own class, given "1" and the current list id.
                    classlist = list.ViewOption("1", listmode.Classid, listid);
                    Web.UI.Admin.Tem.Class tmpclass = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class Classmode = tmpclass.View(listmode.Classid);
                    // If the list's class record is gone, groupclass stays empty while classlist
                    // and temclass are still built.
                    if (Classmode != null)
                    {
                        groupclass = tmpclass.ViewOption(listmode.Classid);
                    }
                    Web.UI.Admin.Tem.ListSpread ls = new Web.UI.Admin.Tem.ListSpread();
                    // Extended-style options tied to this list id, with an empty second argument.
                    temclass = ls.ViewOption(listid, "");
                }
            }
            else
            {
                Web.UI.Admin.Tem.Class tmpclass = new Web.UI.Admin.Tem.Class();
                // Without a numeric list id, only class options are produced, called with an empty
                // argument.
                groupclass = tmpclass.ViewOption("");
            }
        }
    }
}
