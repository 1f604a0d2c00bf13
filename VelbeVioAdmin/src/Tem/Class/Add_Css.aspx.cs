/*
 * Writes a new global CSS file for the template group identified by ClassID. The file goes to
 * /Template/<group path>/ under the sanitized Title. If it is the only .css file there afterwards,
 * it is also recorded in default.yq and the group and list CSS is regenerated. A ClassID that
 * fun.pnumeric rejects, or a group that View does not find, gives a parameter-error alert, and
 * each branch ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Tem;
using System.IO;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    public partial class Add_Css : Web.UI.Permissions
    {
        protected string action = "";
        protected string ClassID;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ClassID = Fetch.getpost("ClassID");
            if (fun.pnumeric(ClassID))
            {
                if (action.Equals("save"))
                {
                    string csscontent = Fetch.post("csscontent");
                    string Title = Fetch.post("Title");
                    // The content is checked before the group lookup, so blank CSS is refused
                    // without reading the group.
                    if (string.IsNullOrEmpty(csscontent.Trim()))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：样式内容没有填写。");
                        Response.End();
                        return;
                    }

                    Web.UI.Admin.Tem.Class cclass = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class model = cclass.View(ClassID);
                    if (model != null)
                    {
                        string path = model.Path;
                        // Title goes through FileNameSpecial before the emptiness check, so a name
                        // that ends up empty or blank is refused as well.
                        Title = Base.IO.File.FileNameSpecial(Title);
                        if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Title.Trim()))
                        {
                            WindowsReturn.WindowsReturnAlert("错误：样式名称没有填写。");
                            Response.End();
                            return;
                        }
                        string DiskPath = Management.RealDirectory("/Template/" + path + "/");
                        Base.IO.File.createfile(csscontent, DiskPath + Title + ".css");
                        // A count of exactly 1 after writing means this is the first stylesheet in
                        // the folder. It then becomes the default, and the class CSS, its time and
                        // the list CSS are updated in that order; later additions skip this block.
                        if (Base.IO.Dir.ReadDirFileCount(DiskPath, "*.css") == 1)
                        {
                            Base.IO.File.createfile(Title, DiskPath + "default.yq");
                            Web.UI.Admin.Tem.Class.CreateClassCss(csscontent, path);
                            Web.UI.Admin.Tem.Class.ModiCssTime(ClassID);
                            Web.UI.Admin.Tem.List.CreateCss("4", ClassID);
                        }
                        WindowsReturn.WindowsReturnAlert(true, "模板全局Css样式添加成功。");
                        Response.Write(GridReload.flexReload("flex1Css", true));
                        Response.End();
                        return;
                    }
                    WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
                return;
            }
        }
    }
}
