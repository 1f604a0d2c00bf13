/*
 * Saves or shows the automatic backup settings, depending on the action request value. With
 * action=save it passes the chosen directories and an XML fragment to AutoTask.Update, then ends
 * the response with an alert; the fragment holds the URL-encoded schedule text and the day count.
 * On any other action it reads the AutoTask record with Type "1" and turns its Content into
 * DirList through ReadVelbeVioDir. It then decodes AutoTime into timecontent and del for the page
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;
using Base.Xml;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 自动备份系统信息
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected string action = "";
        protected string DirList = "";
        protected string del = "";
        protected string timecontent = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                DirList = Fetch.getpost("DirList");
                if (!string.IsNullOrEmpty(DirList))
                {
                    timecontent = Fetch.getpost("AutoTime");
                    del = Fetch.getpost("delday");

                    Web.UI.Admin.System.AutoTask manager = new Web.UI.Admin.System.AutoTask();
                    // The schedule text is URL-encoded inside the timecontent tags, and the load
                    // branch URL-decodes it after reading, so both branches must keep the same
                    // encoding.
                    Web.Model.Admin.System.AutoTask modle = new Web.Model.Admin.System.AutoTask("", "1", "0", DirList,
                        "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent><del>" + del + "</del>");
                    manager.Update(modle);

                    // When fun.pnumeric accepts the AutoTimePlay setting, a script also refreshes
                    // icon_AutoTaskbutton with ReadRunTime's text. Otherwise the alert adds a note
                    // asking for the automatic run time to be enabled.
                    if (fun.pnumeric(fun.getapp("AutoTimePlay")))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "自动备份功能已经成功保存。");
                        Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + Web.UI.Admin.System.AutoTask.ReadRunTime("1", "", "设置自动备份功能") + "\");</script>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(true, "自动备份功能已经成功保存。<br/><font color=\"red\">注：请开启“网站信息设置-自动执行”中的执行时间。</font>",true);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("请选择一个要备份的资源信息。");
                }
                Response.End();
            }
            else
            {
                Web.UI.Admin.System.AutoTask manager = new Web.UI.Admin.System.AutoTask();
                Web.Model.Admin.System.AutoTask model = new Web.Model.Admin.System.AutoTask();
                model.Type = "1";
                model = manager.Read(model);
                string t = model.Content;
                DirList = Web.UI.Admin.NoTable.WebFile.ReadVelbeVioDir(t);
                string ATime = model.AutoTime;
                if (!string.IsNullOrEmpty(ATime))
                {
                    XmlHelper xml = new XmlHelper("", ATime);
                    timecontent = Server.UrlDecode(xml.GetValue("timecontent"));
                    del = xml.GetValue("del");
                    xml.Dispose();
                }
                // When fun.pnumeric rejects del, the form shows 7 as the day count.
                if (!fun.pnumeric(del))
                {
                    del = "7";
                }
            }
        }
    }
}
