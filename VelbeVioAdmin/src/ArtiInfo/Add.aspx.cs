/*
 * Handles the add form for list entries. On action=save it builds an ArtiModel.Info from the
 * posted fields and passes it to ArtiFun.Info.Add, with the view kind taken from View. On success
 * it sets the VelbeVioArtiInfo session flag, which List_View checks before it returns refreshed
 * options, and it writes a reload script for the Classflex1 grid. Without action=save the page
 * only fills its protected fields for rendering.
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
    public partial class Add : Web.UI.Permissions
    {
        /// <summary>
        /// These fields are read back from the request so the rendered form can carry them into the
        /// save post.
        /// </summary>
        protected string action = "", FieldType = "";
        protected string Type = "";
        protected string ClassID = "";

        protected void Page_Load(object sender, EventArgs e)
        {         
            action = Fetch.getpost("action");
            FieldType = Fetch.getpost("FieldType");

            Type = Fetch.getpost("Type");
            ClassID = Fetch.getpost("ClassID");
            if (action.Equals("save"))
            {
                string strView = Fetch.getpost("View");
                string strTitle = fun.NoSql(Fetch.post("Title"));
                string strUrl = fun.NoCon(Fetch.post("Url"));
                if (strTitle.Length > 0)
                {
                    ArtiModel.Info model = new ArtiModel.Info();
                    model.FieldType = FieldType;
                    // Type and ClassID are decided together. When ClassID fails fun.pnumeric, both
                    // are stored as "0" rather than keeping a posted Type with no usable class.
                    if (fun.pnumeric(ClassID))
                    {
                        model.Type = Type;
                        model.ClassID = ClassID;
                    }
                    else
                    {
                        model.Type = "0";
                        model.ClassID = "0";
                    }
                    model.Title = strTitle;
                    model.Url = strUrl;
                    ArtiFun.Info bll = new ArtiFun.Info();
                    // View must be an integer string, because its value is parsed and cast to
                    // InfoViewSelect. An empty or non-numeric View makes int.Parse throw before
                    // Add runs.
                    if (bll.Add((ArtiModel.InfoView.InfoViewSelect)int.Parse(strView), model))
                    {
                        Base.Fun.Session.AddSession("VelbeVioArtiInfo", "1");
                        WindowsReturn.WindowsReturnAlert(true, "添加成功。");
                        Response.Write(GridReload.flexReload("Classflex1", true));
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：添加失败（或存在相同项）。");
                        Response.End();
                    }
                }
                else 
                {
                    // An empty Title, after fun.NoSql, returns an alert that points at the Title
                    // field, and nothing is saved.
                    WindowsReturn.WindowsReturnAlert("错误：标题必须填写。", "Title");
                    Response.End();
                }
            }
        }
    }
}
