/*
 * Handles the admin form-creation postback. When action is "save", it collects the posted form
 * settings and checks that any named data file exists under the site root. It packs the settings
 * into one semicolon-delimited config string on a new content model, which is added only if its
 * table name is unused. On success, system fields and the form itself are created and grid flex1
 * is reloaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;


namespace VelbeVio.Admin.Sys.UniversalFrom {
    public class Add : Permissions {

    protected string action = "";
    protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.NormalSys;


    protected void Page_Load(object sender, EventArgs e) {

        // Only the "save" action does anything; any other value leaves the page to render
        // normally.
        this.action = fun.NoCon(Fetch.getpost("action"));

        if (this.action.Equals("save")) {
            string modelName = "";
            string description = "";
            string TableName = "";
            string CheckCode = "";
            string ip = "";
            string filename = "";
            string email = "";
            string Code_Title = "";
            string Code_ReLoad = "";
            string mess = "";
            string Mess_OK = "";
            string Mess_Can = "";
            string Mess_OKIng = "";
            string Code_Error = "";
            string Ip_Error = "";
            string OkUrl = "";
            modelName = fun.NoCon(Fetch.post("modelName"));
            description = fun.NoCon(Fetch.post("description"));
            // Every form table carries the "VelbeVio_Form_" prefix, so a posted tableName of "abc"
            // becomes "VelbeVio_Form_abc".
            TableName = "VelbeVio_Form_" + fun.NoCon(Fetch.post("tableName"));
            CheckCode = fun.IsZero(Fetch.post("CheckCode"));
            ip = fun.IsZero(Fetch.post("ip"));
            mess = fun.NoCon(Fetch.getpost("mess"));
            Mess_OK = fun.NoCon(Fetch.getpost("Mess_OK"));
            Mess_Can = fun.NoCon(Fetch.getpost("Mess_Can"));
            Mess_OKIng = fun.NoCon(Fetch.getpost("Mess_OKIng"));
            Code_Title = fun.NoCon(Fetch.getpost("Code_Title"));
            Code_ReLoad = fun.NoCon(Fetch.getpost("Code_ReLoad"));
            Code_Error = fun.NoCon(Fetch.getpost("Code_Error"));
            Ip_Error = fun.NoCon(Fetch.getpost("Ip_Error"));
            filename = fun.NoCon(Fetch.post("filename"));
            email = fun.NoCon(Fetch.getpost("email"));
            OkUrl = fun.NoCon(Fetch.getpost("OkUrl"));
            string memuid = fun.IsZero(Fetch.getpost("memuid"));

            //检查文件是否正确
            if (filename.Length > 0) {
                // Normalises the path to forward slashes with exactly one leading slash so it can
                // be appended to the real directory, e.g. "x\y.aspx" becomes "/x/y.aspx" and
                // "//y.aspx" becomes "/y.aspx".
                filename = filename.Replace("\\", "/");
                filename = "/" + filename.TrimStart('/');
                string RealDirectory = Management.RealDirectory();
                // A missing file alerts and ends the response, so no model is saved.
                if (!Base.IO.File.isexist(RealDirectory + filename)) {
                    WindowsReturn.WindowsReturnAlert("未找到数据执行文件。");
                    Response.End();
                }
            }

            // The config is a run of Letter:value; pairs such as "C:" + CheckCode; text values are
            // URL-encoded so a ";" or ":" inside them cannot split a pair, while CheckCode, ip and
            // filename go in raw.
            Web.Model.Admin.Content.Model ModelInfo = new Web.Model.Admin.Content.Model("0", modelName,
                 description, TableName, this.Type, "C:" + CheckCode + ";"
                + "P:" + ip + ";"
                + "M:" + HttpUtility.UrlEncode(mess) + ";"
                + "O:" + HttpUtility.UrlEncode(Mess_OK) + ";"
                + "Q:" + HttpUtility.UrlEncode(Mess_Can) + ";"
                + "Z:" + HttpUtility.UrlEncode(Mess_OKIng) + ";"
                + "A:" + HttpUtility.UrlEncode(Code_Title) + ";"
                + "B:" + HttpUtility.UrlEncode(Code_ReLoad) + ";"
             + "F:" + filename + ";"
             + "E:" + HttpUtility.UrlEncode(email) + ";"
             + "U:" + HttpUtility.UrlEncode(OkUrl) + ";"
             + "D:" + HttpUtility.UrlEncode(Code_Error) + ";"
             + "I:" + HttpUtility.UrlEncode(Ip_Error) + ";");

            Web.UI.Admin.Content.Model model = new Web.UI.Admin.Content.Model();
            // A duplicate table name is refused with an error alert instead of being added.
            if (!model.IsExistTableName(ModelInfo)) {
                string id = model.Add(ModelInfo);
                // A non-numeric id from Add counts as failure, and neither the system fields nor
                // the form are created.
                if (!fun.pnumeric(id)) {
                    WindowsReturn.WindowsReturnAlert("添加失败！");
                }
                else {
                    //添加系统字段
                    Web.UI.Admin.Content.Model_Field.CreateSysField(id, Type);

                    // FormCreate gets the name without "VelbeVio_", so "VelbeVio_Form_abc" is
                    // passed as "Form_abc".
                    TableName = TableName.Replace("VelbeVio_", "");
                    Web.UI.Admin.Content.Model.FormCreate(id, TableName, modelName, memuid);

                    WindowsReturn.WindowsReturnAlert(true, "添加成功！");

                    Response.Write(GridReload.flexReload("flex1", id, true));
                }
            }
            else {
                WindowsReturn.WindowsReturnAlert("错误：表【" + TableName + "】已经存在。");
            }

            // Response.End runs on every save path, so a save request never renders the page
            // markup.
            Response.End();

        }
    }

    }

}
