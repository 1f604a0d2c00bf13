/*
 * Prepares values for the log list markup: the MdbName connection name, the page number and the
 * action, all taken from the request.
 */
namespace VelbeVio.Admin.Sys.DataBase
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Data.SqlClient;
  using System.Web.Security;
  using VelbeVio.Window;
  using Base.Fun;
  using Web.UI.Admin.System;

  /// <summary>
  /// 备份还原数据库的业务逻辑类Lists_Log 的摘要说明。
  /// </summary>
  public class Lists_Log : Web.UI.Permissions
  {
    protected string page = "";
    protected string action = "";
    protected string MdbName = "";

    /// <summary>
    /// 页面加载给变量赋值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回数据库
      this.MdbName = Fetch.getpost("MdbName");

      // 返回参数
      this.page = Fetch.post("page");
      // A page that fun.pnumeric rejects falls back to "1", while MdbName and action are kept
      // exactly as read.
      if (!fun.pnumeric(this.page))
      {
        this.page = "1";
      }
      this.action = Fetch.getpost("action");
    }
  }
}
