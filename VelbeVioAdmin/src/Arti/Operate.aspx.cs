/*
 * Sets or lists the position properties of selected content items. Both branches need a numeric
 * classid, a numeric comma-separated id list and add-content permission. With action=save,
 * Arti.SaveProperty stores the posted flags and may hand back extra script through modelname; the
 * model file then runs and the grid reloads. Otherwise the model's position fields are rendered
 * into str as checkbox list items for the page.
 */
using System;
using System.Collections.Generic;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Model.Admin.Content;
using UserGroup = Web.UI.Admin.Manager.UserGroup;
using Web.Model.Admin.Manager;
using Users = Web.UI.Admin.Manager.Users;
using Roles = Web.UI.Admin.Manager.Roles;
using CatagroyPermissions = Web.UI.Admin.Manager.CatagroyPermissions;
using Base.Fun;
namespace VelbeVio.Admin.Arti
{
    public partial class Operate : Web.UI.Permissions
    {
        /// <summary>
        /// id, classID and Type are exposed to the page so the form can post them back on save.
        /// </summary>
        protected string id = "";
        protected string classID = "";
        protected string Type = "0";
        /// <summary>
        /// Holds the HTML list items built on a non-save request; it stays empty on save.
        /// </summary>
        protected System.Text.StringBuilder str = new System.Text.StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");
            classID = Fetch.getpost("classid");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(classID) && fun.pnumeric(id.Replace(",", "")))
            {
                Type = fun.IsZero(Fetch.getpost("Type"));
                if (CatagroyPermissions.AddContent(classID, Type, true))
                {
                    if (action.Equals("save"))
                    {
                        string modelname = "";
                        // When SaveProperty returns false, no alert is written and the page falls
                        // through to render normally.
                        if (Web.UI.Admin.Arti.SaveProperty(classID, id, Type, ref modelname))
                        {
                            string filestr = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, ""));//获得文件名
                            if (filestr.Length > 0)
                            {
                                Response.Write(Web.UI.Admin.Content.Model.RunFileName(filestr + "?action=property&Type=" + Type + "&ClassID=" + classID + "&ID=" + id));//执行文件  加载数据
                            }
                            WindowsReturn.WindowsReturnAlert(true, "属性修改成功。");
                            // The script tag is opened here and closed below, so modelname's
                            // script, if any, runs in the same block after the grid reload.
                            Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, false));
                            if (modelname.Length > 0)
                            {
                                Response.Write(modelname);
                            }
                            Response.Write("</script>");
                            Response.End();
                        }
                    }
                    else
                    {
                        string modelid = "";
                        string modelname = "";

                        if (Type.Equals("0"))
                        {
                            modelid = Web.UI.Admin.Category.GetModelId(classID);
                            // The model id and model name found here are both passed to
                            // GetModelPosid to pick the position fields.
                            modelname = Web.UI.Admin.Category.GetClass_Model(classID);
                        }
                        else
                        {
                            modelid = Web.UI.Admin.Special.GetModelId(classID);
                            modelname = Web.UI.Admin.Special.GetSpecial_Model(classID);
                        }
                        List<Web.Model.Admin.Content.Model_Field> modellist = Web.UI.Admin.Content.Model_Field.GetModelPosid(modelid, modelname);
                        int i = 0;
                        foreach (Web.Model.Admin.Content.Model_Field model in modellist)
                        {
                            // A field of type isaudit is listed only when IsAudit is true; every
                            // other field is listed.
                            if (!model.FieldType.Equals("isaudit") || IsAudit)
                            {
                                // Each item pairs a field checkbox named by FieldName with a
                                // FieldName_user box checked by default. i advances only for
                                // listed fields, so each label targets its own checkbox id.
                                str.Append("<li><span style=\"float:right;\"><input type=\"checkbox\" checked=\"checked\" value=\"1\" name=\"" + model.FieldName + "_user\" />有效</span><input type=\"checkbox\" value=\"1\" name=\"" + model.FieldName + "\" id=\"iid_" + i.ToString() + "\" /><label for=\"iid_" + i.ToString() + "\">" + model.Description + "</label></li>");
                                i++;
                            }
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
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
