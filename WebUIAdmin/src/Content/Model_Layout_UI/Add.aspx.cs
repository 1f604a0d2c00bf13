/*
 * Serves a content model's visitor form. On a plain request it writes the form markup as a
 * document.write script. On a posted action of save it runs the whole submission and then ends the
 * response. The model ID comes from the post or, failing that, from the current URL, and every
 * later lookup keys on it. A save passes the captcha and resubmission checks set in the model's
 * configuration string, stores the entry through Arti.Add, can mail an HTML table of the stored
 * row with file attachments, runs the model's file hook, and finishes with ShowAlert; each failed
 * check writes an alert and calls Response.End, so no later step runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using Base;
using Base.Cache;
using Base.Conn;
using Base.Error;
using Base.IO;
using Base.Fun;
using Base.Log;
using SiteInfo = Web.UI.Admin.System.SiteInfo;
using Model_Field = Web.UI.Admin.Content.Model_Field;
using Model = Web.UI.Admin.Content.Model;
using Arti = Web.UI.Admin.Arti;

namespace Web.UI.Admin.Content.Model_Layout_UI
{
    public partial class Add : global::System.Web.UI.Page
    {
        /// <summary>
        /// Posted action value: save triggers the submission path, admin lets the page keep
        /// rendering after the form script, and anything else ends the response after the script.
        /// </summary>
        protected string action = "";
        /// <summary>
        /// Set in OnLoad; only a value that passes fun.pnumeric reaches the form or save logic.
        /// </summary>
        protected string modelID = "";

        //窗口提示
        private void ShowAlert(string Message, string Url)
        {
            // Writes a script that works both at top level and inside a frame. At top level it
            // alerts, then goes back when Url is -1 or sends the top window to Url. Inside a frame
            // it hands the message to the parent's VelbeVioAlert, with an empty URL for -1. Both
            // strings are JavaScript-string encoded before they go inside the quoted literals.
            Response.Write("<script type=\"text/javascript\">");
            Response.Write("if(window.top == window.self){");
            string JsMessage = global::System.Web.HttpUtility.JavaScriptStringEncode(Message);
            string JsUrl = global::System.Web.HttpUtility.JavaScriptStringEncode(Url);
            Response.Write("alert(\"" + JsMessage + "\");");
            if (Url == "-1")
            {
                Response.Write("history.back();");
            }
            else
            {
                Response.Write("top.location.href='" + JsUrl + "';");
            }
            Response.Write("}else{");
            Response.Write("window.parent.VelbeVioAlert(\"" + JsMessage + "\",\"" + (Url.Equals("-1") ? "" : JsUrl) + "\");");
            Response.Write("}");
            Response.Write("</script>");
        }

        /// <summary>
        /// All work happens here, and the response is ended on every save, on every error and on
        /// every request whose action is not admin.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            modelID = Fetch.getpost("modelID");//模型ID
            if (!fun.pnumeric(modelID))
            {
                // Falls back to the model ID taken from the URL-decoded current address when no
                // usable ID was posted.
                modelID = Model.GetFormModelID(Server.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID))
            {
                action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    //本站提交才处理
                    if (fun.IsSelfRefer())
                    {
                        //加载模型配置
                        string FileName = Model.GetModelFileNameValue(modelID);
                        string JsReBack = "";//提交后弹窗提示
                        string JumpPage = "";//弹窗后跳转页面

                        if (!string.IsNullOrEmpty(FileName))
                        {
                            string EnableCheckCode = Regxp.RegExpValue(FileName, "C");//开启验证码
                            JsReBack = Server.UrlDecode(Regxp.RegExpValue(FileName, "M"));//提交后弹窗提示
                            JumpPage = Server.UrlDecode(Regxp.RegExpValue(FileName, "U"));//弹窗后跳转页面

                            if (EnableCheckCode.Equals("1"))
                            {
                                //验证验证码
                                string CheckCode = Fetch.getpost("CmsPlusGetCode");
                                // An absent code, or one that is not equal to the CmsPlusGetCode
                                // session value, fails; String.Equals is ordinal, so AB12 does not
                                // match ab12.
                                if (string.IsNullOrEmpty(CheckCode) || !CheckCode.Equals(Base.Fun.Session.GetSession("CmsPlusGetCode")))
                                {
                                    string ErrorCode = Server.UrlDecode(Regxp.RegExpValue(FileName, "D"));
                                    ShowAlert(ErrorCode.Length > 0 ? ErrorCode : "错误：验证码错误。", "-1");
                                    // Without this Response.End the entry would still be saved
                                    // after the error alert.
                                    Response.End();
                                }
                            }

                            //防止刷新
                            string PreventRefreshTime = Regxp.RegExpValue(FileName, "P");
                            if (fun.pnumeric(PreventRefreshTime))
                            {
                                string ErrorRefresh = Server.UrlDecode(Regxp.RegExpValue(FileName, "I"));
                                ErrorRefresh = ErrorRefresh.Length > 0 ? ErrorRefresh : "错误：请过段时间再次提交，谢谢。";
                                // Two checks share the window value. The session check gets P
                                // multiplied by 60, so P = 5 passes 300, and a false result blocks
                                // the post. Arti.FormIpAdd then gets the model ID and the raw P,
                                // and a true result blocks the post.
                                if (!Base.Fun.Session.PreventRefresh(int.Parse(PreventRefreshTime) * 60, ""))
                                {
                                    ShowAlert(ErrorRefresh, "-1");
                                    Response.End();
                                }
                                if (Arti.FormIpAdd(modelID, int.Parse(PreventRefreshTime)))
                                {
                                    ShowAlert(ErrorRefresh, "-1");
                                    Response.End();
                                }
                            }
                        }
                        //添加
                        string content = "";
                        // Arti.Add stores the posted form and returns the new row ID; a non-empty
                        // content out-value means it rejected the input.
                        string artiid = Arti.Add(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Form, ref content);
                        if (content.Length > 0)
                        {
                            // A rejected save unwraps the message, so ['0','Title is required'] is
                            // shown as Title is required, and it clears the RefreshTime session
                            // entry.
                            content = content.Replace("['0','", "").Replace("']", "");
                            ShowAlert(content, "-1");
                            Base.Fun.Session.ClearSession("RefreshTime");
                        }
                        else
                        {
                            //群发通知
                            string EmailNotice = Regxp.RegExpValue(FileName, "E");
                            if (EmailNotice.Length > 0)
                            {
                                string TableName = Model.GetModelTableName(modelID);
                                if (TableName.Length > 0)
                                {
                                    // Brackets the table name so it can be spliced into the query
                                    // below.
                                    TableName = "[" + TableName + "]";
                                    List<Web.Model.Admin.Content.Model_Field> ModelFieldList = Model_Field.GetAllModel_Field(modelID, "");
                                    if (ModelFieldList.Count > 0)
                                    {
                                        //构造SQL
                                        StringBuilder sb1 = new StringBuilder();//字段名
                                        StringBuilder sb2 = new StringBuilder();//子字段ID
                                        Dictionary<string, string> dicPic = new Dictionary<string, string>();//图片附件集合

                                        List<string> TitleList = new List<string>();//字段标题集合
                                        // One pass in field order builds the bracketed SELECT
                                        // list, the titles list whose index i matches result
                                        // column i, and the sub-field IDs used for value
                                        // conversion. Picture and video fields are remembered by
                                        // name because they become attachments, not table rows.
                                        foreach (Web.Model.Admin.Content.Model_Field Field in ModelFieldList)
                                        {
                                            sb1.Append("[" + Field.FieldName + "],");
                                            TitleList.Add(Field.Description);
                                            Model_Field.ReadFieldID(Field, ref sb2);

                                            if (Field.FieldType.Equals("pic") || Field.FieldType.Equals("video"))
                                            {
                                                dicPic.Add(Field.FieldName, "");
                                            }
                                        }

                                        DataTable dt = new DataTable();
                                        using (Database db = new Database())
                                        {
                                            // Reads back only the row just saved, by the ID that
                                            // Arti.Add returned.
                                            dt = db.GetData("Select " + sb1.ToString().Trim(',') + " From " + TableName + " Where [ID]=" + artiid);
                                        }

                                        if (dt.Rows.Count > 0)
                                        {
                                            if (sb2.Length > 0)
                                            {
                                                List<Web.Model.Admin.Content.Model_FieldExcel> ModelFieldList1 = Model_Field.ReadFieldValue(sb2.ToString().Trim(','), ModelFieldList, "", "");
                                                // Converted values go into a clone whose columns are
                                                // all strings, since SetRealFieldValue yields text
                                                // that a numeric or date column could not hold; the
                                                // converted copy then replaces dt.
                                                DataTable dt1 = dt.Clone();
                                                for (int i = 0; i < dt1.Columns.Count; i++)
                                                {
                                                    dt1.Columns[i].DataType = typeof(string);
                                                }
                                                for (int j = 0; j < dt.Rows.Count; j++)
                                                {
                                                    DataRow dr = dt1.NewRow();
                                                    int i = 0;
                                                    foreach (DataColumn dc in dt1.Columns)
                                                    {
                                                        // The running index i is the column position passed
                                                        // to SetRealFieldValue along with the column name
                                                        // and raw value.
                                                        dr[dc.ColumnName] = Model_Field.SetRealFieldValue(i, dt.Rows[j], dt.Columns[i].ColumnName, dt.Rows[j][dc.ColumnName].ToString(), null, ModelFieldList1, ModelFieldList);
                                                        i++;
                                                    }
                                                    dt1.Rows.Add(dr);
                                                    dr = null;
                                                }
                                                dt = dt1.Copy();
                                                dt1.Dispose();
                                                dt1 = null;
                                                ModelFieldList1.Clear();
                                            }

                                            //构造<table>内容
                                            StringBuilder tb = new StringBuilder();
                                            tb.Append("<table border=\"1\" bordercolor=\"#a0c6e5\" style=\"border-collapse:collapse;\">");
                                            string UserDir = Management.RealDirectory();//虚拟目录
                                            StringBuilder jjf = new StringBuilder();//附件
                                            // Only the first row is used, since the query matches
                                            // a single ID. Ordinary fields become title/value rows
                                            // with the value HTML-encoded. A picture or video
                                            // path, joined to the site's real directory, is added
                                            // to the comma-separated attachment list only when it
                                            // is non-empty and the file exists.
                                            for (int i = 0; i < dt.Columns.Count; i++)
                                            {
                                                if (!dicPic.ContainsKey(dt.Columns[i].ColumnName))//非图片类字段
                                                {
                                                    tb.Append("<tr><td align=\"right\">");
                                                    tb.Append(TitleList[i]);
                                                    tb.Append("：</td><td>");
                                                    tb.Append(global::System.Web.HttpUtility.HtmlEncode(dt.Rows[0][i].ToString()));
                                                    tb.Append("</td></tr>");
                                                }
                                                else if (dt.Rows[0][i].ToString().Length > 0 && File.isexist(UserDir + dt.Rows[0][i].ToString())) jjf.Append(UserDir + dt.Rows[0][i].ToString() + ",");
                                            }
                                            tb.Append("</table>");

                                            //发送邮件
                                            var sett = (new SiteInfo()).GetInfo();
                                            EmailNotice = Server.UrlDecode(EmailNotice);
                                            var ps = new Dictionary<string, string>();
                                            ps.Add("id", artiid);
                                            // The recipient setting is URL-decoded and run through
                                            // the label renderer with the new ID available as id,
                                            // then split on commas into the address list.
                                            EmailNotice = Web.UI.Html.VelbeVioHtml.RunLabelHtml(EmailNotice, "id=" + artiid, ps);
                                            Base.Mail.SendMail.sendemail(sett.EmailFrom, sett.WebName, EmailNotice.Split(',')
                                                , Model.GetModelName(modelID) + "：" + artiid, tb.ToString(), sett.EmailFrom, sett.EmailCnName, sett.EmailName
                                                , sett.EmailPass, sett.EmailSmtp, true, jjf.ToString().TrimEnd(','), false, 0);
                                        }
                                        dt.Dispose();
                                    }
                                    ModelFieldList.Clear();
                                }
                            }

                            //URL跳转静态页面
                            string ModelFileName = Model.GetModelFileName(modelID);
                            if (ModelFileName.Length > 0)
                            {
                                // When the model names a file, its rendered output is written,
                                // with action add, the model ID and the new entry ID appended as a
                                // query string.
                                Response.Write(Model.RunFileName(ModelFileName + "?action=add&modelid=" + modelID + "&ID=" + artiid));
                            }
                            // Falls back to a generic success message, and to the current path as
                            // the redirect.
                            JsReBack = (!string.IsNullOrEmpty(JsReBack) ? JsReBack : "提交成功。");//提交后弹窗提示
                            JumpPage = (!string.IsNullOrEmpty(JumpPage) ? JumpPage : Fetch.CurrentPath);//弹窗后跳转页面
                            ShowAlert(JsReBack, JumpPage);
                        }
                    }
                    // Ends every save request, including posts rejected by fun.IsSelfRefer, which
                    // therefore get an empty response.
                    Response.End();
                }
                else
                {
                    Response.Write("document.write('" + JScript.htmltojavascript(Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Form, "0", true, "0")) + "');");
                    if (!action.Equals("admin"))
                    {
                        Response.End();
                    }
                }
            }
            else
            {
                // Reached only when no usable model ID was posted or derived from the URL.
                JScript.Alert("错误：参数传递错误。");
                JScript.GoHistory(-1);
                Response.End();
            }
        }
    }
}
