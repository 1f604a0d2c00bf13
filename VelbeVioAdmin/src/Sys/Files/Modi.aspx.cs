namespace VelbeVio.Admin.Sys.Files
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using System.Data.SqlClient;
  using VelbeVio.Window;
  using Web.UI.Admin;
  using Web.UI.Admin.System;
  using Base.Fun;
  using Base.IO;

  /// <summary>
  /// 切换附件自动删除的业务逻辑类Modi 的摘要说明。
  /// </summary>
  public class Modi : Web.UI.Permissions
  {
    /// <summary>
    /// 执行附件的启用或禁用
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 查询是否启用自动删除
      string IsAutoDel = SiteInfo.GetIsAutoDel();
      // 判断如果之前是已经开启的
      if (IsAutoDel.Equals("1"))
      {
        // 修改为非自动删除
        SiteInfo.SetIsAutoDel("0");
      }
      else
      {
        // 修改为自动删除
        SiteInfo.SetIsAutoDel("1");
      }
    }
  }
}
