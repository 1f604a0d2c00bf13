/*
 * Edits the scheduled-run plan of one collection rule. The plan is stored as an AutoTask of Type
 * "10" whose ClassID is the rule ID. A numeric ID is required, and the AutoTimePlay application
 * setting must also be numeric. On action "save" the page type, export flag and time text are
 * packed into XML fragments and written with Update. Otherwise the stored task is read and the
 * same fragments are unpacked into the protected fields the page markup shows. The time text is
 * URL-encoded on save and URL-decoded on read, so the two paths stay symmetric.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System; 
using Base.Fun;
using Web.Model.Admin.System;
using VelbeVio.Window.List.Grid;


namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Add_Plan : Web.UI.Permissions
    {

        /// <summary>
        /// Rule ID from the request; it also serves as the task's ClassID.
        /// </summary>
        protected string ID = "";
        protected string AutoTaskPlay = "";
        protected string pageType = "";
        protected string Export = "";
        protected string timecontent = "";
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            //自动执行设置完全自定义

            ID = Fetch.getpost("ID");//网站采集规则主键ID
            if (fun.pnumeric(ID))
            {
                // Only a numeric setting value counts as the scheduler being switched on; anything
                // else shows the alert below.
                AutoTaskPlay = fun.getapp("AutoTimePlay");//判定自动任务执行总开关状态
                if (fun.pnumeric(AutoTaskPlay))
                {
                    //开关状态为开启
                    action = Fetch.getpost("action");
                    if (action.Equals("save"))
                    {
                        //保存操作
                        timecontent = Fetch.getpost("AutoTime");//执行时间
                        // The export flag is normalised with fun.IsZero before it is stored.
                        Export = fun.IsZero(Fetch.getpost("export"));//是否利用导出内容规则而执行
                        pageType = Fetch.getpost("pageType");//内容执行方式

                        Web.UI.Admin.System.AutoTask admin = new Web.UI.Admin.System.AutoTask();
                        // The fourth argument holds the pagetype and export tags, which the read
                        // path later finds in Content. The fifth holds the timecontent tag, which
                        // it finds in AutoTime.
                        Web.Model.Admin.System.AutoTask model = new Web.Model.Admin.System.AutoTask("", "10", ID, "<pagetype>" + pageType + "</pagetype>" +
                                                "<export>" + Export + "</export>", "<timecontent>" + Server.UrlEncode(timecontent) + "</timecontent>");

                        admin.Update(model);

                        WindowsReturn.WindowsReturnAlert(true, "计划功能已经成功保存。");
                        Response.Write(GridReload.flexReload("flex1", ID, true));
                        Response.End();
                        // The return keeps the edit-loading code below from running after the
                        // response has ended.
                        return;
                    }

                    //编辑
                    Web.UI.Admin.System.AutoTask task = new Web.UI.Admin.System.AutoTask();
                    // Type "10" plus ClassID form the lookup key that Read uses to find this
                    // rule's plan.
                    Web.Model.Admin.System.AutoTask ent = new Web.Model.Admin.System.AutoTask();
                    ent.Type = "10";
                    ent.ClassID = ID;
                    ent = task.Read(ent);
                    string content = ent.Content;//执行内容
                    // With no stored content, pageType and Export keep their initial empty values.
                    if (!string.IsNullOrEmpty(content))
                    {
                        Base.Xml.XmlHelper Xml = new Base.Xml.XmlHelper("", content);
                        pageType = Server.UrlDecode(Xml.GetValue("pagetype"));
                        Export = Server.UrlDecode(Xml.GetValue("export"));
                        Xml.Dispose();
                    }

                    string AutoTime = ent.AutoTime;	//执行时间
                    if (!string.IsNullOrEmpty(AutoTime))
                    {
                        Base.Xml.XmlHelper Xml = new Base.Xml.XmlHelper("", AutoTime);
                        // timecontent was UrlEncoded when saved, so decoding here gives back the
                        // text the user entered.
                        timecontent = Server.UrlDecode(Xml.GetValue("timecontent"));
                        Xml.Dispose();
                    }
                }
                else
                {
                    // The scheduler is off, so the plan cannot be edited and the request ends.
                    WindowsReturn.WindowsReturnAlert(false, "请打开“网站信息设置-自动执行”功能。", true);
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
