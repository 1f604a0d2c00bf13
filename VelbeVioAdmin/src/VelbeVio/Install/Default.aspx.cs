/*
 * First install page: after Installed.IsContinue, it reads SetupVelbeVio and, while that value is
 * not "1", puts the SQLite driver that matches the process bitness in place as
 * Bin/System.Data.SQLite.dll. The setting is also kept in a protected field for the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Xml;
using Base.Fun;
using Web.UI.Install;


namespace VelbeVio.Install
{
    public partial class Default : System.Web.UI.Page
    {
        protected string SetupVelbeVio = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            /*检测是否已经安装，未安装执行后续代码*/
            Installed.IsContinue();
            //检测是否已经安装
            SetupVelbeVio = Base.Fun.fun.getapp("SetupVelbeVio");
            bool PattrenSql64 = true;
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the flag stays true
            // only in a 32-bit process.
            if (IntPtr.Size == 8)
            {
                PattrenSql64 = false;
            }
            string PhysicsUrl = Server.MapPath("~/");
            // The driver is swapped only before SetupVelbeVio is marked "1".
            if (!SetupVelbeVio.Equals("1"))
            {
                // In a 64-bit process the source stays Bin/System.Data.SQLite.64dll; otherwise the
                // Replace below turns it into Bin/System.Data.SQLite.32dll.
                string FileData = "Bin/System.Data.SQLite.64dll";
                if (PattrenSql64)
                {
                    FileData = FileData.Replace("64", "32");
                }
                if (Base.IO.File.isexist(PhysicsUrl + FileData))
                {
                    // A System.Data.SQLite.dll already in Bin is never overwritten, and nothing
                    // happens when the bitness-specific source file is absent.
                    if (!Base.IO.File.isexist(PhysicsUrl + "Bin/System.Data.SQLite.dll"))
                    {
                        Base.IO.File.MdFileName(PhysicsUrl + FileData, PhysicsUrl + "Bin/System.Data.SQLite.dll");
                    }
                }
            }
        }
    }
}
