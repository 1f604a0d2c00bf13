/*
 * Lists and stops background HTML-generation jobs, each tracked as a file in the site's RunFile
 * folder. The list path renders two groups into the str buffer as fieldsets. First come the files
 * returned by Arti.RemoveRunFileOotRun, labelled as executing. Then come the *.txt files in
 * RunFile, labelled as waiting. With action=stop, the page kills the job's process when the file
 * name carries a numeric id, calls Arti.RunNewConSole, deletes the file and answers "1". A leading
 * "[id]" in a file name names the owning user. Only that user or a super admin sees the stop link
 * or may stop the job.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using Base.IO;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Manager;

    public class HouTaiRun : System.Web.UI.Page
    {
        /// <summary>
        /// The buffer holds the HTML for the job list. It is filled only on the list path and stays
        /// empty on every early exit and on stop.
        /// </summary>
        protected StringBuilder str = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request not referred from this site ends with an empty response.
            if (!fun.IsSelfRefer())
            {
                base.Response.End();
            }
            else if (!Users.CheckLogin())
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未登录。");
            }
            else
            {
                Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                // The page only acts when IsCreateHtml is 1 and IsConsole is "1". Otherwise an
                // alert is shown or nothing is written.
                if (info.IsCreateHtml.Equals(1))
                {
                    if (!info.IsConsole.Equals("1"))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：非控制台生成，不需要查看。");
                        base.Response.End();
                    }
                    else
                    {
                        string text3;
                        string text4;
                        string text5;
                        string text = "";
                        string str4 = Fetch.getpost("action");
                        bool flag = Users.UserSuperAdmin();
                        string userID = Users.GetUserInfo().UserID;
                        // This is the site's physical root. Every job file is addressed as text5 +
                        // "RunFile/" + name.
                        text5 = Management.RealDirectory();
                        if (str4.Equals("stop"))
                        {
                            // FileName arrives URL-encoded, matching the Server.UrlEncode used in
                            // the stop links built below.
                            text4 = base.Server.UrlDecode(Fetch.getpost("FileName"));
                            // If the file is already gone, the job counts as finished. The reply
                            // is still "1", so the client removes the row.
                            if (Base.IO.File.isexist(text5 + "RunFile/" + text4))
                            {
                                // The owner id is the text between a leading '[' and the first
                                // ']'; "[12]_345.txt" gives "12". Without brackets the id stays
                                // "", and only a super admin can stop the job.
                                if (text4.StartsWith("[") && text4.Contains("]"))
                                {
                                    text = text4.Substring(1, text4.IndexOf("]") - 1);
                                }
                                // The request is refused unless the caller is a super admin or the
                                // owner. Names containing "..", '/' or '\\' are refused as well,
                                // so only a plain file name directly inside RunFile is killed or
                                // deleted.
                                if ((!flag && !text.Equals(userID)) || text4.Contains("..") || text4.Contains("/") || text4.Contains("\\"))
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：权限不够。");
                                }
                                else
                                {
                                    string text7 = "";
                                    if (text4.Contains("_"))
                                    {
                                        // The process id is the part after the first '_' up to the
                                        // next '.'; "[12]_345.txt" gives "345". A name without '_'
                                        // leaves it empty.
                                        text7 = text4.Split(new char[] { '_' })[1].Split(new char[] { '.' })[0];
                                    }
                                    // A numeric id means there is a process to kill, after which
                                    // Arti.RunNewConSole is called with the site root. Without an
                                    // id, only the file is removed.
                                    if (fun.pnumeric(text7))
                                    {
                                        Base.Process.ProcessFun.Kill(int.Parse(text7));
                                        Arti.RunNewConSole(text5);
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "已经成功结束正在执行的生成任务。");
                                    }
                                    else
                                    {
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "已经成功结束等待生成任务。");
                                    }
                                    // The job file is deleted in both cases. The "1" reply tells
                                    // the stop link's callback to remove that job's fieldset.
                                    Base.IO.File.DelFileNoDir(text5 + "RunFile/" + text4);
                                    base.Response.Write("1");
                                }
                            }
                            else
                            {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "后台任务已经运行完成。");
                                base.Response.Write("1");
                            }
                            // Stop requests end here and never render the list.
                            base.Response.End();
                        }
                        else
                        {
                            List<string> list = Arti.RemoveRunFileOotRun(text5);
                            string str6 = "";
                            string str8 = "";
                            string str9 = "";
                            // num counts across both groups, so each HouTai_n id is unique. The
                            // stop link's callback removes the element with that id.
                            int num = 0;
                            if (list.Count > 0)
                            {
                                foreach (string str10 in list)
                                {
                                    num++;
                                    text3 = Base.IO.File.ReadFile(text5 + "RunFile/" + str10);
                                    // Empty files are skipped, but they still use up a number.
                                    if (text3.Length > 0)
                                    {
                                        text = "";
                                        if (str10.StartsWith("[") && str10.Contains("]"))
                                        {
                                            text = str10.Substring(1, str10.IndexOf("]") - 1);
                                        }
                                        // ActionName returns the legend title and fills str9 with
                                        // the description shown under it.
                                        str6 = CreateArti.ActionName(text3, ref str8, ref str9);
                                        this.str.Append("<fieldset style=\"padding:5px;margin:5px;text-align:left;\" id=\"HouTai_" + num.ToString() + "\">");
                                        // A numeric owner id is shown as that user's name. Any
                                        // other value is shown as a system job in red.
                                        this.str.Append("<legend><font color=\"blue\">执行：</font>[" + (fun.pnumeric(text) ? Users.GetuName(text) : "<font color=\"red\">系统</font>") + "]" + str6 + "</legend>");
                                        this.str.Append("<div>" + str9 + "</div>");
                                        this.str.Append("<div>");
                                        // The stop link is shown under the same
                                        // owner-or-super-admin rule that the stop branch enforces
                                        // on the server.
                                        if (flag || text.Equals(userID))
                                        {
                                            this.str.Append("<span style=\"float:right;\"><a href=\"\" onclick=\"AjaxFun('AdminFun/HouTaiRun.aspx','action=stop&FileName=" + base.Server.UrlEncode(str10) + "','正在结束线程，请稍候...',function(html){if(html=='1'){$('#HouTai_" + num.ToString() + "').remove();};});return false;\">结束</a></span>");
                                        }
                                        // The file's last non-empty line is shown as the current
                                        // progress. It is skipped when the file has only one line
                                        // or when that line contains "action".
                                        string[] array = text3.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                        if ((array.Length > 1) && !array[array.Length - 1].Contains("action"))
                                        {
                                            this.str.Append(array[array.Length - 1]);
                                        }
                                        this.str.Append("</div></fieldset>");
                                    }
                                }
                            }
                            // Waiting jobs are rendered the same way but without a progress line.
                            list = Dir.ReadDirFile(text5 + "RunFile/", "*.txt");
                            if (list.Count > 0)
                            {
                                foreach (string str11 in list)
                                {
                                    num++;
                                    text3 = Base.IO.File.ReadFile(text5 + "RunFile/" + str11);
                                    if (text3.Length > 0)
                                    {
                                        text = "";
                                        if (str11.StartsWith("[") && str11.Contains("]"))
                                        {
                                            text = str11.Substring(1, str11.IndexOf("]") - 1);
                                        }
                                        str6 = CreateArti.ActionName(text3, ref str8, ref str9);
                                        this.str.Append("<fieldset style=\"padding:5px;margin:5px;text-align:left;\" id=\"HouTai_" + num.ToString() + "\">");
                                        this.str.Append("<legend><font color=\"blue\">等待：</font>[" + (fun.pnumeric(text) ? Users.GetuName(text) : "<font color=\"red\">系统</font>") + "]" + str6 + "</legend>");
                                        this.str.Append("<div>" + str9 + "</div>");
                                        this.str.Append("<div>");
                                        if (flag || text.Equals(userID))
                                        {
                                            this.str.Append("<span style=\"float:right;\"><a href=\"\" onclick=\"AjaxFun('AdminFun/HouTaiRun.aspx','action=stop&FileName=" + base.Server.UrlEncode(str11) + "','正在结束线程，请稍候...',function(html){if(html=='1'){$('#HouTai_" + num.ToString() + "').remove();};});return false;\">结束</a></span>");
                                        }
                                        this.str.Append("</div></fieldset>");
                                    }
                                }
                            }
                            // This placeholder appears only when neither group produced any
                            // fieldset.
                            if (this.str.Length == 0)
                            {
                                this.str.Append("<div><br/><br/>暂无后台生成任务列表</div>");
                            }
                        }
                    }
                }
            }
        }
    }
}
