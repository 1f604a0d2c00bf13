/*
 * Removes one backup file named by the FileName request value through DataBase.Del and reports the
 * result in an alert. The response is ended afterwards in every case.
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
  /// 删除备份文件
  /// </summary>
  public class Del : Web.UI.Permissions
  {
    protected void Page_Load(object sender, System.EventArgs e)
    {
      string FileName = Fetch.getpost("FileName");
      // An empty FileName skips the deletion and produces the parameter error alert instead.
      if (FileName.Length > 0)
      {
        DataBase.Del(FileName);
        WindowsReturn.WindowsReturnAlert(true, "删除备份成功。");
      }
      else
      {
        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
      }

      Response.End();
    }
  }
}
