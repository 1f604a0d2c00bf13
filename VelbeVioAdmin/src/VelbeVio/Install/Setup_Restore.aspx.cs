/*
 * Restores a backup chosen from the site's DbBack folder. A POST with MdbName is first checked to
 * stay inside DbBack; a .bak file is then restored into the current database through
 * RestoreDataBase, and any other file through the system Restore routine. On success
 * RestoreVelbeVio runs and a script alert redirects to Login.aspx. Without MdbName, the page lists
 * the DbBack files as radio buttons in FileStr for the markup.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using System.IO;
using Base.IO;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Setup_Restore : System.Web.UI.Page
    {
        /// <summary>
        /// HTML built in Page_Load: two groups of radio buttons that all share the name MdbName.
        /// </summary>
        public string FileStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            string MdbName = Request.Form["MdbName"];
            if (!string.IsNullOrEmpty(MdbName))
            {
                //还原数据库文件
                string path = Server.MapPath("~/");
                // The containment check runs on the posted name before it is decoded and prefixed
                // below.
                if (!IsInDbBack(path, MdbName))
                {
                    JScript.Alert("还原失败，请重试......");
                    JScript.GoHistory(-1);
                    Response.End();
                    return;
                }
                // The value was URL-encoded when the list was built, so it is decoded before
                // "/DbBack/" is put in front.
                MdbName = "/DbBack/" + Server.UrlDecode(MdbName);
                string com = "VelbeVio";
                string rpath = Base.IO.File.FileExt(MdbName);
                bool flag = false;
                string Message = "";
                // The extension is compared lower-cased, so "BAK" counts too.
                if (rpath.ToLower().Equals("bak"))
                {
                    MdbName = path + MdbName;
                    Base.DataBase.DataBase db = new Base.DataBase.DataBase(com);
                    // The target database name is read from the configured VelbeVio connection.
                    string DatabaseName = db.ReadName();
                    try
                    {
                        flag = db.RestoreDataBase(DatabaseName, MdbName, ref Message, true);
                    }
                    catch (Exception error)
                    {
                        flag = false;
                        Message = error.Message;
                    }
                    finally
                    {
                        db.Dispose();
                    }
                }
                else
                {
                    // Empty strings are passed for the connection string, provider and last
                    // argument.
                    flag = Web.UI.Admin.System.DataBase.Restore(com, "", "", MdbName, path, "");
                }

                if (flag)
                {
                    // RestoreVelbeVio runs only after a successful restore and can set Message.
                    flag = Web.UI.Admin.System.DataBase.RestoreVelbeVio(path, com, ref Message);
                }

                if (flag)
                {
                    JScript.AlertAndRedirect("数据库还原成功。", "Login.aspx");
                }
                else
                {
                    // A message from either restore step is shown when present, otherwise the
                    // generic retry text.
                    if (Message.Length > 0)
                    {
                        JScript.Alert(Message);
                        JScript.GoHistory(-1);
                    }
                    else
                    {
                        JScript.Alert("还原失败，请重试......");
                        JScript.GoHistory(-1);
                    }
                }

                Response.End();
                return;
            }


            List<FileMessage> li = new List<FileMessage>();
            li = Dir.ReadDirFileArray("~/DbBack/");
            int i;
            if (li.Count > 0)
            {
                FileStr += "<p><h3>还原数据库文件————Web和数据库同一服务器才能还原</h3></p>";
                i = 0;
                foreach (FileMessage fi in li)
                {
                    // Each radio's value is the URL-encoded file name, and the first entry in each
                    // group is pre-checked. Ids use the prefix MdbName_ here and MdbName_1_ below,
                    // so each label's for attribute points to exactly one input.
                    FileStr += "<p><span style=\"float:right;\">" + fi.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + ((i == 0) ? "checked" : "") + " id=\"MdbName_" + i + "\" value=\"" + Server.UrlEncode(fi.Name) + "\" /><label for=\"MdbName_" + i + "\">" + fi.Name + "</label></p>";
                    i++;
                }

            }

            li = Dir.ReadDirFileArray("~/DbBack/", "*.zip");
            if (li.Count > 0)
            {
                FileStr += "<p><h3>还原系统备份文件</h3></p>";
                i = 0;
                foreach (FileMessage fi in li)
                {
                    FileStr += "<p><span style=\"float:right;\">" + fi.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + ((i == 0) ? "checked" : "") + " id=\"MdbName_1_" + i + "\" value=\"" + Server.UrlEncode(fi.Name) + "\" /><label for=\"MdbName_1_" + i + "\">" + fi.Name + "</label></p>";
                    i++;
                }

            }


        }

        /// <summary>
        /// Returns true only if both the raw and the URL-decoded name resolve inside DbBack.
        /// baseDir ends with exactly one separator, so a sibling such as "DbBackup" fails the
        /// prefix test. Leading slashes are trimmed so Path.Combine does not treat the name as
        /// rooted. Example: "..%2Fweb.config" decodes to "../web.config", which resolves to the
        /// site root and returns false. Any exception, such as invalid path characters, also
        /// returns false.
        /// </summary>
        private bool IsInDbBack(string sitePath, string name)
        {
            try
            {
                string baseDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(sitePath, "DbBack")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                foreach (string n in new string[] { name, Server.UrlDecode(name) })
                {
                    string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, n.TrimStart('/', '\\')));
                    if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
