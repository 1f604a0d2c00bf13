/*
 * Edits one named database connection. Without action save, it looks up the provider and
 * connection string for mdbname and turns the provider into a hidden LikeType code for the form.
 * With save, it passes the posted type and connection string to DataBase.AddWebConfigDataBase,
 * whose false result is reported as a failed connection test.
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
  using Web.UI.Admin.Manager;

  /// <summary>
  ///Modi_DataBase 的摘要说明
  /// </summary>
  public class Modi_DataBase : Web.UI.Permissions
  {
    protected string mdbname = "";
    /// <summary>
    /// LikeType first holds the provider name and then that name followed by a hidden input
    /// carrying its numeric code.
    /// </summary>
    protected string LikeType = "0";
    protected string LikeContent = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      string n = Fetch.getpost("action");
      mdbname = Fetch.getpost("mdbname");
      // 判断是否赋值
      if (string.IsNullOrEmpty(mdbname))
      {
        // Both branches need mdbname, so an empty one ends the request before any lookup or save.
        WindowsReturn.WindowsReturnAlert("参数传递错误。");
        Response.End();
        return;
      }

      // 判断操作
      if (n.Equals("save"))
      {
        // 返回用户提交的参数
        this.LikeType = Fetch.getpost("LinkType");
        this.LikeContent = Fetch.getpost("LikeContent");
        // 判断是否成功添加
        if (string.IsNullOrEmpty(this.LikeContent))
        {
          // An empty connection string is rejected before AddWebConfigDataBase is called.
          WindowsReturn.WindowsReturnAlert("数据库连接字符串必须填写。");
        }
        else if (DataBase.AddWebConfigDataBase(mdbname, this.LikeType, this.LikeContent))
        {
          WindowsReturn.WindowsReturnAlert(true, "修改数据库连接成功。");
          Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
        }
        else
        {
          WindowsReturn.WindowsReturnAlert("测试数据库连接不成功，请检查。");
        }

        Response.End();
        return;
      }

      // 返回值
      this.LikeType = Base.Fun.fun.GetProviderName(mdbname);

      // 不同的提供类型返回不同的输入控件
      switch (this.LikeType)
      {
        // Both Oracle provider strings map to code 1, the MySQL one to 2 and every other provider
        // to 0; System.Data.SqlClient, for example, yields value="0".
        case "System.Data.OrlaceClient":
        case "System.Data.OracleClient":
          this.LikeType += "<input type=\"hidden\" name=\"LikeType\" value=\"1\">";
          break;
        case "System.Data.MySqlClient":
          this.LikeType += "<input type=\"hidden\" name=\"LikeType\" value=\"2\">";
          break;
        default:
          this.LikeType += "<input type=\"hidden\" name=\"LikeType\" value=\"0\">";
          break;
      }
      this.LikeContent = Base.Fun.fun.GetConnectionstrings(mdbname);
    }
  }
}
