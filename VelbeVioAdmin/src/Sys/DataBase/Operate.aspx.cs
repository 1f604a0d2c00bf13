/*
 * Sends a database backup file for download through DataBase.Down.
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
  using Base.Fun;
  using Web.UI.Admin.System;
  using Web.UI.Admin.Manager;

  /// <summary>
  /// 下载数据库备份文件
  /// </summary>
  public class Operate : System.Web.UI.Page
  {
    /// <summary>
    /// 初始化数据
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 检查是否用户已登陆
      if (Users.CheckLogin())
      {
        // 返回参数
        string filename = Fetch.getpost("FileName");
        // The page derives from Page rather than Permissions and checks Users.CheckLogin itself.
        // Without a login or a FileName, the response just ends empty.
        if (filename.Length > 0)
        {
          // 执行下载
          DataBase.Down(filename);
        }
      }
      Response.End();
    }
  }
}
