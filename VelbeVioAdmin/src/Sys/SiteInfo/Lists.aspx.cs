/*
 * Edits the run key. A request goes further only if fun.IsSelfRefer and fun.ispost both pass, and
 * then only with a logged-in user. A "save" action writes keyname into VelbeVio_RunKey through
 * Base.Xml.Config(0) and reloads the top window. Other actions load the current key for the
 * markup.
 */
namespace VelbeVio.Admin.Sys.SiteInfo
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using VelbeVio.Window;
  using Web.UI.Admin.Manager;
  using Web.UI.Admin.System;
  using Base.Fun;
  using Web.Model.Admin.Manager;

  /// <summary>
  ///Lists 的摘要说明
  /// </summary>
  public class Lists : System.Web.UI.Page
  {
    // 声明变量
    protected string action = "";
    /// <summary>
    /// This holds the posted key on save and the stored key on display.
    /// </summary>
    protected string keyName = "";

    /// <summary>
    /// 执行修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 防止跨站请求伪造
      if (!fun.IsSelfRefer() || !fun.ispost())
      {
        // Even a plain page view must be a post from this site, or the response ends empty.
        Response.End();
        return;
      }

      // 检查是否用户已登陆
      if (Web.UI.Admin.Manager.Users.CheckLogin())
      {
        // 返回参数
        this.action = Fetch.getpost("action");

        if (this.action.Equals("save"))
        {
          // 提交参数
          this.keyName = Fetch.getpost("keyname");
          // 初始化数据
          Base.Xml.Config xml = new Base.Xml.Config(0);
          xml.modifyElement("VelbeVio_RunKey", this.keyName);
          // The key is written before the reload script, so the reloaded page reads the new value.
          xml.saveConfigDoc();
          xml = null;

          // 更新内容
          Response.Write("<script type=\"text/javascript\">zringCheckUnload=false;top.location.reload();</script>");
          // The page stops here, so the stored key is not read again on save.
          Response.End();
          return;
        }
        else
        {
          // 读取现有数据
          this.keyName = Base.PassKey.Key.GetVelbeVioKey();
        }
      }
      else
      {
        // Users who are not logged in get only this alert; keyName stays empty.
        WindowsReturn.WindowsReturnAlert();
      }
    }
  }
}
