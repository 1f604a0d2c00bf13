/*
 * Saves a new ordering for list entries. The posted orderid string becomes Orders on a model keyed
 * by FieldType, and that model is handed to ArtiFun.Info.SetOrders. On success the page reloads
 * the Classflex1 grid and sets the VelbeVioArtiInfo session flag read by List_View; on failure it
 * shows an alert. An empty FieldType or orderid ends the response with nothing written.
 */
using System;
using System.Web;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using SysModel = Web.Model.Admin.System;
using SysBLL = Web.UI.Admin.System;
using Manager = Web.UI.Admin.Manager;
using ArtiFun = Web.UI.Admin.ArtiFun;
using ArtiModel = Web.Model.Admin.ArtiFun;

namespace VelbeVio.Admin.ArtiInfo
{
    public partial class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string FieldType =  Fetch.getpost("FieldType");
            // The view value is read under the lower-case key view, goes through fun.IsZero, and
            // is then parsed by int.Parse for the InfoViewSelect cast.
            string strView = fun.IsZero(Fetch.getpost("view"));

            if (FieldType.Length > 0)
            {
                string orderid = Fetch.getpost("orderid");
                if (orderid.Length > 0)
                {
                    ArtiModel.Info model = new ArtiModel.Info();
                    model.FieldType = FieldType;
                    model.Orders = orderid;

                    ArtiFun.Info  artiinfo = new ArtiFun.Info();
                    // SetOrders gets the whole orderid string unchanged, so this page does no
                    // splitting or validation of it.
                    if (!artiinfo.SetOrders(model, (ArtiModel.InfoView.InfoViewSelect)int.Parse(strView)))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：排序失败。");
                    }
                    else
                    {
                        Response.Write(GridReload.flexReload("Classflex1", true));
                        Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                    }
                }
            }

            // Every path, including those with empty input, ends the response here.
            this.Response.End();
        }
    }
}
