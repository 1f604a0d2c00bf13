/*
 * Deletes one list entry by the posted id through ArtiFun.Info.Del, with View cast to
 * InfoViewSelect to choose the view. A non-numeric id returns a parameter-error alert and touches
 * no data. Success sets the VelbeVioArtiInfo session flag so that List_View will return refreshed
 * options, and it reloads the Classflex1 grid.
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
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.post("id");
            Fetch.getpost("FieldType");
            Fetch.getpost("Type");
            Fetch.getpost("ClassID");
            Fetch.getpost("ObjName");
            string strView = Fetch.getpost("View");

            // The id is checked with fun.pnumeric before it reaches the delete call. View must
            // also parse as an integer for the cast below.
            if (fun.pnumeric(id))
            {
                ArtiFun.Info bll = new ArtiFun.Info();
                if (bll.Del(id, (ArtiModel.InfoView.InfoViewSelect)(int.Parse(strView))))
                {
                    Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                    WindowsReturn.WindowsReturnAlert(true, "删除成功。");
                    Response.Write(GridReload.flexReload("Classflex1", true));
                    Response.End();
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：删除失败。");
                    Response.End();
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
