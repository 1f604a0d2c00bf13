/*
 * Builds an Internet shortcut file pointing at the site and sends it as a download named after the
 * site's WebName. The request's domain gets a www prefix when it looks like a bare domain, and the
 * site directory is appended.
 */
namespace VelbeVio.Admin.Sys.SiteInfo
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using Web.UI.Admin.Manager;
  using Web.UI.Admin.System;
  using Web.Model.Admin.System;
  using Base.Fun;

  /// <summary>
  ///Link 的摘要说明
  /// </summary>
  public class Link : System.Web.UI.Page
  {
    /// <summary>
    /// 执行修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回域名信息
      string domain = Fetch.GetDoMain();
      domain = domain.TrimEnd('/');
      // 判断是不是ip地址
      if (fun.IsIP(domain.Split(':')[0]) == false)
      {
        // An IP host, checked with any port removed, is never given a www prefix.
        bool isadd = false;
        // 判断是否包含域名最后一个标识
        if (domain.Contains("com.") || domain.Contains("net.") || domain.Contains("org.") || domain.Contains("gov."))
        {
          if (domain.Split('.').Length == 3)
          {
            isadd = true;
          }
        }
        else if (domain.Split('.').Length == 2)
        {
          isadd = true;
        }
        // 是否添加
        if (isadd)
        {
          domain = "www." + domain;
        }
      }
      // 加上物理路径
      domain = domain + Base.Fun.Management.GetDirectory();
      // 实例化文件内容
      string Content = "[InternetShortcut]" +
        "\r\nURL=http://" + domain + "" +
        "\r\nIDList=" +
        "\r\nIconFile=http://" + domain + "images/favicon.ico" +
        "\r\nIconIndex=1" +
        "\r\n[{000214A0-0000-0000-C000-000000000046}]" +
        "\r\nProp3=19,2";

      // 返回系统设置中的名称   
      Web.Model.Admin.System.SiteInfo model = new Web.UI.Admin.System.SiteInfo().GetInfo();
      // 执行生成
      Base.IO.File.DownFile(model.WebName + ".url", Content, "");

      // 结束程序
      Response.End();
    }
  }
}
