/*
 * Prepares values for the file browser markup: the action, the decoded FileUrl and a page number
 * defaulting to "1". For the view action on a site with a second domain enabled, it also sets the
 * upload path and picture domain.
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
  using Web.UI.Admin.System;

  /// <summary>
  /// 引导文件的业务逻辑类Lists 的摘要说明。
  /// </summary>
  public class Lists : Web.UI.Permissions
  {
    protected string page = "";
    protected string action = "";
    protected string UploadUrl = "";
    protected string UploadWebUrl = "";
    protected string FileUrl = "";

    /// <summary>
    /// 循环浏览文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      this.action = Fetch.getpost("action");
      // 判断是否启用第二域名
      if (this.action.Equals("view"))
      {
        // 初始化数据
        Web.Model.Admin.System.SiteInfo SiteConfigInfo = new SiteInfo().GetInfo();
        // 判断是否相等
        if (SiteConfigInfo.IsOpenSecondDomain.Equals(1))
        {
          // These stay empty unless action is view and IsOpenSecondDomain equals 1.
          this.UploadUrl = SiteConfigInfo.UpFilePath;
          this.UploadWebUrl = SiteConfigInfo.PicDomainUrl;
        }
      }
      // FileUrl is URL-decoded here, so the field holds the decoded text rather than the encoded
      // request value.
      this.FileUrl = Server.UrlDecode(Fetch.getpost("FileUrl"));
      this.page = Fetch.post("page");
      // A page rejected by fun.pnumeric becomes "1".
      if (!fun.pnumeric(this.page))
      {
        this.page = "1";
      }
    }
  }
}
