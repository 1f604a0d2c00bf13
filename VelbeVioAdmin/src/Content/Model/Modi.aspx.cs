/*
 * Edits a content model's name, description, type, table name and data file, or loads those values
 * for the edit form. A save stores both the new and the old table names with the "VelbeVio_"
 * prefix. It normalises and checks the file path the same way as when adding a model, and refuses
 * a table name that already exists. After a successful Modi it renames the table when the name
 * changed, or otherwise passes the unchanged table name and the model name to Mdb.ModiTableName.
 * It then reloads the grid row.
 */
using System;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Tem;

    public partial class Modi : Permissions
    {
        protected string action = "";//动作
        protected string filename = "";
        protected string modelID = "";//模型id
        protected string modelName = "";//模型名称
        protected string description = "";//描述
        protected string tableName = "";//表名称
        protected string tableNameOld = "";//表名称
        protected string Type = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Request["action"]);//动作
            modelID = fun.IsZero(Request["ID"]);//ID

            // Action is read from Request, which also covers cookies and server variables. This
            // reset leaves it non-null, so the Equals call below always has a string.
            if (string.IsNullOrEmpty(action)) //判断动作是否为空
            {
                action = "";
            }

            if (action.Equals("save")) //执行动作
            {
                modelName = fun.NoCon(Fetch.post("modelName"));//获取模型名称
                description = fun.NoCon(Fetch.post("description"));//获取描述
                Type = fun.IsZero(Fetch.post("Type"));
                tableName = "VelbeVio_" + fun.NoCon(Fetch.post("tableName"));//获取表名称
                // The form sends the table names without the prefix, so both the new and the old
                // names get "VelbeVio_" here to match what is stored.
                tableNameOld = "VelbeVio_" + fun.NoCon(Fetch.post("tableNameOld"));//旧表名称
                filename = fun.NoCon(Fetch.post("filename"));
                // An empty filename skips both the normalising and the existence check, so it is
                // stored empty.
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
                Web.Model.Admin.Content.Model modelInfo = new Web.Model.Admin.Content.Model(
                    modelID,
                    modelName,
                    description,
                    tableName,
                    (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(this.Type),
                    this.filename);  //设置实体
                Web.UI.Admin.Content.Model contentModel = new Web.UI.Admin.Content.Model();
                // IsExistTableName receives the whole model, including its id.
                if (!contentModel.IsExistTableName(modelInfo)) //判断表名是否存在
                {
                    bool Result = contentModel.Modi(modelInfo); //执行修改
                    if (!Result)
                    {
                        Window.WindowsReturn.WindowsReturnAlert("修改失败。");
                    }
                    else
                    {
                        // A changed name goes to ModiTableName, with the table type read from the
                        // stored model by id. An unchanged name goes to Mdb.ModiTableName instead.
                        if (!tableNameOld.Equals(tableName))
                        {
                            Web.UI.Admin.Content.Model.ModiTableName(tableNameOld, tableName, modelName, Web.UI.Admin.Content.Model.GetModelTableType(modelID));
                        }
                        else
                        {
                            Mdb mdb = new Mdb();
                            mdb.ModiTableName(tableName, modelName);
                        }
                        Window.WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                        Response.Write(Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：表【" + tableName + "】已经存在。");
                }
                Response.End();
            }
            else
            {
                Web.Model.Admin.Content.Model modelInfo = Web.UI.Admin.Content.Model.GetInfo(modelID);//通过ID获取信息
                modelName = modelInfo.ModelName;
                description = modelInfo.Description;
                // Removes everything up to the first underscore so the form shows the name without
                // its prefix. For example, "VelbeVio_news" becomes "news", and "VelbeVio_a_b"
                // becomes "a_b".
                tableName = modelInfo.TableName.Substring(modelInfo.TableName.IndexOf("_") + 1);
                // The enum is written as its number so it matches the posted Type the form sends
                // back.
                Type = ((int)modelInfo.Type).ToString();
                this.filename = modelInfo.FileName;
            }
        }
    }
}
