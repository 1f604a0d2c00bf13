/*
 * Final install step: prepares the site's working folder tree under the application root, writes
 * Install\lock.config stamped with the creation time, records SetupVelbeVio as "1" in the
 * configuration and redirects to /Admin. Installed.IsContinue runs first, before any folder or
 * file is touched. Because the setting is saved only after the lock file is written, the Default
 * page keeps handling the SQLite driver until this page has run to the end.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Base.Xml;
using System.IO;
using Base.IO;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            /*检测是否已经安装，未安装执行后续代码*/
            Installed.IsContinue();
            //初始化相关文件夹
            //创建相关文件夹
            //创建lock.config锁文件           
            string securityConfigFilename = Server.MapPath("~").TrimEnd('\\');
            // Server.MapPath("~") is trimmed of trailing backslashes so that each appended path,
            // which starts with a backslash, gives a single separator: C:\site\ becomes C:\site
            // and then C:\site\Template\.
            Dir.CheckDir(securityConfigFilename + "\\Template\\");
            Dir.CheckDir(securityConfigFilename + "\\FileCache\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\LabelJs\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\Velbevio_List\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\Velbevio_Spread\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\Velbevio_StyleModule\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\Velbevio_Tem\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\SysTem\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\SysTem\\Arti_Info\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\SysTem\\DataBase\\");
            Dir.CheckDir(securityConfigFilename + "\\Template\\SysTem\\Model\\");
            Dir.CheckDir(securityConfigFilename + "\\Log\\");
            Dir.CheckDir(securityConfigFilename + "\\Log\\Error\\");
            Dir.CheckDir(securityConfigFilename + "\\Log\\Operating\\");
            Dir.CheckDir(securityConfigFilename + "\\DbBack\\");
            Dir.CheckDir(securityConfigFilename + "\\Pic\\Cache\\");
            Dir.CheckDir(securityConfigFilename + "\\RunFile\\");
            Dir.CheckDir(securityConfigFilename + "\\SystemWebZip\\");
            Dir.CheckDir(securityConfigFilename + "\\FtpFile\\");
            Dir.CheckDir(securityConfigFilename + "\\UpLoadFile\\");
            Dir.CheckDir(securityConfigFilename + "\\UpLoadFile\\Temp\\");
            // The lock file holds one createtime element; DateTime.Now.ToString() follows the
            // server's current culture, so the stored text format depends on that setting.
            Base.IO.File.createfile("<?xml version=\"1.0\"?>\r\n"
                + "<root>\r\n"
                + "<createtime>" + DateTime.Now.ToString() + "</createtime>\r\n"
                + "</root>", securityConfigFilename + "\\Install\\lock.config");
            // Setting SetupVelbeVio to "1" ends the driver swap done on the Default page. It is set
            // only after the folders and the lock file are written.
            Config pcfg = new Config(0);
            // The new SetupVelbeVio value is persisted only by the saveConfigDoc call that
            // follows.
            pcfg.modifyElement("SetupVelbeVio", "1");
            pcfg.saveConfigDoc();
            pcfg = null;
            // Redirect with one argument ends the response, so nothing after it runs; /Admin is
            // resolved from the host root, not from the application path.
            Response.Redirect("/Admin");
        }
    }
}
