/*
 * Returns the option markup built by ArtiFun.Info.ViewOption, or the text no. Options are written
 * only while the VelbeVioArtiInfo session flag is "1"; Add, Del, Modi and Order set that flag
 * after a successful change. The flag is cleared on every request that carries a FieldType, so
 * each change yields one refresh.
 */
using System;
using System.Web;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using SysModel = Web.Model.Admin.System;
using SysBLL = Web.UI.Admin.System;
using Manager = Web.UI.Admin.Manager;
using ArtiFun = Web.UI.Admin.ArtiFun;
using ArtiModel = Web.Model.Admin.ArtiFun;

namespace VelbeVio.Admin.ArtiInfo
{
    public partial class Lists_View : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string FieldType = Fetch.getpost("FieldType");
            string Type      = Fetch.getpost("Type");
            string ClassID   = Fetch.getpost("ClassID");
            string idName    = Fetch.getpost("idName");
            string ObjName   = Fetch.getpost("ObjName");
            // The result of fun.IsZero is parsed by int.Parse below and cast to InfoViewSelect.
            string strView   = fun.IsZero(Fetch.getpost("View"));

            if (FieldType.Length > 0)
            {
                if (Base.Fun.Session.GetSession("VelbeVioArtiInfo").Equals("1"))
                {
                    Response.Write(ArtiFun.Info.ViewOption(ObjName, FieldType, Type, ClassID, "", (Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect)int.Parse(strView), idName));
                }
                else {
                    Response.Write("no");
                }

                // The flag is cleared after either branch, so a second call with no new change
                // answers no.
                Base.Fun.Session.ClearSession("VelbeVioArtiInfo");
            }
            else
            {
                Response.Write("no");
            }
            this.Response.End();
        }
    }
}
