/*
 * Handles an admin request to add a content item to a category or special. It first checks for a
 * numeric class id and content-add permission. Without action "save" it writes the add form. With
 * "save" it saves the item and, for main items, also saves a copy into each extra category and
 * special listed in the post. It then collects CreateHtml calls and model add-page output for each
 * saved item and writes one script that reloads the parent grid or field list. Every path ends the
 * response.
 */
using System;
using System.Text;
using Base.Fun;
using Web.UI.Admin.Content;
using Web.UI.Admin;

namespace VelbeVio.Admin.Arti
{
    public partial class Add : Web.UI.Permissions
    {
        /// <summary>
        /// Only the value "save" triggers a save; any other action writes the add form.
        /// </summary>
        protected string action;
        /// <summary>
        /// Id returned by Arti.Add for the main item; the save counts as successful only when it
        /// passes pnumeric.
        /// </summary>
        protected string newid = "";
        /// <summary>
        /// The value "category" selects the category-mode script; the value is also echoed into the
        /// form as a hidden input so the save post sends it back.
        /// </summary>
        protected string AddType = "";
        /// <summary>
        /// Class type of the main item; copies into extra categories are saved with "0" and copies
        /// into specials with "1", matching the ClassType in their CreateHtml calls.
        /// </summary>
        protected string Type = "0";
        protected string classID = "0";
        /// <summary>
        /// Comma-separated ids of extra categories that the saved main item is copied into; entries
        /// failing pnumeric are skipped.
        /// </summary>
        protected string otherClassid = "";
        /// <summary>
        /// Comma-separated ids of extra specials handled the same way as otherClassid, but saved
        /// with type "1".
        /// </summary>
        protected string otherSpecialid = "";
        /// <summary>
        /// When numeric, the item is a sub-record tied to ArtiID, and the extra copies, the parent
        /// reload and the main model add page are all skipped.
        /// </summary>
        protected string FieldID = "";
        protected string ArtiID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            classID = Fetch.getpost("classid");
            // Without a numeric class id nothing else is read and only the parameter error alert
            // is written.
            if (classID.pnumeric())
            {
                Type = Fetch.getpost("Type").IsZero();
                // A false result writes the no-permission alert and nothing else.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true))
                {
                    action = Fetch.getpost("action").NoCon();
                    AddType = Fetch.getpost("AddType").NoCon();
                    FieldID = Fetch.getpost("FieldID");
                    ArtiID = Fetch.getpost("ArtiID").IsZero();
                    if (action.Equals("save"))
                    {
                        // Collects the CreateHtml calls for the main item and every copy so they
                        // go out together in one script block at the end.
                        StringBuilder sbcreate = new StringBuilder();
                        // Filled by Arti.Add; on failure a non-empty title is written as the error
                        // output in place of the generic failure alert.
                        string title = "";
                        //栏目ID，栏目类型，添加方式，ArtiID，FieldID,ArtiID 是关联关系
                        Web.Model.Admin.Arti newarti = new Web.Model.Admin.Arti();
                        // The third argument is "0" for the main item and "1" for the copies
                        // below; newarti receives the saved item's IsCreate, IsAudit, IsStatus and
                        // IsDel flags used later.
                        newid = Web.UI.Admin.Arti.Add(classID, Type, "0", out title, FieldID, ArtiID, out newarti);
                        if (newid.pnumeric())
                        {
                            // When the model has no add page this is empty, and no model page runs
                            // for the main item or for any copy.
                            string addpagename = Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID));
                            string otherresult = "";
                            //主栏目生成方案
                            if (!FieldID.pnumeric())
                            {
                                if (newarti.IsCreate) //监测栏目是否需要生成
                                {
                                    // For class 5, type 0 and new id 12 this appends
                                    // CreateHtml('action=contentone&classid=5&specialid=5&id=12&ClassType=0',1);
                                    // the class id fills both classid and specialid.
                                    sbcreate.Append("CreateHtml('action=contentone&classid=" + classID + "&specialid=" + classID + "&id=" + newid + "&ClassType=" + Type + "',1);");
                                }

                                //保存其他栏目
                                otherClassid = Fetch.getpost("OtherClassid");
                                otherSpecialid = Fetch.getpost("OtherSpecialid");
                                if (otherClassid.Length > 0) //关联栏目作为一个单独的信息，其FieldID为空
                                {
                                    // An input of "3,7" yields two copies, each saved with type
                                    // "0" and an empty field id and ArtiID.
                                    string[] oclassids = otherClassid.Split(',');
                                    // One instance serves every iteration; each Add call reassigns
                                    // it through out, so IsCreate is read right after the call for
                                    // that copy.
                                    Web.Model.Admin.Arti otherarti = new Web.Model.Admin.Arti();
                                    for (int i = 0; i < oclassids.Length; i++)
                                    {
                                        if (oclassids[i].pnumeric())
                                        {
                                            otherresult = Web.UI.Admin.Arti.Add(oclassids[i], "0", "1", out title, "", "", out otherarti);
                                            // A non-numeric result skips the model page and
                                            // CreateHtml for that copy only, and the loop
                                            // continues with the next id.
                                            if (otherresult.pnumeric())
                                            {
                                                if (addpagename.Length > 0)
                                                {
                                                    // The copy's model page gets Type=0 and the copy's
                                                    // own id; FieldID here is the main request's value,
                                                    // which is non-numeric on this path.
                                                    Response.Write(Model.RunFileName(addpagename + "?action=add&Type=0&ClassID=" + oclassids[i] + "&FieldID=" + FieldID + "&ID=" + otherresult));
                                                }
                                                if (otherarti.IsCreate)
                                                {
                                                    sbcreate.Append("CreateHtml('action=contentone&classid=" + oclassids[i] + "&specialid=" + oclassids[i] + "&id=" + otherresult.ToString() + "&ClassType=0',1);");
                                                }
                                            }
                                        }
                                    }
                                }
                                if (otherSpecialid.Length > 0)
                                {
                                    // Specials follow the same steps as the extra categories, but
                                    // with type "1" and no FieldID in the model page call.
                                    string[] ospecialids = otherSpecialid.Split(',');
                                    Web.Model.Admin.Arti arti = new Web.Model.Admin.Arti();
                                    for (int i = 0; i < ospecialids.Length; i++)
                                    {
                                        if (ospecialids[i].pnumeric())
                                        {
                                            otherresult = Web.UI.Admin.Arti.Add(ospecialids[i], "1", "1", out title, "", "",out arti);
                                            if (otherresult.pnumeric())
                                            {
                                                if (addpagename.Length > 0)
                                                {
                                                    Response.Write(Model.RunFileName(addpagename + "?action=add&Type=1&ClassID=" + ospecialids[i] + "&ID=" + otherresult));
                                                }
                                                if (arti.IsCreate)
                                                {
                                                    sbcreate.Append("CreateHtml('action=contentone&classid=" + ospecialids[i] + "&specialid=" + ospecialids[i] + "&id=" + otherresult.ToString() + "&ClassType=1',1);");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Runs after every successful save, for main items and sub-records
                            // alike, on the posted image list.
                            Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                            //父窗体关闭标识
                            string CloseWin = Fetch.getpost("CloseWin");
                            string parentscript = "";
                            // Only the literal "false" in CloseWin asks Model_Field.ReloadFlex for
                            // a parent reload script, and never for sub-records.
                            if (CloseWin.Equals("false") && !FieldID.pnumeric())
                            {
                                parentscript = Model_Field.ReloadFlex(classID, Type);
                            }
                            if (addpagename.Length > 0 && !FieldID.pnumeric())
                            {
                                // The main item's model page runs after those of the copies, so
                                // its output follows theirs in the response.
                                Response.Write(Model.RunFileName(addpagename + "?action=add&Type=" + Type + "&ClassID=" + classID + "&ID=" + newid));
                            }
                            string windowsscript = "";
                            if (AddType.Equals("category"))
                            {
                                // In category mode the category generation script is added only
                                // when the item is audited, flagged for generation, active and not
                                // deleted, and it is given an empty id instead of newid.
                                Window.WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                                //子栏目单个生成
                                windowsscript = parentscript + sbcreate + (newarti.IsAudit && newarti.IsCreate && newarti.IsStatus && !newarti.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, "123", "") : "");
                            }
                            else
                            {
                                Window.WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                                if (FieldID.pnumeric())
                                {
                                    // For class 5, type 0, field 2 and new id 12 this reloads grid
                                    // flex5_0_2 and calls
                                    // Content_Arti_AddField('FieldName_5_0_2',12,2,0,'ArtiModi_1_0_Form').
                                    windowsscript = parentscript + "$('#flex" + classID + "_" + Type + "_" + FieldID + "').flexReload();" + "Content_Arti_AddField('FieldName_" + classID + "_" + Type + "_" + FieldID + "'," + newid + "," + FieldID + "," + Type + ",'ArtiModi_1_0_Form');";
                                }
                                else
                                {
                                    // The main grid reload is passed newid; unlike category mode,
                                    // the generation script here does not require IsCreate and is
                                    // given the new id.
                                    windowsscript = parentscript + "$('#flex" + classID + "_" + Type + "').flexReload(null,'" + newid + "');" + sbcreate + (newarti.IsAudit && newarti.IsStatus && !newarti.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classID, Type, "123", newid) : "");
                                }
                            }

                            // The script block is written only when there is something to run.
                            if (windowsscript.Length > 0)
                            {
                                Response.Write("<script type=\"text/javascript\">" + windowsscript + "</script>");
                            }
                        }
                        else
                        {
                            // A failed save leaves newid non-numeric; the message from Arti.Add
                            // takes precedence over the generic alert.
                            if (title.Length > 0)
                            {
                                Response.Write(title);
                            }
                            else
                            {
                                Window.WindowsReturn.WindowsReturnAlert("添加失败！");
                            }
                        }
                    }
                    else
                    {
                        // The add form gets the hidden AddType input, the base page's IsOperate
                        // and UserRoles, and the 添加 layout.
                        Response.Write(Web.UI.Admin.Arti.GetAddStr(classID, "0", Type, FieldID, "<input type=\"hidden\" value=\"" + AddType + "\" name=\"AddType\" />", IsOperate,
                             Web.Model.Admin.Content.Model_Layout.TypeLayout.添加, "", UserRoles
                           ));
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            // Every branch ends here, so no page markup is rendered after the written output.
            Response.End();
        }
    }
}
