/*
 * Loads and saves the automatic backup task settings. With action save, the posted connection,
 * backup type, run time and retention days are packed into two XML fragments and stored through
 * AutoTask.Update. Otherwise the stored task of Type "0" is read back, and its fragments are
 * parsed with XmlHelper and URL-decoded into the protected fields for the markup. The save branch
 * ends the response itself, so only the load branch reaches the markup.
 */
namespace VelbeVio.Admin.Sys.DataBase
{
  using System;
  using System.Data;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using VelbeVio.Window;
  using Base.Fun;
  using Web.UI.Admin.System;
  using Web.UI.Admin.Manager;
  using Base.Xml;

  /// <summary>
  ///AutoTask 的摘要说明
  /// </summary>
  public class Modi_AutoTask : Web.UI.Permissions
  {
    protected string action = "";
    protected string MdbLink = "";
    protected string del = "";
    protected string timecontent = "";
    protected string baktype = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      this.action = Fetch.getpost("action");
      // 判断代码
      if (action.Equals("save"))
      {
        // 返回传递的参数
        this.MdbLink = Fetch.getpost("MdbLink");
        // 判断是否成功读取内容
        if (!string.IsNullOrEmpty(this.MdbLink))
        {
          // 返回传递的参数
          this.timecontent = Fetch.getpost("AutoTime");
          this.del = Fetch.getpost("delday");
          this.baktype = Fetch.getpost("baktype");
          // 判断是否存在
          if (!string.IsNullOrEmpty(this.baktype))
          {
            // 初始化数据
            AutoTask bll = new AutoTask();
            // 设置相应值
            string n = "";
            string t = "0";
            string p = "0";
            // MdbLink and the run time are URL-encoded before being wrapped in tags, while baktype
            // and the day count are inserted as received. The load branch below URL-decodes all
            // four.
            string c = "<mdblink>" + Server.UrlEncode(this.MdbLink) + "</mdblink><baktype>" + this.baktype + "</baktype>";
            string at = "<timecontent>" + Server.UrlEncode(this.timecontent) + "</timecontent><del>" + this.del + "</del>";
            // 初始化数据
            Web.Model.Admin.System.AutoTask model = new Web.Model.Admin.System.AutoTask(n, t, p, c, at);
            // 调用修改函数
            bll.Update(model);
            // 判断是否正确开启自动执行
            if (fun.pnumeric(fun.getapp("AutoTimePlay")))
            {
              // Only when the AutoTimePlay setting passes fun.pnumeric is the button caption
              // refreshed from AutoTask.ReadRunTime. Otherwise the alert adds a reminder to enable
              // the run time.
              WindowsReturn.WindowsReturnAlert(true, "自动备份功能已经成功保存。");
              // 回发自动备份状态
              Response.Write("<script type=\"text/javascript\">$('#icon_AutoTaskbutton').val(\"" + AutoTask.ReadRunTime("0", "", "设置自动备份功能") + "\");</script>");
            }
            else
            {
              WindowsReturn.WindowsReturnAlert(true, "自动备份功能已经成功保存。<br/><font color=\"red\">注：请开启“网站信息设置-自动执行”中的执行时间。</font>", true);
            }
          }
          else
          {
            WindowsReturn.WindowsReturnAlert("请选择一个要备份的类型。");
          }
        }
        else
        {
          WindowsReturn.WindowsReturnAlert("请选择一个要备份的资源信息。");
        }

        // 结束页面
        Response.End();
        return;
      }

      // 初始化数据
      AutoTask bllAuto = new AutoTask();
      // 读取基本数据
      Web.Model.Admin.System.AutoTask modelAuto = new Web.Model.Admin.System.AutoTask();
      modelAuto.Type = "0";
      modelAuto = bllAuto.Read(modelAuto);
      // 返回值
      string content = modelAuto.Content;
      // 判断是否成功读取内容
      if (!string.IsNullOrEmpty(content))
      {
        XmlHelper xhhs = new XmlHelper("", content);
        // 读取数据库连接与备份类型
        this.MdbLink = Server.UrlDecode(xhhs.GetValue("mdblink"));
        this.baktype = Server.UrlDecode(xhhs.GetValue("baktype"));
        xhhs.Dispose();
      }
      // 读取包含
      this.MdbLink = DataBase.AutoTaskList(this.MdbLink);
      // 返回值
      string autotime = modelAuto.AutoTime;
      // 判断是否成功读取内容
      if (!string.IsNullOrEmpty(autotime))
      {
        XmlHelper xhhs = new XmlHelper("", autotime);
        // 读取执行时间与保留天数
        this.timecontent = Server.UrlDecode(xhhs.GetValue("timecontent"));
        this.del = Server.UrlDecode(xhhs.GetValue("del"));
        xhhs.Dispose();
      }

      // 开启计划任务初始化
      if (!fun.pnumeric(this.del))
      {
        // A day count that fun.pnumeric rejects, such as when no task was saved, resets retention
        // to 7 days and also clears any backup type read above.
        this.del = "7";
        this.baktype = "";
      }
    }
  }
}
