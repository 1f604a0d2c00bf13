/*
 * Reads or saves the setup rule, IsAlone and IsExpand, for a given FieldType, Type and ClassID
 * through ArtiFun.Info_Setup. Without action=save it loads the stored rule so the protected fields
 * can prefill the form. With action=save, AdminAction "1" deletes the rule and any other value
 * updates it; a log entry is then added and the Classflex1 grid is reloaded. Unlike Add, Del, Modi
 * and Order, this page does not set the VelbeVioArtiInfo session flag.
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
    public partial class Operate : Web.UI.Permissions
    {        
        protected string FieldType;
        protected string action = "";
        protected string Type = "";
        protected string ClassID = "";

        protected string IsAlone = "";
        protected string IsExpand = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            FieldType = Fetch.getpost("FieldType");

            Type    = Fetch.getpost("Type");
            ClassID = Fetch.getpost("ClassID");

            // Only the part of ClassID before the first '|' is kept, so "12|News" becomes "12". A
            // value with no '|' is kept whole.
            ClassID = ClassID.Split('|')[0];

            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                // Both flags go through fun.IsZero before they are stored on the model.
                IsAlone  = fun.IsZero(Fetch.getpost("IsAlone"));
                IsExpand = fun.IsZero(Fetch.getpost("IsExpand"));

                string AdminAction = Fetch.getpost("AdminAction");
                string strView = Fetch.getpost("View");
                ArtiModel.Info_Setup model = new ArtiModel.Info_Setup();
                model.FieldType = FieldType;
                model.Type = Type;
                model.ClassID = ClassID;
                model.IsAlone = IsAlone;
                model.IsExpand = IsExpand;

                ArtiFun.Info_Setup bll = new ArtiFun.Info_Setup();
                // Del and Update return nothing used here, so every save shows a success alert and
                // writes a log entry.
                if (AdminAction.Equals("1"))
                {
                    bll.Del((ArtiModel.InfoView.InfoViewSelect)int.Parse(strView), model);
                    WindowsReturn.WindowsReturnAlert(true, "规则删除成功。");
                    Base.Log.Log.Add(4, "Sys_Arti_Info");
                    Response.Write(GridReload.flexReload("Classflex1", true));
                }
                else
                {
                    bll.Update(model, (ArtiModel.InfoView.InfoViewSelect)int.Parse(strView));
                    WindowsReturn.WindowsReturnAlert(true, "规则更新成功。");
                    Base.Log.Log.Add(4, "Sys_Arti_Info");
                    Response.Write(GridReload.flexReload("Classflex1", true));
                }

                Response.End();
            }
            else
            {
                ArtiModel.Info_Setup model1 = new ArtiModel.Info_Setup();
                model1.FieldType = FieldType;
                model1.Type = Type;
                model1.ClassID = ClassID;

                ArtiFun.Info_Setup bll = new ArtiFun.Info_Setup();
                // View replaces model1 with the stored rule. A null result leaves IsAlone and
                // IsExpand at their empty defaults.
                model1 = bll.View(model1);
                if (model1 != null)
                {
                    IsAlone = model1.IsAlone;
                    IsExpand = model1.IsExpand;
                }
            }
        }
    }
}
