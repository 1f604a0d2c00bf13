/*
 * Shows and records workflow audits of one document in a category (Type "0") or a special. It
 * resolves the class's workflow and model, loads the document, and refuses drafts and deleted
 * items. A plain request writes a panel with one button per audit step, styled from the stored
 * audit value, plus a hidden Step field, a rejection box for auditors and the workflow log. With
 * action=save it computes the new audit value for the chosen step, then stores and logs it. It
 * updates task messages and writes a script that reloads the grid row and may regenerate HTML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using VelbeVio.Window;
using System.Web;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// Lists_AuditWorkFlow 工作流审核
    /// </summary>
    public class Lists_AuditWorkFlow : Web.UI.Permissions
    {
        protected string Type = "";
        protected string ClassID = "";
        protected string ID = "";
        /// <summary>
        /// Collects the panel HTML; used only by the non-save request.
        /// </summary>
        protected StringBuilder str = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Type = fun.IsZero(Fetch.getpost("Type"));
            this.ClassID = Fetch.getpost("ClassID");
            this.ID = Fetch.getpost("ID");
            string WorkFlowID = "";
            // When ClassID or ID is not numeric, or a later lookup comes back empty or null,
            // nothing is written and the request just ends at the bottom.
            if (fun.pnumeric(ClassID) && fun.pnumeric(ID))
            {
                string ModelID = "";
                if (Type.Equals("0"))
                {
                    WorkFlowID = Web.UI.Admin.Category.GetWorkFlowID(this.ClassID);
                    ModelID = Web.UI.Admin.Category.GetModelId(this.ClassID);
                }
                else
                {
                    WorkFlowID = Web.UI.Admin.Special.GetWorkFlowID(this.ClassID);
                    ModelID = Web.UI.Admin.Special.GetModelId(this.ClassID);
                }
                if (fun.pnumeric(WorkFlowID) && fun.pnumeric(ModelID))
                {
                    string TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                    if (TableName.Length > 0)
                    {
                        // Only Type "1" switches to the _Special table, while the workflow and
                        // model lookups take the special branch for any Type other than "0".
                        if (Type.Equals("1"))
                        {
                            TableName = TableName + "_Special";
                        }
                        Web.Model.Admin.System.Workflow WorkFlowModel = Web.UI.Admin.System.Workflow.ReadWorkFlowModelMessage(WorkFlowID);
                        if (WorkFlowModel != null)
                        {
                            // Stays empty for super admins, who pass every step check through
                            // SuperAdmin instead.
                            Dictionary<string, string> WorkFlowStep = new Dictionary<string, string>();
                            if (!SuperAdmin)
                            {
                                // Permissions for this class are reloaded only when the general
                                // IsAudit flag is set; the ref call can change IsAudit, so it is
                                // tested again before the user's steps are read. WorkFlowStep keys
                                // are step numbers as text.
                                if (IsAudit)
                                {
                                    Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassID, Type, true, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder);
                                }
                                if (IsAudit)
                                {
                                    WorkFlowStep = Web.UI.Admin.System.Workflow.UserWorkFlowStep(WorkFlowID, UserID, UserRoles);
                                }
                            }
                            // model is also updated by ref in SetPropertyAudit, and its flags then
                            // decide which scripts are written back.
                            Web.Model.Admin.Arti model = Web.UI.Admin.Arti.ArtiCreateUrl(ModelID, TableName, Type, ID);
                            // Only active, non-deleted documents can be audited; others get the
                            // draft/recycle alert.
                            if (model.IsStatus && !model.IsDel)
                            {
                                // AuditValue encodes progress: "", "0" and "1" count as a fresh
                                // start, "1" is also what a fully approved value becomes, and a
                                // leading "-" marks a rejection. With AuditType "0" it lists the
                                // passed step digits followed by "0", e.g. "130". With other
                                // AuditTypes it is the reached step followed by "00001", e.g.
                                // "200001".
                                string AuditValue = model.AuditValue;
                                string action = Fetch.getpost("action");
                                if (action.Equals("save"))
                                {
                                    string Step = Fetch.getpost("Step");
                                    string NoContent = Fetch.getpost("NoContent");
                                    string OK = Fetch.getpost("ok");
                                    if (fun.pnumeric(Step))
                                    {
                                        // Non-super admins need IsAudit and the chosen step among
                                        // their own workflow steps.
                                        if (SuperAdmin || (IsAudit && WorkFlowStep.ContainsKey(Step)))
                                        {
                                            string SetString = "";
                                            // With no progress yet the value starts from the
                                            // chosen step: Step 2 gives "20" for AuditType "0" and
                                            // "200001" otherwise.
                                            if (AuditValue == "" || AuditValue == "0" || AuditValue == "1")
                                            {
                                                if (WorkFlowModel.AuditType.Equals("0"))
                                                {
                                                    SetString = Step + "0";
                                                }
                                                else
                                                {
                                                    SetString = Step + "00001";
                                                }
                                            }
                                            else
                                            {
                                                if (WorkFlowModel.AuditType.Equals("0"))
                                                {
                                                    // The chosen step is removed, then the digits 1 to 9
                                                    // still present are kept in ascending order, and the
                                                    // step is appended with "0". Example: "-130" with
                                                    // Step 3 becomes "-10", then 10, then "1", giving
                                                    // "130". "130" with Step 2 keeps "13" and gives
                                                    // "1320".
                                                    AuditValue = AuditValue.Replace(Step, "");
                                                    int virtualval = Math.Abs(int.Parse(AuditValue));
                                                    string NoAudit = virtualval.ToString();
                                                    SetString = "";
                                                    for (int i = 1; i <= 9; i++)
                                                    {
                                                        if (NoAudit.Contains(i.ToString()) && !i.ToString().Equals(Step))
                                                        {
                                                            SetString += i.ToString();
                                                        }
                                                    }
                                                    SetString = SetString + Step + "0";
                                                }
                                                else
                                                {
                                                    // Other AuditTypes record only the reached step; the
                                                    // view below treats every lower step as passed.
                                                    SetString = Step + "00001";
                                                }
                                            }
                                            // A rejection only adds "-". Otherwise the value
                                            // collapses to "1" once every level is done. AuditType
                                            // "0" with AuditLevel 3 turns "1230" (length 4) into
                                            // "1". Other AuditTypes turn "300001" into "1" because
                                            // it starts with "3".
                                            if (OK.Equals("no"))
                                            {
                                                SetString = "-" + SetString;
                                            }
                                            else if (WorkFlowModel.AuditType.Equals("0"))
                                            {
                                                if (SetString.Length == int.Parse(WorkFlowModel.AuditLevel) + 1)
                                                {
                                                    SetString = "1";
                                                }
                                            }
                                            else if (SetString.StartsWith(WorkFlowModel.AuditLevel))
                                            {
                                                SetString = "1";
                                            }
                                            Web.UI.Admin.Arti.SetPropertyAudit(ID, ClassID, Type, SetString, ref model);
                                            Web.Model.Admin.System.Workflow_Log LogModel = new Web.Model.Admin.System.Workflow_Log();
                                            LogModel.Type = Type;
                                            LogModel.ClassID = ClassID;
                                            LogModel.ArtiID = ID;
                                            // "0" logs a rejection of this step, "1" an approval.
                                            LogModel.Status = OK.Equals("no") ? "0" : "1";
                                            LogModel.Step = Step;
                                            LogModel.UserName = UserName;
                                            LogModel.Content = NoContent;
                                            Web.BLL.Admin.System.Workflow_Log LogBLL = new Web.BLL.Admin.System.Workflow_Log();
                                            LogBLL.Insert(LogModel);
                                            // On rejection, pending task messages are replaced by
                                            // a rebut notice for the adder, and the document's
                                            // generated file is deleted when it has a Url.
                                            if (SetString == "0" || SetString.StartsWith("-"))
                                            {
                                                Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                                Web.UI.Admin.System.TaskMess.Add_ArtiRebut(Type, ClassID, ID, model.Title, model.AddUser);
                                                if (model.Url.Length > 0)
                                                {
                                                    Web.UI.Admin.NoTable.DelFile.ArtiDelFile(model.Url, model.TemPlate, model.DoMainID);
                                                }
                                            }
                                            else if (SetString.Equals("1"))
                                            {
                                                // When fully approved, only the pending task
                                                // messages are removed.
                                                Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                            }
                                            else
                                            {
                                                // While the workflow is still in progress, an audit
                                                // message is added for the step just handled.
                                                Web.UI.Admin.System.Workflow.AddAuditMess(Type, ClassID, ID, model.Title, int.Parse(Step));
                                            }
                                            //后置表格
                                            string FileName = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassID, ""));
                                            // When the model has a post-processing page, it runs
                                            // with action=property and wordtype=isaudit, and its
                                            // output is written before the script.
                                            if (FileName.Length > 0)
                                            {
                                                Response.Write(Web.UI.Admin.Content.Model.RunFileName(FileName + "?action=property&Type=" + Type + "&ClassID=" + ClassID + "&wordtype=isaudit&ID=" + ID));
                                            }
                                            // The script reloads the document's grid row. It asks
                                            // for single-content HTML generation when
                                            // model.IsCreate is set. It adds associated-class
                                            // generation only when the document is now audited,
                                            // active and not deleted.
                                            Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + ClassID + "_" + Type, ID, false) + (model.IsCreate ? "CreateHtml('action=contentone&classid=" + ClassID + "&specialid=" + ClassID + "&id=" + ID + "&ClassType=" + Type + "',1);" : "") + (model.IsAudit && model.IsStatus && !model.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID,Type,"1","isaudit",ID) : "") + "</script>");
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert("错误：您没有此" + Step + "审的权限。");
                                        }
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert("错误：未选择工作流步骤。");
                                    }
                                    // Every save request ends here, so the panel below is never
                                    // written for a save.
                                    Response.End();
                                }
                                else
                                {
                                    str.Append("<div id=\"WorkFlowAudit\"><fieldset style=\"padding:5px;margin:5px;\"><legend>工作流审核步骤</legend><div class=\"audit_list\">");
                                    int Select = 0;
                                    // A fully approved value shows every step from 1 to AuditLevel
                                    // as passed; user="1" marks the steps this user may act on.
                                    if (AuditValue.Equals("1"))
                                    {
                                        for (int i = 1; i <= int.Parse(WorkFlowModel.AuditLevel); i++)
                                        {
                                            if (SuperAdmin || WorkFlowStep.ContainsKey(i.ToString()))
                                            {
                                                str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_ok\">" + i.ToString() + "</a>");
                                            }
                                            else
                                            {
                                                str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_ok view\">" + i.ToString() + "</a>");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An empty AuditValue counts as 0, so no step is passed
                                        // and the first step becomes the selection.
                                        int virtualval = AuditValue.Length > 0 ? Math.Abs(int.Parse(AuditValue)) : 0;
                                        for (int i = 1; i <= int.Parse(WorkFlowModel.AuditLevel); i++)
                                        {
                                            // This is read as (i <= virtualval / 100000 and the
                                            // value ends in "1") or (the value contains digit i
                                            // and ends in "0"). The first part takes the step
                                            // number of the other AuditTypes, e.g. "-300001" gives
                                            // 3; the second part reads the digit list of AuditType
                                            // "0".
                                            if (i <= virtualval / 100000 && AuditValue.EndsWith("1") || AuditValue.Contains(i.ToString()) && AuditValue.EndsWith("0"))
                                            {
                                                // Among passed steps, the rejected one is the step
                                                // right after "-" for other AuditTypes, or the digit
                                                // right before the final "0" for AuditType "0", e.g.
                                                // 3 in "-130". The first such step the user may act
                                                // on is pre-selected.
                                                if ((AuditValue.StartsWith("-" + i.ToString()) && AuditValue.EndsWith("1")) || (AuditValue.StartsWith("-") && AuditValue.EndsWith(i.ToString() + "0") && AuditValue.EndsWith("0")))
                                                {
                                                    if (SuperAdmin || WorkFlowStep.ContainsKey(i.ToString()))
                                                    {
                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_no" + (Select == 0 ? " select" : "") + "\">" + i.ToString() + "</a>");
                                                        if (Select == 0)
                                                        {
                                                            Select = i;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_no\">" + i.ToString() + "</a>");
                                                    }
                                                }
                                                else if (SuperAdmin || WorkFlowStep.ContainsKey(i.ToString()))
                                                {
                                                    str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_ok\">" + i.ToString() + "</a>");
                                                }
                                                else
                                                {
                                                    str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_ok\">" + i.ToString() + "</a>");
                                                }
                                            }
                                            else if (AuditValue.StartsWith("-"))
                                            {
                                                // After a rejection, steps not yet passed are shown
                                                // for viewing only, with user="0".
                                                str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                            }
                                            else if (Select == 0)
                                            {
                                                // The first pending step becomes the default Step
                                                // even when this user may not act on it; only its
                                                // class and user attribute depend on permission.
                                                if (SuperAdmin || WorkFlowStep.ContainsKey(i.ToString()))
                                                {
                                                    str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view select\">" + i.ToString() + "</a>");
                                                }
                                                else
                                                {
                                                    str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                                }
                                                Select = i;
                                            }
                                            else
                                            {
                                                if (SuperAdmin || WorkFlowStep.ContainsKey(i.ToString()))
                                                {
                                                    // Later pending steps the user owns get the extra
                                                    // view class under AuditType "1" and stay plain
                                                    // audit_view under other AuditTypes.
                                                    if (WorkFlowModel.AuditType.Equals("1"))
                                                    {
                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                                    }
                                                    else
                                                    {
                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view\">" + i.ToString() + "</a>");
                                                    }
                                                }
                                                else
                                                {
                                                    str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                                }
                                            }
                                        }
                                    }
                                    str.Append("</div></fieldset>");
                                    if (IsAudit)
                                    {
                                        // Select, 0 when no step could be chosen, becomes the
                                        // posted Step; the textarea supplies NoContent for a
                                        // rejection.
                                        str.Append("<input type=\"hidden\" name=\"Step\" id=\"Step\" value=\"" + Select + "\"/><fieldset style=\"padding:5px;margin:5px;\"><legend>驳回理由</legend><textarea name=\"NoContent\" style=\"width:360px;height:50px;\"></textarea></fieldset>");
                                    }
                                    // The log box is 135px high when the rejection fields are
                                    // shown and 185px when they are not.
                                    str.Append("<div style=\"height:" + (IsAudit ? "135" : "185") + "px;overflow-x:hidden;overflow-y:auto;text-align:left;\">");
                                    str.Append(Web.UI.Admin.System.Workflow_Log.ReadWorkFlowLog(this.Type, ClassID, ID));
                                    str.Append("</div>");
                                    str.Append("</div>");
                                    Response.Write(str.ToString());
                                }
                            }
                            else
                            {
                                // Drafts and recycled documents are not audited.
                                WindowsReturn.WindowsReturnAlert("草稿或回收站内容，不需要审核。");
                            }
                        }
                    }
                }
            }
            // Ends the response for every path that has not ended yet, including the silent ones
            // where a lookup failed.
            Response.End();
        }
    }
}
