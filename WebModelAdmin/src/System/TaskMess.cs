/*
 * Holds one task message with a message type, user ID, role ID, module type, column ID, content
 * ID, a description and a send time. Every ID-like field is a string that starts as "0", the
 * description starts empty, and the send time starts at DateTime.MinValue.
 */
using System;

namespace Web.Model.Admin.System
{
    public class TaskMess
    {
        /// <summary>
        /// The record's own ID starts empty, unlike the other ID fields, which start as "0".
        /// </summary>
        private string id = "";
        private string messtype = "0";
        private string userid = "0";
        private string roleid = "0";
        private string type = "0";
        private string classid = "0";
        private string artiid = "0";
        private string content = "";
        /// <summary>
        /// A new message holds DateTime.MinValue, year 1, until AddTime is set, so comparing
        /// against MinValue tells an unset time from a real one.
        /// </summary>
        private DateTime addtime = DateTime.MinValue;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 1是系统消息，0是工作流消息
        /// </summary>
        public string MessType
        {
            get { return messtype; }
            set { messtype = value; }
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
        /// 角色ID
        /// </summary>
        public string RoleID
        {
            get { return roleid; }
            set { roleid = value; }
        }

        /// <summary>
        /// 模块类型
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
        /// 内容 Id
        /// </summary>
        public string ArtiID
        {
            get { return artiid; }
            set { artiid = value; }
        }

        /// <summary>
        /// 信息描述
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 消息发送时间
        /// </summary>
        public DateTime AddTime
        {
            get { return addtime; }
            set { addtime = value; }
        }

    }
}
