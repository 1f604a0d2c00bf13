/*
 * Reports, as a bracketed status string, the formatted size of the whole site directory and of the
 * upload directory set in the site information.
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
  using Web.UI.Admin;
  using Web.UI.Admin.System;
  using Base.Fun;
  using Base.IO;

  /// <summary>
  /// 显示占用大小的业务逻辑类Lists_Size 的摘要说明。
  /// </summary>
  public class Lists_Size : Web.UI.Permissions
  {
    /// <summary>
    /// 循环浏览文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 设置运行时间
      Server.ScriptTimeout = 9000000;
      // 初始化数据
      Web.Model.Admin.System.SiteInfo SiteConfigInfo = new SiteInfo().GetInfo();
      // Both sizes come from Dir.getDirectorySize passed through fun.ByteSize. Slashes are trimmed
      // from UpFilePath only for display, so "/upload/" is shown as "upload".
      Response.Write("['1','网站总占用大小为：<font color=red><b>" + fun.ByteSize(Dir.getDirectorySize(Management.RealDirectory()).ToString()) + "</b></font>；<br>上传目录[" +
            SiteConfigInfo.UpFilePath.TrimEnd('/').TrimStart('/') + "]占用：<font color=red><b>" + fun.ByteSize(Dir.getDirectorySize(Management.RealDirectory(SiteConfigInfo.UpFilePath)).ToString()) + "</b></font>。','',0]");

      Response.End();
    }
  }
}
