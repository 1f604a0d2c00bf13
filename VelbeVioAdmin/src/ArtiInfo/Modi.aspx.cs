/*
 * Edits one list entry identified by the posted id. Without action=save, a numeric id fills the
 * protected Title, Url, Type and ClassID fields from ArtiFun.Info.View to prefill the form. With
 * action=save, it builds an ArtiModel.Info from the posted values and passes it to Modiy. Success
 * sets the VelbeVioArtiInfo session flag read by List_View and reloads the Classflex1 grid with
 * this id. A non-numeric id stops with a parameter-error alert in both modes.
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
    public partial class Modi : Web.UI.Permissions
    {
        protected string action = "", id = "";
        protected string FieldType = "";
        protected string Type = "";
        protected string ClassID = "";
        protected string Title = "";
        protected string Url = "";
        protected void Page_Load(object sender, EventArgs e)
        {          
            action = Fetch.getpost("action");
            FieldType = Fetch.getpost("FieldType");
            string strView = Fetch.getpost("View");
            Fetch.getpost("Type");
            Fetch.getpost("ClassID");
            id = Fetch.getpost("id");

            if (fun.pnumeric(id))
            {
                #region save

                if (action.Equals("save"))
                {
                    // On save, the type and class come from MType and MClassID rather than from
                    // the Type and ClassID parameters read above. This lets the stored values
                    // differ from the ones the page was opened with.
                    Type = Fetch.getpost("MType");
                    ClassID = Fetch.getpost("MClassID");

                    Title = fun.NoSql(Fetch.post("Title"));
                    Url = fun.NoCon(Fetch.post("Url"));


                    if (Title.Length > 0)
                    {
                        ArtiModel.Info model = new ArtiModel.Info();
                        model.Id = id;
                        model.FieldType = FieldType;
                        model.Title = Title;
                        model.Url = Url;
                        model.Type = Type;
                        model.ClassID = ClassID;

                        ArtiFun.Info bll = new ArtiFun.Info();
                        // View must be an integer string for this cast, otherwise int.Parse throws
                        // before Modiy runs.
                        if (bll.Modiy(model, (Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect)int.Parse(strView)))
                        {
                            Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                            WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                            Response.Write(GridReload.flexReload("Classflex1", id, true));
                            Response.End();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：修改失败（或存在相同项）。");
                            Response.End();
                        }
                    }
                    else 
                    {
                        // An empty Title, after fun.NoSql, alerts with focus on the Title field
                        // and leaves the stored entry unchanged.
                        WindowsReturn.WindowsReturnAlert("错误：标题必须填写。", "Title");
                        Response.End();
                    }
                    // This return also keeps the save branch from running the form-loading code
                    // below.
                    return;
                }

                #endregion

                
                //表单赋值
                ArtiFun.Info bll1 = new ArtiFun.Info();
                ArtiModel.Info model1 = bll1.View(id);
                // When no entry is found, the fields keep their empty defaults and the form
                // renders blank.
                if (model1 != null)
                {
                    Title = model1.Title;
                    Url = model1.Url;
                    Type = model1.Type;
                    ClassID = model1.ClassID;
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
