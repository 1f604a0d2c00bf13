/*
 * Restores a database from a backup file when action is save, writing the result as a bracketed
 * status string. A "bak" type restores the file through the connection's own RestoreDataBase. Any
 * other type goes through DataBase.Restore, refreshes the version record and removes the uploaded
 * file. A successful restore into the velbevio connection is followed by RestoreVelbeVio, and
 * messages gathered in n explain failures.
 */
namespace VelbeVio.Admin.Sys.DataBase
{
  using System;
  using System.IO;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Data.SqlClient;
  using System.Web.Security;
  using VelbeVio.Window;
  using Base.Fun;
  using Base.IO;
  using Base.DataBase;

  /// <summary>
  /// 处理数据库的备份与还原
  /// </summary>
  public class Modi_Restore : Web.UI.Permissions
  {
    /// <summary>
    /// 声明变量
    /// </summary>
    protected string action = "";
    protected string mdbname = "";

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
      // 返回参数
      this.action = Fetch.getpost("action");
      // 返回参数
      this.mdbname = Fetch.getpost("mdbname");
      // 判断代码
      if (action.Equals("save"))
      {
        // 返回参数
        string filename = Fetch.post("FileName");
        // type selects the restore path: "bak" for the direct restore, anything else for
        // DataBase.Restore.
        string type = Fetch.post("type");
        // 开始执行还原
        if (filename.Length > 0)
        {
          // 从文件名中取得数据库名称
          if (this.mdbname.Length == 0 && filename.IndexOf("_") != -1)
          {
            // With no mdbname given, the connection name is the text before the first underscore
            // and the file is looked up under /DbBack/. For example, "VelbeVio_a.bak" gives
            // mdbname "VelbeVio" and file "/DbBack/VelbeVio_a.bak".
            string[] parts = filename.Split('_');
            this.mdbname = parts[0];
            filename = "/DbBack/" + filename;
          }
          // 开始还原数据
          if (this.mdbname.Length > 0)
          {
            // 设置运行时间
            Server.ScriptTimeout = 9000000;
            // 初始化数据
            bool isok = false;
            // 初始化数据
            string n = "";
            // 返回物理路径
            string FManagementSysUrl = Management.RealDirectory();

            // 判断类型是手工备份还是自动备份
            if (type.Equals("bak"))
            {
              // 返回物理路径
              filename = FManagementSysUrl + filename;
              // 打开数据库连接
              Base.DataBase.DataBase sMdb = new Base.DataBase.DataBase(this.mdbname);
              // 读取数据库名称
              string mdbdatabase = sMdb.ReadName();
              // ReadName runs before the try, so only RestoreDataBase failures become the message
              // in n, while Dispose runs either way.
              try
              {
                // 开始还原
                isok = sMdb.RestoreDataBase(mdbdatabase, filename, ref n, true);
              }
              catch (Exception ex)
              {
                n = ex.Message;
              }
              finally
              {
                // 释放资源
                sMdb.Dispose();
              }
            }
            else
            {
              // 初始化数据
              Web.Model.Admin.System.SiteInfo SiteConfigInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
              // 进行还原
              isok = Web.UI.Admin.System.DataBase.Restore(this.mdbname, "", "", filename, FManagementSysUrl, "Manager_MenuClass,Manager_MenuFiles");
              // 更新版本信息
              Web.UI.Admin.System.SiteInfo.UpdateVersion(SiteConfigInfo.VerSion, SiteConfigInfo.VerSion);

              // 不是备份目录则删除
              if (!filename.StartsWith("/DbBack/") && filename.IndexOf("..") == -1)
              {
                // Files under /DbBack/ are kept, and a path containing ".." is never deleted.
                Base.IO.File.DelFileNoDir(filename);
              }
            }
            // 如果有SyCms库，则导入相应的sql
            if (isok && mdbname.ToLower().Equals("velbevio"))
            {
              // 导入附加数据
              isok = Web.UI.Admin.System.DataBase.RestoreVelbeVio(FManagementSysUrl, this.mdbname, ref n);
            }

            // 判断是否运行成功
            if (isok)
            {
              Response.Write("['1','数据库还原成功。','',0]");
            }
            else
            {
              // On failure the message collected in n is preferred, with a generic retry text when
              // n is empty.
              if (n.Length > 0)
              {
                Response.Write("['0','" + n + "','',0]");
              }
              else
              {
                Response.Write("['0','还原失败，请重试......','',0]");
              }
            }
          }
          else
          {
            // Reached when no mdbname was posted and the file name has no underscore to derive one
            // from.
            WindowsReturn.WindowsReturnAlert("错误：请添加数据库连接名称[VelbeVio_]。");
          }
        }
        else
        {
          WindowsReturn.WindowsReturnAlert("错误：没有要还原的文件。");
        }

        Response.End();
      }
    }
  }
}
