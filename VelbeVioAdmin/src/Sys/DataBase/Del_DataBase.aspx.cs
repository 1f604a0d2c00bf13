/*
 * Removes a named database connection entry through DataBase.DelWebConfigDataBase, using the
 * mdbname request value, and then asks the client to reload the connection list.
 */
namespace VelbeVio.Admin.Sys.DataBase
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using VelbeVio.Window;
  using Base.Fun;
  using Web.UI.Admin.System;

  /// <summary>
  /// 删除数据连接的业务逻辑类Del_DataBase 的摘要说明。
  /// </summary>
  public class Del_DataBase : Web.UI.Permissions
  {
    /// <summary>
    /// 处理数据库连接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      string mdbname = Fetch.getpost("mdbname");
      // 判断是否合法输入
      if (!string.IsNullOrEmpty(mdbname))
      {
        DataBase.DelWebConfigDataBase(mdbname);
        // Emits a script that passes Lists.aspx and the .Rnr selector to AjaxFun. With an empty
        // mdbname nothing at all is written before the response ends.
        Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
      }

      Response.End();
    }
  }
}
