/*
 * Prepares the recycle-bin list for one column. It requires a numeric classID and the AddContent
 * permission for it, and loads paging and upload settings from SiteInfo. It then chooses a sort:
 * on action view it checks the column's model and loads layout sizes, permission flags, the user's
 * saved list view and search strings; otherwise it takes sortname and sortorder from the request.
 * The protected fields carry all of this to the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Base.Fun;
using Web.BLL;
using VelbeVio.Window;
using Web.Model.Admin;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Management = Web.UI.Admin.Arti;
using System.Data; namespace VelbeVio.Admin.Arti {
    public class Recycle : Permissions {

        protected void Page_Load(object sender, EventArgs e) {

            function = "Recycle";
            //知道栏目ID、娘家ID
            this.classID = Fetch.getpost("classID");
            this.ArtiID = Fetch.getpost("ArtiID");
            this.NoTreeList = Fetch.getpost("NoTreeList");
            this.Type = fun.IsZero(Fetch.getpost("Type"));
            if (fun.pnumeric(this.classID)) {
                Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                PageSize = site.PageSize;
                // The upload paths are replaced by the site's values only when IsOpenSecondDomain
                // is 1; otherwise the empty field defaults stay.
                if (site.IsOpenSecondDomain.Equals(1)) {
                    UploadUrl = site.UpFilePath;
                    UploadWebUrl = site.PicDomainUrl;
                }
                //读取权限
                if (CatagroyPermissions.AddContent(this.classID, Type, true)) {
                    page = Fetch.post("page");
                    // page comes only from POST; anything non-numeric, including an empty value,
                    // falls back to 1.
                    if (!fun.pnumeric(page)) {
                        page = "1";
                    }
                    action = Fetch.getpost("action");
                    if (action.Equals("view")) {
                        //得到栏目模型ID

                        ModelID = Management.GetModelID(Type, this.classID);
                        // A non-numeric ModelID, or a model with no name, stops the request here.
                        // The message for a missing model differs between Type 0 and any other
                        // Type.
                        if (!fun.pnumeric(ModelID)) {
                            WindowsReturn.WindowsReturnAlert("错误：获取模型ID错误。");
                            Response.End();
                        } else if (string.IsNullOrEmpty(Model.GetModelName(ModelID))) {
                            if (Type.Equals("0")) {
                                WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请更换栏目的模型。");
                            } else {
                                WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请重新建立栏目。");
                            }
                            Response.End();
                        }
                        wz = Management.WinSizeMess(Type, this.classID, "", UserRoles);

                        // The same permission check, this time through the ref overload, fills
                        // IsOperate, IsAdd, IsModi, IsDel and IsAudit for the page.
                        CatagroyPermissions.AddContent(this.classID, Type, true, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit);//操作的权限
                        Web.Model.Admin.Content.Model_View mv = new Web.Model.Admin.Content.Model_View();
                        mv.Type = Type;
                        mv.ListType = "0";
                        mv.UserID = base.UserID;
                        mv.ClassID = this.classID;
                        // The query asks for this user's saved view of this column and Type, with
                        // ListType 0 and IsType 3; View returns the filled model.
                        mv.IsType = "3";
                        Model_View mvview = new Model_View();
                        mv = mvview.View(mv);
                        // A numeric Field is a field id of the model and is turned into its
                        // FieldName, while the direction is kept in Width. For example, Field 5
                        // gives the name of field 5, and Width desc gives sortorder desc.
                        if (fun.pnumeric(mv.Field)) {
                            Web.Model.Admin.Content.Model_Field mField = Model_Field.GetInfo(ModelID, mv.Field);
                            sortname = mField.FieldName;
                        }
                        sortorder = mv.Width;
                        SearchStr = Web.UI.Admin.Arti.SearchStrArti(this.classID, Type);
                        SearchStrAll = Web.UI.Admin.Arti.SearchStrArtiAll(this.classID, Type);
                    } else {
                        sortname = Fetch.getpost("sortname");
                        sortorder = Fetch.getpost("sortorder");
                    }
                    // On either path, an empty sortname resets both values to ID desc. A view with
                    // no numeric Field therefore also ends on ID desc, discarding Width.
                    if (sortname.Length == 0) {
                        sortname = "ID";
                        sortorder = "desc";
                    }
                } else {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                    Response.End();
                }
            } else {
                WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
            }
        }
        protected string action = "";
        protected string page = "";
        protected string SearchStr = "";
        protected string sortname = "";
        protected string sortorder = "";
        protected string SearchStrAll = "";
        protected string classID = "";
        protected string NoTreeList = "";
        protected string Type = "0";
        protected string ArtiID = "";
        protected string PageSize = "15";
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";
        protected string ModelID = "";
        protected string tableName = "";
        protected Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size> wz = new Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size>();
    }
}
