/*
 * Edits a custom form model's name, description and form settings. A request without action "save"
 * loads the model by ID and unpacks its settings into the protected fields for the page. Action
 * "save" reads the posted values, checks the data file path, packs the settings into one
 * "key:value;" string and stores the model. It then passes the new name on through
 * Model_Layout.ModiFormName and Model.FormModi and ends the response.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.System;
using Web.UI.Admin.Manager;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom
{
    /// <summary>
    /// 修改自定义信息表
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected string description = "";
        protected string tableName = "";

        /// <summary>
        /// Each of these fields holds one setting stored under its own key in the packed string:
        /// CheckCode under C, ip under P, Mess under M, and so on. The save branch builds that
        /// string and the load branch reads it back.
        /// </summary>
        protected string CheckCode = "";
        protected string ip = "";
        protected string Mess = "";
        protected string filename = "";
        protected string email = "";
        protected string Mess_OK = "";
        protected string Mess_Can = "";
        protected string Code_Title = "";
        protected string Code_ReLoad = "";
        protected string Mess_OKIng = "";
        protected string OkUrl = "";
        protected string Ip_Error = "";
        protected string Code_Error = "";
        /// <summary>
        /// Type is fixed here, so every save passes the same model type.
        /// </summary>
        protected Web.Model.Admin.Content.Model.TypeEnum Type = Web.Model.Admin.Content.Model.TypeEnum.自定义表单;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = fun.NoCon(Request["action"]);
            modelID = fun.IsZero(Request["ID"]);
            // When action comes back null or empty it is set to "", so the Equals call below never
            // runs on null.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            #region 修改操作
            if (action.Equals("save"))
            {
                Web.Model.Admin.Content.Model info = Web.UI.Admin.Content.Model.GetInfo(modelID);
                // The table name is taken from the stored model, not from the post, so a save
                // keeps the existing table name.
                this.tableName = info.TableName;

                this.modelName = fun.NoCon(Fetch.post("modelName"));
                this.description = fun.NoCon(Fetch.post("description"));
                this.CheckCode = fun.IsZero(Fetch.post("CheckCode"));
                this.ip = fun.IsZero(Fetch.post("ip"));
                this.Mess = fun.NoCon(Fetch.getpost("Mess"));
                this.filename = fun.NoCon(Fetch.post("filename"));
                this.email = fun.NoCon(Fetch.post("email"));

                this.Mess_OK = fun.NoCon(Fetch.getpost("Mess_OK"));
                this.Mess_Can = fun.NoCon(Fetch.getpost("Mess_Can"));
                this.Mess_OKIng = fun.NoCon(Fetch.getpost("Mess_OKIng"));
                this.Code_Title = fun.NoCon(Fetch.getpost("Code_Title"));
                this.Code_ReLoad = fun.NoCon(Fetch.getpost("Code_ReLoad"));
                this.Code_Error = fun.NoCon(Fetch.getpost("Code_Error"));
                this.Ip_Error = fun.NoCon(Fetch.getpost("Ip_Error"));
                this.OkUrl = fun.NoCon(Fetch.getpost("OkUrl"));
                string memuid = fun.IsZero(Fetch.getpost("memuid"));

                if (filename.Length > 0)
                {
                    // The path is normalized to forward slashes with exactly one leading slash:
                    // data\run.aspx becomes /data/run.aspx and //x.aspx becomes /x.aspx. The file
                    // must then exist under the site's real directory, or the save stops with an
                    // alert.
                    filename = filename.Replace("\\", "/");
                    filename = "/" + filename.TrimStart('/');
                    string RealDir = Management.RealDirectory();
                    if (!Base.IO.File.isexist(RealDir + filename))
                    {
                        WindowsReturn.WindowsReturnAlert("未找到数据执行文件。");
                        Response.End();
                    }
                }

                // The model's existing AT value is read first and appended only when it is
                // non-empty, so saving carries it over.
                string byat = Web.UI.Admin.Content.Model.GetModelAT(modelID);
                // Free-text values are URL-encoded so that a ";" or ":" inside them cannot break
                // the key:value pairs. CheckCode, ip and filename go in unencoded, which matches
                // the load branch: it decodes every key except C, P and F.
                Web.Model.Admin.Content.Model minfo = new Web.Model.Admin.Content.Model(modelID, this.modelName, this.description, this.tableName, this.Type, "C:" + CheckCode + ";P:" + ip + ";M:" + HttpUtility.UrlEncode(Mess) + ";O:" + HttpUtility.UrlEncode(Mess_OK) + ";Q:" + HttpUtility.UrlEncode(Mess_Can)
                    + ";Z:" + HttpUtility.UrlEncode(Mess_OKIng) + ";A:" + HttpUtility.UrlEncode(Code_Title) + ";B:" + HttpUtility.UrlEncode(Code_ReLoad) + ";F:" + filename + ";E:" + HttpUtility.UrlEncode(email) + ";U:" + HttpUtility.UrlEncode(OkUrl)
                    + ";D:" + HttpUtility.UrlEncode(Code_Error) + ";I:" + HttpUtility.UrlEncode(Ip_Error) + ";" + (byat.Length > 0 ? "AT:" + HttpUtility.UrlEncode(byat) + ";" : ""));
                Web.UI.Admin.Content.Model manager = new Web.UI.Admin.Content.Model();
                // The save goes ahead only when IsExistTableName reports no clash for minfo;
                // otherwise the table-exists error is shown.
                if (!manager.IsExistTableName(minfo))
                {
                    bool isTrue = manager.Modi(minfo);
                    if (!isTrue)
                    {
                        WindowsReturn.WindowsReturnAlert("修改失败。");
                    }
                    else
                    {
                        // The layout and FormModi updates run only after manager.Modi succeeds.
                        // FormModi receives the table name, the new model name and memuid.
                        Web.UI.Admin.Content.Model_Layout.ModiFormName(modelID);
                        Web.UI.Admin.Content.Model.FormModi(tableName, modelID, this.modelName, memuid);
                        WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", modelID, true));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：表【" + tableName + "】已经存在。");
                }
                // The save branch always ends here, so the load region below runs only for a page
                // view.
                Response.End();
                return;
            }
            #endregion
            #region 读取数据
            Web.Model.Admin.Content.Model fmodel = Web.UI.Admin.Content.Model.GetInfo(modelID);
            modelName = fmodel.ModelName;
            description = fmodel.Description;
            // Each setting is pulled by its key from the packed string held in FileName. Text keys
            // are URL-decoded, which reverses the encoding done in the save branch.
            CheckCode = Base.Fun.Regxp.RegExpValue(fmodel.FileName, "C");
            ip = Base.Fun.Regxp.RegExpValue(fmodel.FileName, "P");
            Mess = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "M"));
            filename = Base.Fun.Regxp.RegExpValue(fmodel.FileName, "F");
            Mess_OK = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "O"));
            Mess_Can = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "Q"));
            Mess_OKIng = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "Z"));
            Code_Title = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "A"));
            Code_ReLoad = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "B"));
            email = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "E"));
            Code_Error = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "D"));
            Ip_Error = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "I"));
            OkUrl = HttpUtility.UrlDecode(Base.Fun.Regxp.RegExpValue(fmodel.FileName, "U"));
            // The VelbeVio_Form_ prefix is stripped so that only the rest of the table name is
            // shown.
            tableName = fmodel.TableName.Replace("VelbeVio_Form_", "");
            #endregion
        }
    }
}
