/*
 * Accepts a file posted in the "upload" or "FileData" field. It keeps only extensions that were
 * requested and are also allowed by the site settings, then stores the file in the site upload
 * path through Web.UI.Admin.UpFile.upFile. Editors asking for responseType=json get a JSON reply;
 * other callers get an array-style string or an alert.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using Web.UI.Admin.Manager;

    /// <summary>
    /// 上传文件（admin.js 的 UploadFile、编辑器的上传）：文件存入网站设置的上传目录，
    /// 回执 ['1','上传成功。','文件地址']；编辑器（responseType=json）回执 {"uploaded":1,"url":…}
    /// </summary>
    public class UpFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost() && Users.CheckLogin())
            {
                Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
                // 类型（Pic、File、|zip| …）或扩展名列表，只取网站设置允许的扩展名
                string ext = Fetch.getpost("FileExt"), size = Fetch.getpost("FileSize"), error = "", allow = "";
                // Callers that send type instead of FileExt fall back to it; FileExtString then
                // rewrites ext and size by reference.
                if (ext.Length == 0) ext = Fetch.getpost("type");
                Web.UI.FileUpExt.FileExtString(ref ext, ref size);
                foreach (string one in ext.Split('|'))
                {
                    // Only extensions found in both lists survive, lowercased and '|'-terminated:
                    // requested "jpg|exe" with site "gif|jpg" gives "jpg|".
                    if (one.Length > 0 && ("|" + site.UpFileExt.ToLower() + "|").Contains("|" + one.ToLower() + "|")) allow += one.ToLower() + "|";
                }
                // 缩略：裁剪方式|值|宽|高
                string[] cut = Fetch.getpost("syscutpic").Split('|');
                string field = Request.Files["upload"] != null ? "upload" : "FileData", url = "";
                // Cropping is on only when syscutpic has at least four parts and a non-empty first
                // part; width and height come from parts 2 and 3. int.Parse throws if size is not
                // an integer.
                if (Request.Files[field] == null || Request.Files[field].ContentLength == 0) error = "请选择要上传的文件。";
                else if (allow.Length == 0) error = "不允许上传此类文件。";
                else url = Web.UI.Admin.UpFile.upFile(field, site.UpFilePath, allow, int.Parse(size), cut.Length > 3 && cut[0].Length > 0, cut[0], cut.Length > 3 ? cut[2] : "", cut.Length > 3 ? cut[3] : "", ref error);
                if (Fetch.get("responseType").Equals("json"))
                {
                    // An empty url counts as a failure even when no error message was set.
                    Response.Write(error.Length > 0 || url.Length == 0 ? "{\"uploaded\":0,\"error\":{\"message\":\"" + error + "\"}}" : "{\"uploaded\":1,\"fileName\":\"" + System.IO.Path.GetFileName(url) + "\",\"url\":\"" + url + "\"}");
                }
                else if (error.Length > 0 || url.Length == 0)
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(error.Length > 0 ? error : "上传失败。");
                }
                else
                {
                    Response.Write("['1','上传成功。','" + url + "']");
                }
            }
            Response.End();
        }
    }
}
