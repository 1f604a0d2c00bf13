/*
 * Creates a content model, or fills the dropdown of template classes for the add form. On
 * action=save it builds the table name with the "VelbeVio_" prefix and normalises an optional data
 * file path, which must exist under the management directory. It then refuses a table name that is
 * already taken. If the table name is free, it adds the model, creates its system fields for the
 * chosen type, and reloads the grid row. Every save request ends the response.
 */
using System;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using System.Web;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Tem;

    public partial class Add : Permissions
    {
        protected string action = "";
        protected string optionstr = "";
        protected string Type = "0";
        protected string filename;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Fetch.getpost("action"));
            // Type is later parsed with int.Parse and cast to Model.TypeEnum, both for the model
            // and for its system fields.
            Type = fun.IsZero(Fetch.getpost("type"));
            if (action.Equals("save"))
            {
                string modelname = fun.NoCon(Fetch.post("modelName"));
                string description = fun.NoCon(Fetch.post("description"));
                string tablename = "VelbeVio_" + fun.NoCon((Fetch.post("tableName")));
                this.filename = fun.NoCon(Fetch.post("filename"));
                if (this.filename.Length > 0)
                {
                    // Converts the path to forward slashes with exactly one leading slash. For
                    // example, "\\data\\run.aspx" becomes "/data/run.aspx", and "//x/y.aspx"
                    // becomes "/x/y.aspx". The result is appended to RealManagementDirectory for
                    // the existence check.
                    this.filename = this.filename.Replace("\\", "/");
                    this.filename = "/" + this.filename.TrimStart(new char[] { '/' });
                    string str5 = Base.Fun.Management.RealManagementDirectory();
                    if (!Base.IO.File.isexist(str5 + this.filename))
                    {
                        Window.WindowsReturn.WindowsReturnAlert("未找到数据执行文件。");
                        base.Response.End();
                    }
                }
                // The id is "0" because the model does not exist yet. Add returns the real id.
                Web.Model.Admin.Content.Model modelInfo = new Web.Model.Admin.Content.Model("0", modelname, description, tablename, (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(Type), this.filename);
                Web.UI.Admin.Content.Model contentModel = new Web.UI.Admin.Content.Model();
                if (!contentModel.IsExistTableName(modelInfo))
                {
                    string ID = contentModel.Add(modelInfo);
                    if (!fun.pnumeric(ID))
                    {
                        Window.WindowsReturn.WindowsReturnAlert("添加失败！");
                    }
                    else
                    {
                        // System fields are created only after Add returns a numeric id, since
                        // they need that id.
                        Web.UI.Admin.Content.Model_Field.CreateSysField(ID, (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(Type));
                        Window.WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                        // Reloads the "flex1" grid, passing the new id.
                        Response.Write(Window.List.Grid.GridReload.flexReload("flex1", ID, true));
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：表【" + tablename + "】已经存在。");
                }
                Response.End();
            }
            else
            {
                // Not a save, so the template class options are built for the form's select list.
                Web.UI.Admin.Tem.Class ClassList = new Web.UI.Admin.Tem.Class();
                optionstr = ClassList.ViewOption("");
            }
        }
    }
}
