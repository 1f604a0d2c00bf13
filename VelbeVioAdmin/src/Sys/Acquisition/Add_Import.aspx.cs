using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Base.Xml;
using Base.IO;
using Web.UI.Admin;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Add_Import : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //规则导入;

            string action = Fetch.getpost("action");//获取操作类型
            if (action.Equals("save"))
            {
                //操作类型=保存
                string FileName = Fetch.getpost("AcqFileName");//表单提交的规则名称FileName
                if (FileName.Length > 0)
                {
                    // An empty name and a path that does not exist both give the same upload
                    // prompt.
                    FileName = Management.RealDirectory(FileName);
                    if (Base.IO.File.isexist(FileName))
                    {
                        Web.Model.Admin.System.Acquisition model = new Web.Model.Admin.System.Acquisition();

                        XmlHelper xmlhelper = new XmlHelper(FileName, "");

                        model.Title = xmlhelper.GetValue("acquisition/title");
                        model.Url = xmlhelper.GetValue("acquisition/url");
                        model.DoMainCode = xmlhelper.GetValue("acquisition/domaincode");
                        model.IsDirectLink = xmlhelper.GetValue("acquisition/isdirectlink");
                        model.LinkUrl = xmlhelper.GetValue("acquisition/linkurl");
                        model.OrderBy = xmlhelper.GetValue("acquisition/orderby");
                        // Only content is HTML-decoded; the other nodes are stored as read.
                        model.Content = Server.HtmlDecode(xmlhelper.GetValue("acquisition/content"));

                        // The helper is disposed once all seven values are read; nothing reads
                        // from it afterwards.
                        xmlhelper.Dispose();

                        Web.UI.Admin.System.Acquisition Acq = new Web.UI.Admin.System.Acquisition();

                        if (Acq.Add(model))
                        {
                            //add成功后执行;
                            Response.Write(GridReload.flexReload("flex1", model.ID, Web.UI.Admin.System.SiteInfo.MaxPage, true));
                            WindowsReturn.WindowsReturnAlert(true, "成功：导入成功。");

                            // The file is deleted only after a successful Add, so a failed import
                            // leaves it in place.
                            Base.IO.File.DelFileNoDir(FileName);//删除临时文件
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：导入失败");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("请上传要导入的规则文件。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("请上传要导入的规则文件。");
                }
                // Every save outcome ends here, so a save request never renders the page.
                Response.End();
            }
        }
    }
}
