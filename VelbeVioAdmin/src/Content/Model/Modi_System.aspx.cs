/*
 * Changes only the data file of a content model, or loads the current file name for the form. On
 * action=save the path is normalised to forward slashes with one leading slash. A non-empty path
 * must exist under the management directory. ModiFileName then stores the path, and the response
 * gives an alert and a grid reload of "flex1" for this model id.
 */
using System;
using System.Collections.Generic;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using Web.UI;
    using Web.UI.Admin.Content;

    public partial class Modi_System : Permissions
    {
        protected string action = "";
        protected string filename = "";
        protected string modelID;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Request["action"]);//动作
            modelID = fun.IsZero(Request["ID"]);//ID

            if (string.IsNullOrEmpty(action)) //判断动作是否为空
            {
                action = "";
            }

            if (action.Equals("save")) //执行动作
            {
                this.filename = fun.NoCon(Fetch.post("filename"));
                // An empty filename skips the checks and is passed to ModiFileName as it is.
                if (this.filename.Length > 0)
                {
                    this.filename = this.filename.Replace("\\", "/");
                    this.filename = "/" + this.filename.TrimStart(new char[] { '/' });
                    string path = Base.Fun.Management.RealManagementDirectory();
                    if (!Base.IO.File.isexist(path + this.filename))
                    {
                        Window.WindowsReturn.WindowsReturnAlert("未找到数据执行文件。");
                        Response.End();
                    }
                }

                // modelID went through fun.IsZero when it was read from the ID parameter.
                bool Result = Web.UI.Admin.Content.Model.ModiFileName(modelID, filename);//执行修改
                if (!Result)
                {
                    Window.WindowsReturn.WindowsReturnAlert("修改失败！");
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert(true, "修改成功！");
                    Response.Write(Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                }
                Response.End();
            }
            else
            {
                Web.Model.Admin.Content.Model modelInfo = Web.UI.Admin.Content.Model.GetInfo(modelID);//通过ID获取信息
                this.filename = modelInfo.FileName;
            }
        }
    }
}
