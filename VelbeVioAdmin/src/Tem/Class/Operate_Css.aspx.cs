/*
 * Makes one CSS file the default style of a template group. It writes FileName into the group's
 * default.yq and regenerates the group CSS from that file's content through CreateClassCss.
 * Invalid input or an unknown group skips both steps, and the response is ended in every case.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Base.Fun;
using Base.IO;

using Web.BLL;
using Web.UI.Admin.Tem;
using Base.PassKey;


namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板全局Css操作
    /// </summary>
    public partial class Operate_Css : Web.UI.Permissions
    {
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string FileName = Fetch.getpost("FileName");
            string ClassID = Fetch.getpost("ClassID");
            // FileName must be non-empty and contain no slash, backslash or colon; ClassID must
            // pass pnumeric.
            if (!string.IsNullOrEmpty(FileName) && IsPlainName(FileName) && ClassID.pnumeric())
            {
                Web.UI.Admin.Tem.Class BllClass = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class ClassModel = BllClass.View(ClassID);
                if (ClassModel != null)
                {
                    string classpath = ClassModel.Path;
                    string classpathdir = Management.RealDirectory("/Template/" + classpath + "/");

                    string csscontent = File.ReadFile(classpathdir +  FileName + ".css");

                    // default.yq receives the bare name without .css, in the same form the other
                    // CSS pages compare against.
                    File.createfile(FileName, classpathdir + "default.yq");

                    Web.UI.Admin.Tem.Class.CreateClassCss(csscontent,classpath);
                }

            }
            Response.End();
        }

        private static bool IsPlainName(string name)
        {
            return name.IndexOfAny(new char[] { '/', '\\', ':' }) < 0;
        }
    }
}
