namespace Web.Model.Admin.System
{
    /// <summary>
    /// A new workflow starts with AuditLevel "1", AuditType "0" and IsOpen "1". ID, Title and
    /// Content start empty.
    /// </summary>
    public class Workflow
    {
        /// <summary>
        /// 流程ID
        /// </summary>
        private string id = "";
        /// <summary>
        /// 流程标题
        /// </summary>
        private string title = "";
        /// <summary>
        /// 流程描述
        /// </summary>
        private string content = "";
        /// <summary>
        /// 步骤
        /// </summary>
        private string auditlevel = "1";
        /// <summary>
        /// 审核方式0:逐级审核,1:会审
        /// </summary>
        private string audittype = "0";
        /// <summary>
        /// 状态
        /// </summary>
        private string isopen = "1";

        /// <summary>
        /// 流程ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 流程标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 流程描述
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 步骤
        /// </summary>
        public string AuditLevel
        {
            // AuditLevel is text and must be parsed before any numeric use.
            get { return auditlevel; }
            set { auditlevel = value; }
        }

        /// <summary>
        /// 审核方式0:逐级审核,1:会审
        /// </summary>
        public string AuditType
        {
            get { return audittype; }
            set { audittype = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string IsOpen
        {
            get { return isopen; }
            set { isopen = value; }
        }
    }
}
