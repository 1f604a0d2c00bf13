/*
 * Shows and records the workflow audit of one content record, located by model id, record id and
 * Type (Type 1 reads the model's _Special table). Page_Load finds the model's audit and category
 * columns, reads the record's category, and asks Category or Special for that category's workflow
 * id. When there is a workflow, a save request turns the chosen step and the pass or reject choice
 * into a new encoded audit value. It stores the value, logs it, updates task messages and writes
 * callback and grid-reload script; any other request renders the step links, rejection box and
 * log. Without a workflow, IsAudit users toggle the audit property directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.UI;
using Base.Conn;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.System;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.BLL.Admin.System;
using Web.UI.Admin.NoTable;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 工作流列表
    /// </summary>
    public partial class Lists_AuditWorkFlow : Web.UI.Permissions
    {
        /// <summary>
        /// Type, modelID and ID come from the request; str holds the HTML built for the step view.
        /// </summary>
        protected string Type = "";
        protected string modelID = "";
        protected string ID = "";
        protected System.Text.StringBuilder str = new System.Text.StringBuilder();

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Type = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Type"));
            modelID = Base.Fun.Fetch.getpost("modelID");
            ID = Base.Fun.Fetch.getpost("ID");
            // ModelID, distinct from modelID, receives the workflow id found for the record's
            // category.
            string ModelID = "";

            // A non-numeric model id or record id, like every failed lookup below, falls through
            // to the final Response.End with no output.
            if (fun.pnumeric(modelID) && fun.pnumeric(ID))
            {
                List<Web.Model.Admin.Content.Model_Field> MFList = Web.UI.Admin.Content.Model_Field.GetAllModel_Field(modelID, "");
                if (MFList.Count > 0)
                {
                    string TableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                    if (TableName.Length > 0)
                    {
                        // The audit column is the model field whose FieldType is isaudit; it is
                        // needed before anything else runs, though only the no-workflow branch
                        // uses its name.
                        Web.Model.Admin.Content.Model_Field info = MFList.Find(delegate(Web.Model.Admin.Content.Model_Field mf) { return mf.FieldType == "isaudit"; });
                        if (info != null)
                        {
                            string AuditField = info.FieldName;

                            // The catid field names the column holding the record's category,
                            // which decides the workflow.
                            info = MFList.Find(delegate(Web.Model.Admin.Content.Model_Field mf) { return mf.FieldType == "catid"; });
                            if (info != null)
                            {
                                string CatidField = info.FieldName;

                                Database Db = new Database();
                                if (Type.Equals("1"))
                                {
                                    TableName = TableName + "_Special";
                                }

                                // Reads the record's category id from the catid column; the
                                // database object is disposed right after this single read.
                                string ClassID = Db.GetValue("select top 1 [" + CatidField + "] From [" + TableName + "] Where [ID]=" + ID).ToString();
                                Db.Dispose();

                                if (fun.pnumeric(ClassID))
                                {
                                    // Type 0 looks the workflow up by category, any other Type by
                                    // special.
                                    if (Type.Equals("0"))
                                    {
                                        ModelID = Web.UI.Admin.Category.GetWorkFlowID(ClassID);
                                    }
                                    else
                                    {
                                        ModelID = Web.UI.Admin.Special.GetWorkFlowID(ClassID);
                                    }

                                    if (fun.pnumeric(ModelID))
                                    {
                                        Web.Model.Admin.System.Workflow WFlowInfo = Web.UI.Admin.System.Workflow.ReadWorkFlowModelMessage(ModelID);

                                        if (WFlowInfo != null)
                                        {
                                            // StepList stays empty for super admins, who pass step
                                            // checks through SuperAdmin instead, and for users
                                            // without IsAudit; its keys are step numbers as
                                            // strings.
                                            Dictionary<string, string> StepList = new Dictionary<string, string>();
                                            if (false == SuperAdmin && IsAudit)
                                            {
                                                StepList = Web.UI.Admin.System.Workflow.UserWorkFlowStep(ModelID, UserID, UserRoles);
                                            }

                                            string action = Fetch.getpost("action");

                                            //判断文档是否排除审核
                                            Web.Model.Admin.Arti TabAInfo = Web.UI.Admin.Arti.ArtiCreateUrl(modelID, TableName, Type, ID);
                                            // Only records with IsStatus set and IsDel clear are
                                            // audited; others get an alert that drafts and recycle
                                            // bin content need no audit.
                                            if (TabAInfo.IsStatus && false == TabAInfo.IsDel)
                                            {
                                                // Audit is the stored state: empty, 0, or 1 once
                                                // fully passed; otherwise passed step digits ending
                                                // in 0 (AuditType 0) or one step followed by 00001,
                                                // with a leading minus after a rejection.
                                                string Audit = TabAInfo.AuditValue;
                                                if (action.Equals("save"))
                                                {
                                                    string Step = Fetch.getpost("Step");
                                                    if (fun.pnumeric(Step))
                                                    {
                                                        // A step may be saved only by a super admin, or by
                                                        // an IsAudit user who has that step in StepList.
                                                        if (SuperAdmin || (IsAudit && StepList.ContainsKey(Step)))
                                                        {
                                                            string NoContent = Fetch.getpost("NoContent");
                                                            string Type_ok = Fetch.getpost("ok");

                                                            string Value = "";
                                                            // With no progress yet, the value starts fresh: step
                                                            // 2 gives 20 under AuditType 0 or 200001 otherwise.
                                                            if (Audit == "" || Audit == "0" || Audit == "1")
                                                            {
                                                                if (WFlowInfo.AuditType.Equals("0"))
                                                                {
                                                                    Value = Step + "0";
                                                                }
                                                                else
                                                                {
                                                                    Value = Step + "00001";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (WFlowInfo.AuditType.Equals("0"))
                                                                {
                                                                    // Rebuilds the passed-step digits: Audit 120 with
                                                                    // Step 3 keeps digits 1 and 2 and appends 30, giving
                                                                    // 1230. Removing Step first and skipping it in the
                                                                    // loop stop it appearing twice. The absolute value
                                                                    // drops any rejection minus, and 0 is never copied,
                                                                    // so only the final 0 marker remains.
                                                                    Audit = Audit.Replace(Step, "");
                                                                    int n = Math.Abs(int.Parse(Audit));
                                                                    string ns = n.ToString();
                                                                    Value = "";
                                                                    for (int i = 1; i <= 9; i++)
                                                                    {
                                                                        if (ns.Contains(i.ToString()) && false == i.ToString().Equals(Step))
                                                                        {
                                                                            Value += i.ToString();
                                                                        }
                                                                    }
                                                                    Value += Step + "0";
                                                                }
                                                                else
                                                                {
                                                                    // Other audit types keep only the latest step, so
                                                                    // earlier progress is replaced by Step followed by
                                                                    // 00001.
                                                                    Value = Step + "00001";
                                                                }
                                                            }
                                                            // A rejection (ok=no) prefixes the value with a
                                                            // minus and is never promoted to 1.
                                                            if (Type_ok.Equals("no"))
                                                            {
                                                                Value = "-" + Value;
                                                            }
                                                            else
                                                            {
                                                                if (WFlowInfo.AuditType.Equals("0"))
                                                                {
                                                                    // Under AuditType 0 the record passes once every
                                                                    // step digit plus the trailing 0 is present: with
                                                                    // AuditLevel 3, 1230 has length 4 and becomes 1.
                                                                    if (Value.Length == int.Parse(WFlowInfo.AuditLevel) + 1)
                                                                    {
                                                                        Value = "1";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Other types pass when the value starts with
                                                                    // AuditLevel: at level 3, step 3 gives 300001 and
                                                                    // becomes 1, while 200001 stays pending.
                                                                    if (Value.StartsWith(WFlowInfo.AuditLevel))
                                                                    {
                                                                        Value = "1";
                                                                    }
                                                                }
                                                            }

                                                            //修改属性审核
                                                            Web.UI.Admin.Arti.SetPropertyAudit(ID, ClassID, Type, Value, ref TabAInfo);

                                                            //写入日志
                                                            Web.Model.Admin.System.Workflow_Log LogInfo = new Web.Model.Admin.System.Workflow_Log();
                                                            // Each save is logged with status 0 for a rejection
                                                            // and 1 otherwise, together with the step, the user
                                                            // and the NoContent reason.
                                                            LogInfo.Type = Type;
                                                            LogInfo.ClassID = ClassID;
                                                            LogInfo.ArtiID = ID;
                                                            LogInfo.Status = Type_ok.Equals("no") ? "0" : "1";
                                                            LogInfo.Step = Step;
                                                            LogInfo.UserName = UserName;
                                                            LogInfo.Content = NoContent;
                                                            Web.BLL.Admin.System.Workflow_Log LogBLL = new Web.BLL.Admin.System.Workflow_Log();
                                                            LogBLL.Insert(LogInfo);


                                                            // After a rejection, pending task messages are
                                                            // replaced by a rejection notice to the adding user,
                                                            // and any generated static page is deleted when the
                                                            // record has a Url. A final pass (1) only clears
                                                            // messages; any other value adds an audit message
                                                            // for the step just handled.
                                                            if (Value == "0" || Value.StartsWith("-"))
                                                            {
                                                                //删除消息
                                                                Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                                                //添加审核被驳回消息
                                                                Web.UI.Admin.System.TaskMess.Add_ArtiRebut(Type, ClassID, ID, TabAInfo.Title, TabAInfo.AddUser);

                                                                if (TabAInfo.Url.Length > 0)
                                                                {
                                                                    //有链接地址删除文件
                                                                    DelFile.ArtiDelFile(TabAInfo.Url, TabAInfo.TemPlate, TabAInfo.DoMainID);//删除生成的静态页
                                                                }
                                                            }
                                                            else if (Value.Equals("1"))
                                                            {
                                                                //删除消息
                                                                Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                                            }
                                                            else
                                                            {
                                                                //添加审核消息
                                                                Web.UI.Admin.System.Workflow.AddAuditMess(Type, ClassID, ID, TabAInfo.Title, int.Parse(Step));
                                                            }

                                                            //回调数据
                                                            string strFileName = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassID, ""));
                                                            // The callback file is resolved from the category's
                                                            // content model through ContentModelID and told that
                                                            // the isaudit property of this record changed.
                                                            if (strFileName.Length > 0)
                                                            {
                                                                Response.Write(Web.UI.Admin.Content.Model.RunFileName(strFileName + "?action=property&Type=" + Type + "&ClassID=" + ClassID + "&wordtype=isaudit&ID=" + ID));
                                                            }
                                                            // The script reloads the grid named
                                                            // flex<ClassID>_<Type> at this record and
                                                            // regenerates its page when IsCreate is set.
                                                            // Associated creation runs only while the record is
                                                            // audited, active and not deleted.
                                                            Response.Write("<script type=\"text/javascript\">"
                                                                + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + ClassID + "_" + Type, ID, false)
                                                                + (TabAInfo.IsCreate ? "CreateHtml('action=contentone&classid=" + ClassID + "&specialid=" + ClassID + "&id=" + ID + "&ClassType=" + Type + "',1);" : "")
                                                                + (TabAInfo.IsAudit && TabAInfo.IsStatus && false == TabAInfo.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, Type, "1", "isaudit", ID) : "")
                                                                + "</script>");
                                                        }
                                                        else
                                                        {
                                                            WindowsReturn.WindowsReturnAlert("错误：你没有" + Step + "审的权限。");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        WindowsReturn.WindowsReturnAlert("错误：未选择工作流步骤。");
                                                    }
                                                    // The save path ends here, so the step view is never
                                                    // appended to its script.
                                                    Response.End();//结束输出
                                                }
                                                else
                                                {
                                                    // Builds one link per workflow step; the class marks
                                                    // each as passed (audit_ok), rejected (audit_no),
                                                    // preselected (select) or view-only, and user=1
                                                    // marks steps the current user may act on.
                                                    str.Append("<div id=\"WorkFlowAudit\"><fieldset style=\"padding:5px;margin:5px;\"><legend>工作流审核步骤</legend><div class=\"audit_list\">");
                                                    // bs is the step to preselect and later becomes the
                                                    // hidden Step value; it stays 0 when nothing is
                                                    // preselected.
                                                    int bs = 0;
                                                    // A fully passed record shows every step as passed.
                                                    if (Audit.Equals("1"))
                                                    {
                                                        for (int i = 1; i <= int.Parse(WFlowInfo.AuditLevel); i++)
                                                        {
                                                            if (SuperAdmin || StepList.ContainsKey(i.ToString()))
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
                                                        // aud is the step number of the 00001 form: 200001
                                                        // and -200001 both give 2, and an empty Audit gives
                                                        // 0. For values ending in 0 it is only used together
                                                        // with EndsWith("1"), which is then false.
                                                        int aud = Audit.Length == 0 ? 0 : Math.Abs(int.Parse(Audit.EndsWith("00001") ? Audit.Substring(0, Audit.Length - 5) : Audit));
                                                        for (int i = 1; i <= int.Parse(WFlowInfo.AuditLevel); i++)
                                                        {
                                                            // A step counts as reached when it is at or below
                                                            // aud in the 00001 form, or when its digit appears
                                                            // in a value ending in 0.
                                                            if (((i <= aud && Audit.EndsWith("1")) || (Audit.Contains(i.ToString()) && Audit.EndsWith("0"))))
                                                            {
                                                                // Among reached steps, the rejected one directly
                                                                // follows the minus in the 00001 form or precedes
                                                                // the final 0 in the other form. At level 3, -200001
                                                                // shows step 1 passed, step 2 rejected (preselected
                                                                // if the user may act on it) and step 3 view-only.
                                                                if ((Audit.StartsWith("-" + i.ToString()) && Audit.EndsWith("1")) || (Audit.StartsWith("-") && Audit.EndsWith(i.ToString() + "0") && Audit.EndsWith("0")))
                                                                {
                                                                    if (SuperAdmin || StepList.ContainsKey(i.ToString()))
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_no" + (bs == 0 ? " select" : "") + "\">" + i.ToString() + "</a>");
                                                                        if (bs == 0) { bs = i; }
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_no\">" + i.ToString() + "</a>");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (SuperAdmin || StepList.ContainsKey(i.ToString()))
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_ok\">" + i.ToString() + "</a>");
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view_ok\">" + i.ToString() + "</a>");
                                                                    }
                                                                }
                                                            }
                                                            else if (Audit.StartsWith("-"))
                                                            {
                                                                // Unreached steps after a rejection are view-only.
                                                                str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                                            }
                                                            else
                                                            {
                                                                // The first unreached step is preselected, so an
                                                                // empty Audit or 0 selects step 1, and 200001 at
                                                                // level 3 selects step 3. bs is set even when the
                                                                // user lacks that step, so no later step is
                                                                // preselected.
                                                                if (bs == 0)
                                                                {
                                                                    if (SuperAdmin || StepList.ContainsKey(i.ToString()))
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"1\" onclick=\"return false;\" class=\"audit_view select\">" + i.ToString() + "</a>");
                                                                    }
                                                                    else
                                                                    {
                                                                        str.Append("<a href=\"\" user=\"0\" onclick=\"return false;\" class=\"audit_view view\">" + i.ToString() + "</a>");
                                                                    }
                                                                    bs = i;
                                                                }
                                                                else
                                                                {
                                                                    if (SuperAdmin || StepList.ContainsKey(i.ToString()))
                                                                    {
                                                                        // Later steps the user may act on get the extra view
                                                                        // class only when AuditType is 1.
                                                                        if (WFlowInfo.AuditType.Equals("1"))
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
                                                    }

                                                    str.Append("</div></fieldset>");

                                                    if (IsAudit)
                                                    {
                                                        // Only IsAudit users get the hidden Step field,
                                                        // preset to bs, and the NoContent reason box that
                                                        // the save path reads.
                                                        str.Append("<input type=\"hidden\" name=\"Step\" id=\"Step\" value=\"" + bs + "\"/><fieldset style=\"padding:5px;margin:5px;\"><legend>驳回理由</legend><textarea name=\"NoContent\" style=\"width:360px;height:50px;\"></textarea></fieldset>");
                                                    }

                                                    // The log area is taller when the rejection box is
                                                    // absent.
                                                    str.Append("<div style=\"height:" + (IsAudit ? "135" : "185") + "px;overflow-x:hidden;overflow-y:auto;text-align:left;\">");
                                                    str.Append(Web.UI.Admin.System.Workflow_Log.ReadWorkFlowLog(Type, ClassID, ID));
                                                    str.Append("</div>");
                                                    str.Append("</div>");

                                                    Response.Write(str.ToString());
                                                }
                                            }
                                            else
                                            {
                                                WindowsReturn.WindowsReturnAlert("草稿或回收站内容，不需要审核。");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //开启关闭审核
                                        if (IsAudit)
                                        {
                                            // With no workflow for the category, IsAudit users
                                            // toggle the audit field directly. An empty result
                                            // means the update failed, and a value starting with 1
                                            // clears the record's task messages.
                                            string Value = Web.UI.Admin.Arti.SetPropertyAudit(ID, modelID, AuditField, Type);

                                            if (Value.Length == 0)
                                            {
                                                WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                                            }
                                            else
                                            {
                                                if (Value.StartsWith("1"))
                                                {
                                                    //删除消息
                                                    Web.UI.Admin.System.TaskMess.Delete(Type, ClassID, ID);
                                                }

                                                //回调数据
                                                string strFileName = Web.UI.Admin.Content.Model.GetModelFileName(modelID);
                                                // Here the callback file comes from modelID itself,
                                                // and the new value is written after any callback
                                                // output.
                                                if (strFileName.Length > 0)
                                                {
                                                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(strFileName + "?action=property&Type=" + Type + "&modelID=" + modelID + "&ID=" + ID));
                                                }
                                                Response.Write(Value);
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert("您没有此操作权限。");
                                        }
                                        Response.End();//结束输出
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached by every path that did not end earlier, including each failed check above.
            Response.End();//结束输出
        }
    }
}
