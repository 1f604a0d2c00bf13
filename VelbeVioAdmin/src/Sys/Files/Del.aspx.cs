/*
 * Deletes one or more attachment records through Arti_Pic.Del, identified by the ID request value.
 */
namespace VelbeVio.Admin.Sys.Files
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using VelbeVio.Window;
  using Web.UI.Admin;
  using Base.Fun;

  /// <summary>
  /// 删除文件的业务逻辑类Del 的摘要说明。
  /// </summary>
  public class Del : Web.UI.Permissions
  {
    /// <summary>
    /// 删除附件文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      string id = Fetch.getpost("ID");
      // 判断是否合法输入
      if (fun.pnumeric(id.Replace(",", "")))
      {
        // Commas are stripped only for the numeric check, so "3,5,8" is tested as "358" and passed
        // to Arti_Pic.Del unchanged.
        Web.UI.Admin.Arti_Pic.Del(id);
        WindowsReturn.WindowsReturnAlert(true, "删除文件成功。");
      }
      else
      {
        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
      }

      Response.End();
    }
  }
}
