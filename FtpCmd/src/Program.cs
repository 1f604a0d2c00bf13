/*
 * Command-line entry that runs a queued FTP sync task for one site; args[0] is the site root and
 * args[1] is the task file. It re-runs its own assembly in a new application domain whose
 * configuration file is the site's web.config. Inside that domain it sets the thread culture from
 * the site's globalization section and passes the task text to DoMain.FtpFile. The task file is
 * deleted only when that call succeeds.
 */
using System;
using System.IO;

namespace FtpCmd
{
    /// <summary>
    /// FtpCmd.exe 站点根目录 任务文件：上传DoMain.CreateConSoleFile写下的FTP同步任务(失败3次后记入同步日志)，完成后删除任务文件
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string config = Path.Combine(args[0], "web.config");
            // This comparison ends the recursion: in the child domain the configuration file
            // equals config, so the else branch runs.
            if (AppDomain.CurrentDomain.SetupInformation.ConfigurationFile != config)
            {
                // 数据库连接在站点的web.config里：在以它为配置文件的应用程序域里运行
                AppDomain.CreateDomain("FtpCmd", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config }).ExecuteAssembly(typeof(Program).Assembly.Location, args);
            }
            else
            {
                // 日期按站点的区域(system.web/globalization)写入，与网站里一样
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(((System.Web.Configuration.GlobalizationSection)System.Configuration.ConfigurationManager.GetSection("system.web/globalization")).Culture);
                // 3 is the attempt limit from the class summary. When the call returns false, the
                // task file stays on disk.
                if (Web.UI.Admin.WebIIS.DoMain.FtpFile(args[0], File.ReadAllText(args[1]), 3))
                {
                    File.Delete(args[1]);
                }
            }
        }
    }
}
