/*
 * Edits a workflow and rebuilds its list of auditors. With a numeric id and no action "save", the
 * workflow is read into the fields for the form. With "save", the posted fields update the
 * workflow. On success, every Workflow_User row for it is deleted and inserted again from the
 * posted role and user lists. The response ends after a save or an invalid id.
 */
using System;
using System.Web;
using System.Web.UI;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;
using Base.Fun;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    /// <summary>
    /// 编辑工作流
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected string id = "";
        protected string Title = "";
        protected string Content = "";
        protected string AuditLevel = "";
        protected string AuditType = "";
        protected string IsOpen = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                string action = Fetch.getpost("action");
                if (action == "save")
                {
                    Title = fun.NoSql(Fetch.getpost("Title"));
                    Content = fun.NoSql(Fetch.getpost("Content"));
                    AuditLevel = fun.IsZero(Fetch.getpost("AuditLevel"));
                    AuditType = fun.IsZero(Fetch.getpost("AuditType"));
                    IsOpen = fun.IsZero(Fetch.getpost("IsOpen"));

                    Web.Model.Admin.System.Workflow model = new Web.Model.Admin.System.Workflow();
                    model.ID = id;
                    model.Title = Title;
                    model.Content = Content;
                    model.AuditLevel = AuditLevel;
                    model.AuditType = AuditType;
                    model.IsOpen = IsOpen;

                    Web.BLL.Admin.System.Workflow wf = new Web.BLL.Admin.System.Workflow();
                    // Auditor rows are rewritten only when Update succeeds, so a failed update
                    // leaves the old assignments in place.
                    if (wf.Update(model))
                    {
                        Web.BLL.Admin.System.Workflow_User wfu = new Web.BLL.Admin.System.Workflow_User();
                        // One Workflow_User object is reused for every insert. WFID and IsAudit
                        // are set once here and carry through each Insert until IsAudit changes to
                        // "1" below. Type, UserID and Step are reassigned for each row.
                        Web.Model.Admin.System.Workflow_User wfmodel = new Web.Model.Admin.System.Workflow_User();
                        wfmodel.WFID = id;
                        wfmodel.IsAudit = "0";
                        // Deleting first makes the save a full replace. Without it, auditors
                        // removed in the form would stay, and re-posted ones would be inserted a
                        // second time.
                        wfu.Delete(id);

                        // Each level i from 1 to AuditLevel reads RoleID_0_i and UsersID_0_i.
                        // Example: AuditLevel "2", RoleID_0_1 "3,4" and UsersID_0_2 "7" insert
                        // role 3 and role 4 with Step 1 and Type 1, then user 7 with Step 2 and
                        // Type 0.
                        for (int i = 1; i <= int.Parse(AuditLevel); i++)
                        {
                            string RoleIDS = Fetch.getpost("RoleID_0_" + i);
                            string UserIDS = Fetch.getpost("UsersID_0_" + i);
                            // A list is used only if it passes fun.pnumeric once its commas are
                            // removed. Empty entries from stray commas are then dropped by
                            // RemoveEmptyEntries.
                            if (fun.pnumeric(RoleIDS.Replace(",", "")))
                            {
                                wfmodel.Type = "1";
                                string[] RoleIDList = RoleIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string RoleID in RoleIDList)
                                {
                                    wfmodel.UserID = RoleID;
                                    wfmodel.Step = i.ToString();
                                    wfu.Insert(wfmodel);
                                }
                            }
                            if (fun.pnumeric(UserIDS.Replace(",", "")))
                            {
                                wfmodel.Type = "0";
                                string[] UserIDList = UserIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string UserID in UserIDList)
                                {
                                    wfmodel.UserID = UserID;
                                    wfmodel.Step = i.ToString();
                                    wfu.Insert(wfmodel);
                                }
                            }
                        }
                        // RoleID_1 and UsersID_1 become rows with IsAudit "1" and Step "0", kept
                        // apart from the numbered levels. Roles get Type "1" and users Type "0",
                        // as in the loop above.
                        string baweidRole = Fetch.getpost("RoleID_1");
                        string[] baweidRoleIDList = baweidRole.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        wfmodel.IsAudit = "1";
                        wfmodel.Type = "1";
                        foreach (string RoleID in baweidRoleIDList)
                        {
                            wfmodel.UserID = RoleID;
                            wfmodel.Step = "0";
                            wfu.Insert(wfmodel);
                        }

                        string baweidUser = Fetch.getpost("UsersID_1");
                        string[] baweidUserIDList = baweidUser.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        wfmodel.IsAudit = "1";
                        wfmodel.Type = "0";
                        foreach (string UserID in baweidUserIDList)
                        {
                            wfmodel.UserID = UserID;
                            wfmodel.Step = "0";
                            wfu.Insert(wfmodel);
                        }

                        Web.UI.Admin.System.Workflow.Dispose();
                        WindowsReturn.WindowsReturnAlert(true, "工作流修改成功。");
                        Response.Write(GridReload.flexReload("flex1", true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                    }
                    Response.End();
                    return;
                }
                // The load path fills the protected fields from the stored workflow so the form
                // shows its current values.
                Web.BLL.Admin.System.Workflow wfRead = new Web.BLL.Admin.System.Workflow();
                Web.Model.Admin.System.Workflow readModel = wfRead.Read(id);
                Title = readModel.Title;
                Content = readModel.Content;
                AuditLevel = readModel.AuditLevel;
                AuditType = readModel.AuditType;
                IsOpen = readModel.IsOpen;
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
                return;
            }
        }
    }
}
