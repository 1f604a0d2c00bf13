/*
 * Handles the super-admin request that changes a category's type and its bound content model. The
 * request passes through a chain of checks: the caller's rights, a numeric ClassID, a category
 * that can be loaded, and an empty answer from ReadModiyType. Any failed check shows an alert and
 * ends the request. With action=save it checks the posted type and model, refuses an unchanged
 * pair, then stores the change and writes a script that redraws the category's tree row. Without a
 * save it copies the stored values into the protected fields for the edit form.
 */
using System;

namespace VelbeVio.Admin.Category
{
    using Web.Model.Admin;
    using Web.Model.Admin.Manager;
    using Web.Model.Admin.System;
    using Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Manager;
    using Web.UI.Admin.System;

    public partial class Modi_Type : Permissions
    {
        /// <summary>
        /// These fields start with defaults. A plain view fills them from the stored category, and
        /// a save fills Type and ModelID from the posted form.
        /// </summary>
        protected string ClassID = "";
        protected string ClassName = "";
        protected string Type = "0";
        protected string ModelID = "0";
        /// <summary>
        /// Holds the loaded category. After a successful save it is read again so the tree row is
        /// built from the new type and model.
        /// </summary>
        protected Web.Model.Admin.Category cate = new Web.Model.Admin.Category();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (SuperAdmin)
            {
                ClassID = Base.Fun.Fetch.getpost("ClassID");
                if (Base.Fun.fun.pnumeric(ClassID))
                {
                    Web.UI.Admin.Category cls = new Web.UI.Admin.Category();
                    if (cls.ViewOne(ref cate, ClassID))
                    {
                        // An empty result means the change is allowed. Any other text is shown to
                        // the user as the error.
                        string Modi = cls.ReadModiyType(cate.Type, cate.ClassId, cate.ModelId);
                        if (string.IsNullOrEmpty(Modi))
                        {
                            string action = Base.Fun.Fetch.getpost("action");
                            if (action.Equals("save"))
                            {
                                Type = Base.Fun.Fetch.post("Type");
                                ModelID = Base.Fun.Fetch.post("ModelID");
                                // Only type "0" carries a model, so it needs a numeric ModelID.
                                // Any other type forces ModelID to "0". For example, posting Type
                                // "1" with ModelID "5" stores model "0".
                                if (Type.Equals("0"))
                                {
                                    if (!Base.Fun.fun.pnumeric(ModelID))
                                    {
                                        Window.WindowsReturn.WindowsReturnAlert("错误：请选择模型。");
                                        Response.End();
                                    }
                                }
                                else
                                {
                                    ModelID = "0";
                                }
                                // Rejects a save that changes nothing. For example, if the stored
                                // type is "0" with model "5" and the post is Type "0" with ModelID
                                // "5", the save is refused. For any other type, an equal type
                                // alone counts as no change, since ModelID was already forced to
                                // "0".
                                if (Type.Equals(cate.Type))
                                {
                                    if (cate.Type == "0")
                                    {
                                        if (cate.ModelId.Equals(ModelID))
                                        {
                                            Window.WindowsReturn.WindowsReturnAlert("错误：栏目信息没有改变，不需要保存。");
                                            Response.End();
                                        }
                                    }
                                    else
                                    {
                                        Window.WindowsReturn.WindowsReturnAlert("错误：栏目信息没有改变，不需要保存。");
                                        Response.End();
                                    }
                                }
                                if (cls.SetModiyType(cate.Type, cate.ClassId, Type, ModelID))
                                {
                                    // Reloading here makes OrderId, Depth and the other values
                                    // used in the script reflect the saved state.
                                    cls.ViewOne(ref cate, cate.ClassId);
                                    Window.WindowsReturn.WindowsReturnAlert(true, "栏目类型修改成功。");
                                    var userlist = cls.ReadDataUser();
                                    Web.Model.Admin.System.SiteInfo modelInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    // Builds one inline script. It hands TreeGridModi the parent
                                    // id, the row data from ViewTreeData, and the four permission
                                    // flags written as 1 or 0. The script targets the node id
                                    // "#node-{Depth}-{ClassId}". The markup from CreateClass is
                                    // appended inside the same script element.
                                    Response.Write("<script type=\"text/javascript\">TreeGridModi('.treeTable','" + cls.GetParentId(cate.OrderId) + "',CategoryList([" + cls.ViewTreeData(cate, SuperAdmin, userlist, modelInfo.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + ",1,1,1),'#node-" + cate.Depth + "-" + cate.ClassId + "');" + Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, "0", "0", "") + "</script>");
                                }
                                // Ends the save request whether or not SetModiyType succeeded.
                                Response.End();
                            }
                            else
                            {
                                // This is a plain view, so the form shows the category's current
                                // values.
                                ClassName = cate.ClassName;
                                Type = cate.Type;
                                ModelID = cate.ModelId;
                            }
                        }
                        else
                        {
                            Window.WindowsReturn.WindowsReturnAlert(Modi);
                            Response.End();
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关栏目信息。");
                        Response.End();
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    Response.End();
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：您的权限不够。");
                Response.End();
            }
        }
    }
}
