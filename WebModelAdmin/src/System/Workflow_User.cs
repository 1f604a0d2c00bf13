namespace Web.Model.Admin.System
{
    /// <summary>
    /// Type, Step and IsAudit start at "0" while WFID, UserID and Name start empty.
    /// </summary>
    public class Workflow_User
    {
        /// <summary>
        /// 流程ID
        /// </summary>
        private string wfid = "";

        /// <summary>
        /// 类型
        /// </summary>
        private string type = "0";

        /// <summary>
        /// 用户ID
        /// </summary>
        private string userid = "";

        /// <summary>
        /// 名称
        /// </summary>
        private string name = "";

        /// <summary>
        /// 审核步骤
        /// </summary>
        private string step = "0";

        /// <summary>
        /// 是否启用审核状态
        /// </summary>
        private string isaudit = "0";

        /// <summary>
        /// 流程ID
        /// </summary>
        public string WFID
        {
            get { return wfid; }
            set { wfid = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get { return userid; }
            set { userid = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 审核步骤
        /// </summary>
        public string Step
        {
            // Step is text, so it compares as text: "10" sorts before "2" unless parsed.
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// 是否启用审核状态
        /// </summary>
        public string IsAudit
        {
            get { return isaudit; }
            set { isaudit = value; }
        }
    }
}
