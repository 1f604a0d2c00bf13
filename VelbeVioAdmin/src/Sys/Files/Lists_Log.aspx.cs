/*
 * Reads the id request value for the log markup and stops the page when it is not numeric.
 */
namespace VelbeVio.Admin.Sys.Files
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
  using Base.DataBase;
  using Web.UI.Admin.System;

  /// <summary>
  /// 引导文件的业务逻辑类Lists_Log 的摘要说明。
  /// </summary>
  public class Lists_Log : Web.UI.Permissions
  {
    protected string id = "";

    /// <summary>
    /// 数据加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      this.id = Fetch.getpost("id");
      // 判断是否合法
      if (!fun.pnumeric(this.id))
      {
        // Response.End stops the request here, so the markup is never rendered for an id that
        // fun.pnumeric rejects.
        Response.End();
      }
    }
  }
}
