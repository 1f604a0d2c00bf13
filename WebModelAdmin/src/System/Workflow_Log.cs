namespace Web.Model.Admin.System
{
    /// <summary>
    /// Status starts at "0", which its summary lists as agree, so a log built without setting
    /// Status records agreement. Step starts at "0" and the other fields start empty.
    /// </summary>
    public class Workflow_Log
    {
        /// <summary>
        /// ID
        /// </summary>
        private string id = "";

        /// <summary>
        /// 类型
        /// </summary>
        private string type = "";

        /// <summary>
        /// 栏目ID
        /// </summary>
        private string classid = "";

        /// <summary>
        /// 内容ID
        /// </summary>
        private string artiid = "";

        /// <summary>
        /// 用户名称
        /// </summary>
        private string username = "";

        /// <summary>
        /// 审核状态 0:同意,1:拒绝
        /// </summary>
        private string status = "0";

        /// <summary>
        /// 步骤
        /// </summary>
        private string step = "0";

        /// <summary>
        /// 意见
        /// </summary>
        private string content = "";

        /// <summary>
        /// 添加时间
        /// </summary>
        private string addtime = "";

        public string ID
        {
            get { return id; }
            set { id = value; }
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
        /// 栏目ID
        /// </summary>
        public string ClassID
        {
            get { return classid; }
            set { classid = value; }
        }

        /// <summary>
        /// 内容ID
        /// </summary>
        public string ArtiID
        {
            get { return artiid; }
            set { artiid = value; }
        }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// 审核状态 0:同意,1:拒绝
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 步骤
        /// </summary>
        public string Step
        {
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// 意见
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 添加时间
        /// </summary>
        public string AddTime
        {
            // AddTime here is a string, unlike the DateTime AddTime of TaskMess. It has no fixed
            // format and starts empty.
            get { return addtime; }
            set { addtime = value; }
        }

    }
}
