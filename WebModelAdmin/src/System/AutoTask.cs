/*
 * Holds one automated task record: ID, type, column ID, content, scheduled time, run status and
 * run time, all as strings. It can be built empty or from the five descriptive values, and in both
 * cases Run and RunTime start at their defaults.
 */
using System;

namespace Web.Model.Admin.System
{
    public class AutoTask
    {

        public AutoTask()
        { }

        /// <summary>
        /// Arguments replace the field initializers, so passing null for classid leaves null
        /// instead of "0".
        /// </summary>
        public AutoTask(string id, string type, string classid, string content, string autotime)
        {
            this.id = id;
            this.type = type;
            this.classid = classid;
            this.content = content;
            this.autotime = autotime;
        }

        private string id = "";
        private string type = "";
        /// <summary>
        /// Defaults to "0" rather than empty, so a task built with the parameterless constructor
        /// reports column "0".
        /// </summary>
        private string classid = "0";
        private string content = "";
        private string autotime = "";
        /// <summary>
        /// Neither constructor sets this, so a new task starts with Run "0" and an empty RunTime
        /// until the setters run.
        /// </summary>
        private string run = "0";
        private string runtime = "";

        #region Model
        /// <summary>
        /// 自动化任务ID
        /// </summary>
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
        /// 内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 自动时间
        /// </summary>
        public string AutoTime
        {
            get { return autotime; }
            set { autotime = value; }
        }

        /// <summary>
        /// 运行状态
        /// </summary>
        public string Run
        {
            get { return run; }
            set { run = value; }
        }

        /// <summary>
        /// 运行时间
        /// </summary>
        public string RunTime
        {
            get { return runtime; }
            set { runtime = value; }
        }
        #endregion Model

    }
}
