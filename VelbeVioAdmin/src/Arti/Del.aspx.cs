/*
 * Deletes one or more content items. Arti.Del is passed false when action is "recycle" and true
 * otherwise. The id list must be numeric once commas are removed, and the user needs content-add
 * permission on the class; main items must also pass AddUserRole. Before deleting a main item it
 * runs the class generation script. After a successful Del it runs the model's del or delrecycle
 * page and writes the parent or field-removal script.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin;

namespace VelbeVio.Admin.Arti
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id;
            string Type = "0";
            string classID = "";
            string FieldID = "";
            string action = "";
            id = Fetch.getpost("id");
            classID = Fetch.getpost("classID");
            FieldID = Fetch.getpost("FieldID");
            action = Fetch.getpost("action");
            // Commas are stripped before the numeric test, so "3,7" passes as two ids; a list that
            // fails writes nothing before the response ends.
            if (id.Replace(",", "").pnumeric())
            {
                Type = Fetch.getpost("Type").IsZero();
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true))
                {
                    // The delete is refused only when AddUserRole fails and there is no numeric
                    // FieldID; sub-records skip that check.
                    if (!Web.UI.Admin.Arti.AddUserRole(Type, classID, id) && !FieldID.pnumeric())
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：你没有权限操作。");
                    }
                    else
                    {
                        //删除前生成栏目
                        if (!FieldID.pnumeric())
                        {
                            // Runs with "125" and the ids before Arti.Del, while the items still
                            // exist; its return value is not written.
                            Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, "125", id);
                        }
                        string parentscript = "";
                        // parentscript is filled by Del and is written only for main items outside
                        // recycle mode.
                        bool result = Web.UI.Admin.Arti.Del(classID, id, Type, FieldID, (action.Equals("recycle") ? false : true), out parentscript);
                        if (result) //删除成功
                        {
                            string addpagename = Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID));
                            // Outside recycle mode the model del page and parentscript apply only
                            // to main items, so sub-record deletions write just the success alert.
                            if (!action.Equals("recycle"))
                            {
                                //生成删除文件
                                if (!FieldID.pnumeric())
                                {
                                    if (addpagename.Length > 0)
                                    {
                                        Response.Write(Model.RunFileName(addpagename + "?action=del&Type=" + Type + "&ClassID=" + classID + "&FieldID=" + FieldID + "&ID=" + id));
                                    }
                                    if (!String.IsNullOrEmpty(parentscript))
                                    {
                                        Response.Write("<script type=\"text/javascript\">" + parentscript + "</script>");
                                    }
                                }
                            }
                            else
                            {
                                if (addpagename.Length > 0)
                                {
                                    // In recycle mode the model page gets action=delrecycle for
                                    // main items and sub-records alike.
                                    Response.Write(Model.RunFileName(addpagename + "?action=delrecycle&Type=" + Type + "&ClassID=" + classID + "&ID=" + id));
                                }
                                //删除图文组的首要信息也删除表中的信息
                                if (FieldID.pnumeric())
                                {
                                    // For class 5, type 0, field 2 and id 12 this calls
                                    // Content_Arti_RemoveField('FieldName_5_0_2', '12').
                                    Response.Write("<script type=\"text/javascript\">" +
                                    "Content_Arti_RemoveField('FieldName_" + classID + "_" + Type + "_" + FieldID + "', '" + id + "');" +
                                    "</script>");
                                }
                            }
                            Window.WindowsReturn.WindowsReturnAlert(true, "删除成功！");
                        }
                        else
                        {
                            Window.WindowsReturn.WindowsReturnAlert("删除失败！");
                        }
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }
            Response.End();
        }
    }
}
