/*
 * Creates a workflow from posted form values, then stores its participants. After Workflow.Insert
 * returns an ID that fun.pnumeric accepts, it writes Workflow_User rows for the roles and users of
 * each audit step from 1 to AuditLevel. It then writes IsAudit 1 rows at step 0 for the RoleID_1
 * and UsersID_1 lists. Web.UI.Admin.System.Workflow.Dispose is called before the flex1 grid reload
 * script is sent.
 */
using System;
using System.Web;
using System.Web.UI;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    /// <summary>
    /// 增加工作流
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string Title = fun.NoSql(Fetch.getpost("Title"));
                string Content = fun.NoSql(Fetch.getpost("Content"));
                string AuditLevel = fun.IsZero(Fetch.getpost("AuditLevel"));
                string AuditType = fun.IsZero(Fetch.getpost("AuditType"));
                string IsOpen = fun.IsZero(Fetch.getpost("IsOpen"));

                Web.Model.Admin.System.Workflow model = new Web.Model.Admin.System.Workflow();
                model.Title = Title;
                model.Content = Content;
                model.AuditLevel = AuditLevel;
                model.AuditType = AuditType;
                model.IsOpen = IsOpen;

                Web.BLL.Admin.System.Workflow wf = new Web.BLL.Admin.System.Workflow();
                // Insert returns the model whose ID links every Workflow_User row to this
                // workflow. An ID that fun.pnumeric rejects is reported as a failed add, and no
                // participant rows are written.
                model = wf.Insert(model);

                if (fun.pnumeric(model.ID))
                {
                    // One wfmodel instance is reused for every insert. Each block sets Type,
                    // UserID and Step before Insert, and IsAudit carries over from the block that
                    // last set it.
                    Workflow_User wfu = new Workflow_User();
                    Web.Model.Admin.System.Workflow_User wfmodel = new Web.Model.Admin.System.Workflow_User();
                    wfmodel.WFID = model.ID;
                    wfmodel.IsAudit = "0";

                    // AuditLevel comes from fun.IsZero and is parsed on each pass. For example,
                    // AuditLevel 2 reads RoleID_0_1, UsersID_0_1, RoleID_0_2 and UsersID_0_2 and
                    // writes their rows with Step 1 and Step 2.
                    for (int i = 1; i <= int.Parse(AuditLevel) ; i++)
                    {
                        string RoleIDS = Fetch.getpost("RoleID_0_" + i);
                        string UserIDS = Fetch.getpost("UsersID_0_" + i);
                        // Commas are removed only for this check, so a list such as "3,5," is
                        // tested as 35. It is then split with empty entries dropped, giving one
                        // Type 1 role row each for 3 and 5.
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
                            // Type 0 marks user rows, as Type 1 marks role rows, and one step may
                            // carry both kinds.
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
                    // These rows sit outside the numbered steps with Step 0 and IsAudit 1. An
                    // empty value splits into nothing and writes no rows.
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
                    WindowsReturn.WindowsReturnAlert(true, "工作流添加成功");
                    Response.Write(GridReload.flexReload("flex1", true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：添加失败。");
                }
                Response.End();
            }
        }
    }
}
