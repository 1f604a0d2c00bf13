/*
 * Configures how the content collected for rule id is exported into articles. Action "one" writes
 * the export form produced by ContentExport for the chosen model. Action "two" saves the target
 * column and model through SaveContentExport. Any other action loads the rule so that modelid is
 * preset from its stored model. A numeric id is required on every path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition.Content
{
    public partial class Add : Web.UI.Permissions
    {
        /// <summary>
        /// Read by the page markup: it comes from the request in actions "one" and "two", and from
        /// the stored rule otherwise.
        /// </summary>
        protected string modelid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //规则导入/导出;
            string id = Fetch.getpost("id");//获取标题ID
            if (fun.pnumeric(id))
            {
                string action = Fetch.getpost("action");//获取操作类型
                if (action.Equals("one"))
                {
                    modelid = Fetch.getpost("modelid");//选择模型的类型
                    if (fun.pnumeric(modelid))
                    {
                        // The markup returned by ContentExport is written as the whole response,
                        // and the page ends right after.
                        Response.Write(Web.UI.Admin.System.Acquisition_Content.ContentExport(id, modelid));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    }
                    Response.End();
                }
                else if (action.Equals("two"))
                {
                    modelid = Fetch.getpost("modelid");//选择模型的类型
                    if (fun.pnumeric(modelid))
                    {
                        // ClassID is the target column and must be numeric before anything is
                        // saved.
                        string ClassID = Fetch.getpost("ClassID");//栏目ID
                        if (fun.pnumeric(ClassID))
                        {
                            // A false result is shown as "none specified for export"; true enables
                            // the export button in the browser.
                            if (Web.UI.Admin.System.Acquisition_Content.SaveContentExport(ClassID, modelid, id))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "成功：导出规则设置成功。");
                                Response.Write("<script type=\"text/javascript\">$('#AcquisitionContentExport').btn().enable();</script>");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：一个都没有指定导出。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：目标栏目必须选择。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    }
                    Response.End();
                }
                else
                {
                    // Default path: the page renders, and modelid is taken from the rule's stored
                    // export settings.
                    Web.Model.Admin.System.Acquisition modelAcq = Web.UI.Admin.System.Acquisition.ReadXmlToModelOnExport(id);
                    modelid = modelAcq.ModelID;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }

        }
    }
}
