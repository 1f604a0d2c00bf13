/*
 * Compresses the database behind the MdbName connection through
 * Base.DataBase.DataBase.Compression. It reports success or failure as an alert, or an exception
 * as a bracketed message string.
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
  using Base.DataBase;
  using Web.UI.Admin.System;

  /// <summary>
  /// 修复数据库
  /// </summary>
  public class Modi : Web.UI.Permissions
  {
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回数据库名称
      string MdbName = Fetch.getpost("MdbName");
      if (MdbName.Length > 0)
      {
        // The database object is created before the try, so the finally block disposes it whether
        // compression succeeds, fails or throws.
        Base.DataBase.DataBase sMdb = new Base.DataBase.DataBase(MdbName);
        try
        {
          // 设置运行时间
          Server.ScriptTimeout = 9000000;
          // 判断是否成功
          if (sMdb.Compression())
          {
            WindowsReturn.WindowsReturnAlert(true, "数据库压缩成功。");
          }
          else
          {
            WindowsReturn.WindowsReturnAlert("数据库压缩失败（可以没有权限）。");
          }
        }
        catch (Exception exc)
        {
          // Single quotes in the exception message become spaces so they cannot close the quoted
          // field early; "can't open" is written as "can t open".
          Response.Write("['0','" + exc.Message.Replace("'", " ") + "','',0]");
        }
        finally
        {
          // 释放资源
          sMdb.Dispose();
        }
      }
      else
      {
        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
      }

      Response.End();
    }

  }
}
