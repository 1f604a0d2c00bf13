/*
 * Deletes a content-model form by numeric id. It reads the model and deletes it; only on success
 * does it remove the form's Plus directories under the management and site roots and the form's
 * menu entry. It then alerts the result.
 */
using System;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.DataBase;
using Base.IO;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using VelbeVio.Window;
using Dir = Base.IO.Dir;

namespace VelbeVio.Admin.Sys.UniversalFrom {
    public class Del : Web.UI.Permissions {

    protected void Page_Load(object sender, EventArgs e) {
        string id = Fetch.getpost("id");

        if (fun.pnumeric(id)) {


            Web.Model.Admin.Content.Model ModelInfo = Web.UI.Admin.Content.Model.GetInfo(id);
            // FormName is taken before the model is deleted, e.g. "VelbeVio_Form_abc" gives
            // "Form_abc"; if it is empty, only the model row is removed.
            string FormName = ModelInfo.TableName.Replace("VelbeVio_", "");

            bool IsExec = Web.UI.Admin.Content.Model.Del(id);
            if (IsExec) {

                if (!string.IsNullOrEmpty(FormName)) {
                    //删除前台文件目录
                    string Path = Dir.Combine(Management.RealManagementDirectory(), "/Plus/", new string[] { "VelbeVio_Form_" + id });
                    Dir.DelDir(Path);
                    Path = Dir.Combine(Management.RealDirectory("/Plus/"), "VelbeVio_Form_" + id);
                    Dir.DelDir(Path);
                    //菜单管理中删除
                    MenuClass mc = new MenuClass();
                    mc.PathDel("VelbeVio_" + id);
                }
                WindowsReturn.WindowsReturnAlert(true, "删除成功！");
            }
            else {
                WindowsReturn.WindowsReturnAlert("删除失败！");
            }

        }

        // Ends the response whether or not the id was numeric.
        Response.End();

    }

    }

}
