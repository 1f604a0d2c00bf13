/*
 * Posted endpoint for attachment-list fields, with two actions chosen by the action parameter.
 * action=order saves a new attachment order, and action=add registers a file and replies with its
 * ID. Only self-referred POSTs from a logged-in user do either; other posts get an alert reply.
 * The response is always ended.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using VelbeVio.Window;
    using Web.UI.Admin.Manager;

    /// <summary>
    /// 附件列表字段的附件（admin.js 的 FileUpload、imgFileDivList …）：action=add 登记已上传的文件 FileUrl（名称 FileName、类型 FileType），
    /// 回执 ['1','已添加。','附件ID']；保存内容时 Arti 把这些ID归到内容。action=order：拖动后的附件ID（id，逗号分隔）按先后写排序
    /// </summary>
    public class ArtiFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost())
            {
                // Both values are trimmed here, so whitespace-only input counts as empty below.
                string url = Fetch.post("FileUrl").Trim(), name = Fetch.post("FileName").Trim();
                if (!Users.CheckLogin())
                {
                    WindowsReturn.WindowsReturnAlert();
                }
                else if (Fetch.getpost("action").Equals("order"))
                {
                    // The id list is passed through without parsing; the order of the IDs in it is
                    // the order that gets written.
                    new Web.BLL.Admin.ArtiFun.File().SetOrderID(Fetch.getpost("id"));
                    WindowsReturn.WindowsReturnAlert(true, "成功：排序成功。");
                }
                else if (!Fetch.getpost("action").Equals("add") || url.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert("请先上传文件或填写地址。");
                }
                else
                {
                    // Falls back to the file name without its extension: "/upload/a/photo.jpg"
                    // gives "photo".
                    if (name.Length == 0) name = System.IO.Path.GetFileNameWithoutExtension(url);
                    // The reply is built as a string, so FileAdd's return value is inserted
                    // between the quotes unchanged.
                    Response.Write("['1','已添加。','" + Web.UI.Admin.ArtiFun.File.FileAdd("", "0", "0", "0", "0", Fetch.post("FileType"), name, url) + "']");
                }
            }
            Response.End();
        }
    }
}
