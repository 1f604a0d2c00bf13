/*
 * Restores one or more content items, given as a comma-separated id list, in a category. It checks
 * category permission, and checks per-item roles unless FieldID is numeric, before calling
 * Arti.Restore. On success without a numeric FieldID, it runs the content model's own restore page
 * and emits the script that Restore returned.
 */
using System;
using System.Xml.XPath;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using Web.BLL;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.Content;
using Base.Fun;
using Model = Web.UI.Admin.Content.Model;
namespace VelbeVio.Admin.Arti {
    public class Restore : Web.UI.Permissions {
        protected void Page_Load(object sender, EventArgs e) {
            //知道栏目ID、和娘家ID
            string IDStr = "";
            string type = "0";
            string FieldID = "";
            string classID = "";
            IDStr = Fetch.getpost("id");
            classID =Fetch.getpost("classID");
            FieldID = Fetch.getpost("FieldID");
            // The commas are stripped before the numeric test, so a list like '12,15,20' is
            // accepted; a list that fails the test goes straight to ending the response.
            if (fun.pnumeric(IDStr.Replace(",", ""))) {
                type = fun.IsZero(Fetch.getpost("Type"));
                if (CatagroyPermissions.AddContent(classID, type, true)) {
                    // A failed role check is reported only when FieldID is not numeric; with a
                    // numeric FieldID the restore goes ahead.
                    if (!Web.UI.Admin.Arti.AddUserRole(type, classID, IDStr) && !fun.pnumeric(FieldID)) {
                        WindowsReturn.WindowsReturnAlert("错误：你没有权限操作。");
                    }
                    else {
                        string Script = "";
                        // Script is filled through ref and is written only for restores without a
                        // numeric FieldID.
                        bool IsB = Web.UI.Admin.Arti.Restore(classID, IDStr, type, FieldID, ref Script);
                        if (IsB) {
                            //还原附件、缓存
                            string FileN = Web.UI.Admin.Arti.ContentModelID(type, classID,FieldID);
                            if (!string.IsNullOrEmpty(FileN)) {
                                FileN = Model.GetModelFileName(FileN);
                            }
                            if (!fun.pnumeric(FieldID)) {
                                if (FileN.Length > 0) {

                                    // Calls the model's page with action=restore and the same
                                    // type, class, field and id values, and writes its output into
                                    // this response.
                                    Response.Write(Model.RunFileName(FileN + "?action=restore&Type=" + type + "&ClassID=" + classID + "&FieldID=" + FieldID + "&ID=" + IDStr));
                                }

                                ///清除缓存
                                if (Script.Length > 0) {
                                    Response.Write("<script type=\"text/javascript\">" + Script + "</script>");
                                }
                            }
                            WindowsReturn.WindowsReturnAlert(true, "还原成功！");
                        }
                        else {
                            WindowsReturn.WindowsReturnAlert("还原失败！");
                        }
                    }
                }
                else {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }
            Response.End();
        }
    }
}
