/*
 * Renders one article's review history as HTML, one fieldset per log row, headed by the time the
 * row was added and showing the operator, step, outcome and the row's own content.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 工作流程日志管理
    /// </summary>
    public class Workflow_Log
    {
        /// <summary>
        /// 读取文章工作流程日志
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <returns></returns>
        public static string ReadWorkFlowLog(string Type, string ClassID, string ArtiID)
        {
            StringBuilder builder = new StringBuilder();

            Web.BLL.Admin.System.Workflow_Log bll = new Web.BLL.Admin.System.Workflow_Log();
            // Rows appear in the order ReadList returns them; when there are none the result is an
            // empty string.
            List<Web.Model.Admin.System.Workflow_Log> list = bll.ReadList(Type, ClassID, ArtiID);
            foreach (Web.Model.Admin.System.Workflow_Log log in list)
            {
                builder.Append("<fieldset style=\"padding:5px;margin:5px;\">");
                builder.Append("<legend>" + log.AddTime + "</legend>");
                builder.Append("<b>操 作 人：</b>" + WebUtility.HtmlEncode(log.UserName) + "<br/>");
                builder.Append("<b>审核步骤：</b>" + log.Step + "</br>");
                // Only status "1" shows as 通过; every other value, empty included, shows as 驳回, and
                // Status must not be null.
                builder.Append("<b>操作状态：</b>" + (log.Status.Equals("1") ? "通过" : "驳回") + "<br/>");
                builder.Append(WebUtility.HtmlEncode(log.Content));
                builder.Append("</fieldset>");
            }
            return builder.ToString();
        }
    }
}
