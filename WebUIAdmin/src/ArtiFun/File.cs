/*
 * Registers uploaded attachments and ties them to a content item, deletes them, and renders them
 * as HTML list items or a JS array. Attachment IDs move around as comma-separated strings. Before
 * any data access, each method tests the string with its commas removed, so "12,34" is checked as
 * "1234". FileAdd creates the record. UpdateFile later assigns the record to the content. View and
 * ViewH5 read the same records back, and both pass each URL through Url. Del reads the records
 * first so it still has their URLs when it removes the files.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using Base.Fun;

namespace Web.UI.Admin.ArtiFun
{
    /// <summary>
    /// 内容附件（Arti_File）
    /// </summary>
    public class File
    {
        /// <summary>
        /// 添加时把各附件字段的附件归到内容
        /// </summary>
        public static void UpdateFile(List<Web.Model.Admin.Arti_FieldValue> FieldValues, string Type, string ClassID, string KeyName, string ArtiID, string TableName)
        {
            Web.BLL.Admin.ArtiFun.File bll = new Web.BLL.Admin.ArtiFun.File();
            foreach (Web.Model.Admin.Arti_FieldValue v in FieldValues)
            {
                // Only field values that look like an ID list are treated as attachments; the
                // field's ID goes into the model so each list is tied to its own field.
                if (fun.pnumeric(v.FieldValue.Replace(",", "")))
                {
                    bll.UpdateCategory(new Web.Model.Admin.ArtiFun.File(Type, ClassID, ArtiID, v.FieldId), v.FieldValue);
                }
            }
        }

        /// <summary>
        /// 修改时把附件ID列表（逗号分隔）归到内容
        /// </summary>
        public static void UpdateFile(string FileIDs, string ClassID, string ArtiID, string Type)
        {
            if (fun.pnumeric(FileIDs.Replace(",", "")))
            {
                // Unlike the first overload, the model carries no field ID, so the IDs are
                // assigned to the content without a field.
                new Web.BLL.Admin.ArtiFun.File().UpdateCategory(new Web.Model.Admin.ArtiFun.File(Type, ClassID, ArtiID), FileIDs);
            }
        }

        /// <summary>
        /// 删除附件记录与文件
        /// </summary>
        public static void Del(string FileIDs)
        {
            if (!fun.pnumeric(FileIDs.Replace(",", ""))) return;
            Web.BLL.Admin.ArtiFun.File bll = new Web.BLL.Admin.ArtiFun.File();
            foreach (Web.Model.Admin.ArtiFun.File f in bll.ReadList(FileIDs))
            {
                // Only local paths are deleted from disk. Empty URLs and absolute URLs containing
                // "://" are skipped.
                if (f.FileUrl.Length > 0 && !f.FileUrl.Contains("://")) Web.UI.File.DelFile(f.FileUrl);
            }
            // Records are removed after the files, because the URLs come from these records.
            bll.Del(FileIDs);
        }

        /// <summary>
        /// 登记已上传的文件，返回附件ID
        /// </summary>
        public static string FileAdd(string FileMess, string Type, string ClassID, string ArtiID, string FieldID, string FileType, string FileName, string FileUrl)
        {
            Web.Model.Admin.ArtiFun.File f = new Web.Model.Admin.ArtiFun.File(Type, ClassID, ArtiID, FieldID);
            f.FileMess = FileMess;
            f.FileType = fun.IsZero(FileType);
            f.FileName = FileName;
            f.FileUrl = FileUrl;
            f.FileExt = Base.IO.File.FileExt(FileUrl);
            // Leading slashes are trimmed before the URL is mapped to a physical path to read the
            // size.
            f.FileSize = Base.IO.File.FileSize(Management.RealDirectory(FileUrl.TrimStart('/')));
            return new Web.BLL.Admin.ArtiFun.File().Insert(f).ID;
        }

        static string Url(string FileUrl, string UpFilePath, string PicDomainUrl)
        {
            // The domain is prefixed only when both settings are set and the URL lies under the
            // upload path. For example, domain "D/" and "/up/a.jpg" under "/up" give "D/up/a.jpg".
            if (PicDomainUrl.Length > 0 && UpFilePath.Length > 0 && FileUrl.StartsWith(UpFilePath)) return PicDomainUrl.TrimEnd('/') + FileUrl;
            return FileUrl;
        }

        /// <summary>
        /// 附件列表HTML（li），可编辑时带删除与隐藏的ID
        /// </summary>
        public static string View(string FieldName, string FileIDs, bool IsEdit, string ModelID, string UpFilePath, string PicDomainUrl)
        {
            StringBuilder sb = new StringBuilder();
            if (!fun.pnumeric(FileIDs.Replace(",", ""))) return "";
            foreach (Web.Model.Admin.ArtiFun.File f in new Web.BLL.Admin.ArtiFun.File().ReadList(FileIDs))
            {
                // The li id joins field, model and attachment ID. The file name is HTML-encoded,
                // and the drag handle appears only in edit mode.
                sb.Append("<li id=\"" + FieldName + "_" + ModelID + "_File_" + f.ID + "\">" + (IsEdit ? "<span class=\"FileMove\" title=\"拖动排序\" style=\"cursor:move\">≡</span> " : "") + "<a href=\"" + Url(f.FileUrl, UpFilePath, PicDomainUrl) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(f.FileName) + "</a> " + fun.ByteSize(f.FileSize));
                if (IsEdit)
                {
                    // Each hidden input shares the name FieldName_ModelID, so a form post returns
                    // the remaining IDs in on-page order. The delete link only removes the li in
                    // the browser, which drops that ID from the post.
                    sb.Append("<input type=\"hidden\" name=\"" + FieldName + "_" + ModelID + "\" value=\"" + f.ID + "\"/> <a href=\"\" onclick=\"$(this).parent().remove();return false;\">删除</a>");
                }
                sb.Append("</li>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 附件列表JS数据：[{id,name,url,size,ext}]
        /// </summary>
        public static string ViewH5(string FieldName, string FileIDs, string ModelID, string UpFilePath, string PicDomainUrl)
        {
            StringBuilder sb = new StringBuilder();
            if (fun.pnumeric(FileIDs.Replace(",", "")))
            {
                foreach (Web.Model.Admin.ArtiFun.File f in new Web.BLL.Admin.ArtiFun.File().ReadList(FileIDs))
                {
                    // A comma is added only when the builder already holds an entry. Name and URL
                    // are escaped for the single-quoted values.
                    sb.Append((sb.Length > 0 ? "," : "") + "{id:'" + f.ID + "',name:'" + JScript.htmltojavascriptNoD(f.FileName) + "',url:'" + JScript.htmltojavascriptNoD(Url(f.FileUrl, UpFilePath, PicDomainUrl)) + "',size:'" + f.FileSize + "',ext:'" + f.FileExt + "'}");
                }
            }
            // A list that fails the ID check still yields "[]".
            return "[" + sb + "]";
        }
    }
}
