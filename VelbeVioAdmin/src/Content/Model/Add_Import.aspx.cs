/*
 * Imports a model from a model file into a named table when the page is posted with action "save".
 * It then answers with an alert and a grid-reload script and ends the response. Code-form models
 * also get their form generated after the import. All other requests fall through to normal page
 * rendering.
 */
using System;
using System.Web;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Tem;

    public partial class Add_Import : Permissions
    {
        protected string action = "";
        protected string type = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            type = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("type"));
            string filename = Base.Fun.Fetch.getpost("ModelFile");
            string tablename = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("tableName"));
            // Nothing happens unless both the file name and the table name are non-empty, so the
            // page renders normally in that case.
            if ((filename.Length > 0) && (tablename.Length > 0))
            {
                action = Base.Fun.Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string root = System.IO.Path.GetFullPath(Base.Fun.Management.RealDirectory());
                    // The file must exist, and root plus filename must resolve to a full path that
                    // still starts with root. For example, with root "C:\site\" and filename
                    // "..\m.xml" the path resolves to "C:\m.xml", which takes the not-found
                    // branch.
                    if (Base.IO.File.isexist(filename) && System.IO.Path.GetFullPath(root + filename).StartsWith(root))
                    {
                        string error = "";
                        // Import_Model reports failure through error, not through its return
                        // value, so error is checked before modelid is used.
                        string modelid = Web.UI.Admin.Content.Model_Field.Import_Model(tablename, filename, type, ref error);
                        if (error.Length > 0)
                        {
                            Window.WindowsReturn.WindowsReturnAlert(error);
                        }
                        else
                        {
                            Web.Model.Admin.Content.Model modelInfo = Web.UI.Admin.Content.Model.GetInfo(modelid);
                            if (modelInfo.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.CodeForm))
                            {
                                // For example, a table named "VelbeVio_News" is passed to
                                // FormCreate as "News".
                                string tablename2 = modelInfo.TableName.Replace("VelbeVio_", "");
                                string modelcs = modelInfo.ModelName;
                                Web.UI.Admin.Content.Model.FormCreate(modelid, tablename2, modelcs, Base.Fun.Fetch.getpost("memuid"));
                            }
                            Window.WindowsReturn.WindowsReturnAlert(true, "导入成功！");
                            Response.Write(Window.List.Grid.GridReload.flexReload("flex1", modelid, true));
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：未找到模型文件。");
                    }
                    Response.End();
                }
            }
        }
    }
}
