/*
 * Runs a template import as a multi-step process on one page. TemFile is the uploaded package path
 * relative to the site root, and DirName is the target folder under Template/. Step "two" calls
 * WriteShortNameOne and puts its result, or any error text, into ReturnStr for the markup. Step
 * "three" imports through WriteShortNameTwo only when returnjx is "1", then rebuilds module JS
 * with Mdb.CreateJS. With no action the page just renders; an action without TemFile gets an
 * upload error.
 */
using System;
using System.Web;

using Base.Fun;
using VelbeVio.Window;

using Web.UI.Admin.Tem;
using Web.UI.Html;


using Web.BLL;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板导入
    /// </summary>
    public partial class Operate_Import : Web.UI.Permissions
    {
        /// <summary>
        /// 设置变量信息
        /// </summary>
        protected string action = "";
        /// <summary>
        /// These values are read by the page markup between steps.
        /// </summary>
        protected string TemFile = "";
        protected string DirName = "";
        protected string ReturnStr = "";
        
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            string realdirectory=Management.RealDirectory("Template/");
            
             TemFile = Fetch.getpost("TemFile");

            DirName = Fetch.getpost("DirName");

            if (DirName.Length == 0)
            {
                // "yyyyMMddHHmmss" gives a 14-digit folder name, so each import without a DirName
                // gets its own folder down to the second.
                DirName = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            
            if (TemFile.Length > 0)
            {
                if (action.Length > 0)
                {
                    if (action.Equals("two"))
                    {
                        HtmlImports html = new HtmlImports();
                        string errstring = "";
                        ReturnStr = html.WriteShortNameOne(Management.RealDirectory() + TemFile, realdirectory + DirName, ref errstring);
                        // A non-empty errstring replaces the normal result with the error text in
                        // a left-aligned paragraph.
                        if (!string.IsNullOrEmpty(errstring))
                        {
                            ReturnStr = "<p style=\"text-align:left;\">"+errstring + "</p>";
                        }
                    }
                    else if (action.Equals("three"))
                    {
                        //是否继续执行
                        string continuestring=Fetch.getpost("returnjx");
                        //执行模板导入
                        if (continuestring.Equals("1"))
                        {
                            // This runs only when returnjx is "1"; any other value reports the
                            // marked errors instead.
                            HtmlImports html = new HtmlImports();
                            //开始导入文件数据
                            if(html.WriteShortNameTwo(Management.RealDirectory() + TemFile, realdirectory + DirName))
                            {
                                // After a successful import, the module JS is regenerated so that
                                // it includes the imported modules.
                                Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                                //更新JS模块数据
                                mdb.CreateJS();
                                WindowsReturn.WindowsReturnAlert(true, "成功，模块导入成功。");
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误，模块导入失败。");
                            }

                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误，请检查红色标识。");
                        }
                        Response.End();
                    }
                }
            }
            else if (action.Length > 0)
            {
                WindowsReturn.WindowsReturnAlert("错误：未上传模板文件。");
                Response.End();
            }
        }
    }
}
