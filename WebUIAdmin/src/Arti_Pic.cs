/*
 * Keeps reference counts for uploaded files used by content. ValueFile pulls local file URLs out
 * of HTML; UpdatePic logs each URL once per table, class and item and keeps the per-file count in
 * Arti_Related_File. An edit marks the item's existing log rows, relinks the current URLs
 * (clearing the mark on rows still in use), then decrements and deletes whatever is still marked.
 * When the site's auto-delete setting is "1", files whose count has dropped to zero lose their
 * record, log rows and physical file through AutoDel and Del.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Base.Fun;

namespace Web.UI.Admin
{
    /// <summary>
    /// 内容引用的图片与文件：Arti_Related_File 记录每个地址的引用数，Arti_Related_File_Log 记录引用它的内容
    /// </summary>
    public class Arti_Pic
    {
        /// <summary>
        /// 取出HTML中本站的图片与文件地址（src、href 指向上传文件）
        /// </summary>
        public static void ValueFile(string Html, ref List<string> FileList)
        {
            if (string.IsNullOrEmpty(Html)) return;
            // Captures the src or href value of img, embed, source, video and a tags, quoted or
            // bare, ignoring case.
            foreach (Match m in Regex.Matches(Html, "<(?:img|embed|source|video|a)\\b[^>]*?\\s(?:src|href)\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase))
            {
                string url = m.Groups[1].Value;
                // Absolute addresses, javascript links and in-page anchors are skipped.
                if (url.Contains("://") || url.StartsWith("javascript", global::System.StringComparison.OrdinalIgnoreCase) || url.StartsWith("#")) continue;
                // Keeps only values ending in an extension of 2 to 5 word characters and drops
                // links to .aspx, .html and .htm pages: href="/files/a.pdf" is kept,
                // href="/news/1.html" is not.
                if (!Regex.IsMatch(url, "\\.\\w{2,5}$") || url.EndsWith(".aspx") || url.EndsWith(".html") || url.EndsWith(".htm")) continue;
                // A URL already in the list is not added again, so a file counts once per item.
                if (!FileList.Contains(url)) FileList.Add(url);
            }
        }

        /// <summary>
        /// Registers one URL for one item. An unknown URL gets a new file record and a log row; a
        /// known URL already logged for this item only has its IsOper mark cleared; a known URL new
        /// to this item gets its count raised and a log row.
        /// </summary>
        static void Link(string TableName, string ClassID, string ArtiID, string Url)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            Web.BLL.Admin.Arti_Related_File_Log log = new Web.BLL.Admin.Arti_Related_File_Log();
            string id = bll.ReadFileID(Url);
            if (!fun.pnumeric(id))
            {
                id = bll.Insert(Url);
            }
            else if (fun.pnumeric(log.ReadFileID(TableName, id, ClassID, ArtiID)))
            {
                // Clearing the mark keeps this row out of the stale set that mode 1 removes
                // afterwards; the count is not raised, because this item already holds it.
                log.SetIsOperZero(TableName, id, ClassID, ArtiID);
                return;
            }
            else
            {
                bll.SetNumAdd(id);
            }
            log.Insert(new Web.Model.Admin.Arti_Related_File_Log(TableName, ClassID, ArtiID, id));
        }

        /// <summary>
        /// 更新内容的图片引用：Mode 0 添加，1 修改（未再引用的减去引用数），2 删除；
        /// 开了“没有内容引用的文件自动删除”时，引用数减到 0 的文件连记录删掉
        /// </summary>
        public static void UpdatePic(string TableName, string ClassID, string ArtiID, List<string> FileList, int Mode)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            Web.BLL.Admin.Arti_Related_File_Log log = new Web.BLL.Admin.Arti_Related_File_Log();
            // 自动删除时记下本内容原先引用的文件，引用数减完后再看
            List<Web.Model.Admin.Arti_Related_File> used = Mode == 0 || Web.UI.Admin.System.SiteInfo.GetIsAutoDel() != "1" ? new List<Web.Model.Admin.Arti_Related_File>() : bll.ReadList(TableName, ClassID, ArtiID);
            // Mode 2: one count off each file the item referenced, its log rows deleted, then
            // candidates now at zero purged.
            if (Mode == 2)
            {
                bll.SetNumRemove(TableName, ClassID, ArtiID);
                log.Delete(TableName, ClassID, ArtiID);
                AutoDel(used);
                return;
            }
            // Mode 1 marks the item's current log rows as pending, and Link clears the mark on
            // those still referenced.
            if (Mode == 1) log.SetIsOper(TableName, ClassID, ArtiID);
            foreach (string url in FileList)
            {
                // Empty and absolute URLs are skipped.
                if (!string.IsNullOrEmpty(url) && !url.Contains("://")) Link(TableName, ClassID, ArtiID, url);
            }
            if (Mode == 1)
            {
                Base.Conn.Database db = new Base.Conn.Database();
                // Rows still marked belong to files the edited item no longer references.
                global::System.Data.DataTable dt = db.GetData("Select [FileID] From [" + Web.BLL.TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=@ClassID and [ArtiID]=@ArtiID and [IsOper]=1",
                    db.CreateParameter("@TableName", TableName, global::System.Data.DbType.String),
                    db.CreateParameter("@ClassID", fun.IsZero(ClassID), global::System.Data.DbType.Int32),
                    db.CreateParameter("@ArtiID", fun.IsZero(ArtiID), global::System.Data.DbType.Int32));
                // The DataTable is already filled, so its rows stay readable after the connection
                // is disposed.
                db.Dispose();
                // Each stale file loses one count; the marked log rows are then removed and
                // zero-count candidates purged.
                foreach (global::System.Data.DataRow dr in dt.Rows) bll.SetNumRemove(dr[0].ToString());
                log.DeleteIsOper(TableName, ClassID, ArtiID);
                AutoDel(used);
            }
        }

        /// <summary>
        /// Re-reads each candidate and deletes it once its count is zero or below; a picture used
        /// only by the deleted item drops from Num 1 to 0 in mode 2 and is removed with its file.
        /// </summary>
        static void AutoDel(List<Web.Model.Admin.Arti_Related_File> Files)
        {
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            foreach (Web.Model.Admin.Arti_Related_File f in Files)
            {
                // Candidates without a numeric FileID are ignored.
                if (!fun.pnumeric(f.FileID)) continue;
                foreach (Web.Model.Admin.Arti_Related_File now in bll.ReadList(f.FileID))
                {
                    if (int.Parse(fun.IsZero(now.Num)) <= 0) Del(now.FileID);
                }
            }
        }

        public static void UpdatePic(string TableName, string ClassID, string ArtiID, string Files, int Mode)
        {
            // Splits a comma-separated list and drops empty entries, so "" gives an empty list,
            // which is what the category delete passes with mode 2.
            UpdatePic(TableName, ClassID, ArtiID, new List<string>(Files.Split(new char[] { ',' }, global::System.StringSplitOptions.RemoveEmptyEntries)), Mode);
        }

        /// <summary>
        /// 复制内容时复制其图片引用
        /// </summary>
        public static void UpdatePic_Copy(string TableName, string ClassID, string OldArtiID, string NewArtiID)
        {
            // Both ids must be numeric, otherwise nothing is copied.
            if (!fun.pnumeric(OldArtiID) || !fun.pnumeric(NewArtiID)) return;
            Base.Conn.Database db = new Base.Conn.Database();
            // Reads every log row of the old item in this table, whatever its class id.
            global::System.Data.DataTable dt = db.GetData("Select [FileID] From [" + Web.BLL.TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ArtiID]=@ArtiID",
                db.CreateParameter("@TableName", TableName, global::System.Data.DbType.String),
                db.CreateParameter("@ArtiID", OldArtiID, global::System.Data.DbType.Int32));
            db.Dispose();
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            Web.BLL.Admin.Arti_Related_File_Log log = new Web.BLL.Admin.Arti_Related_File_Log();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                // Each copied row adds one count to its file and a log row for the new item under
                // the given ClassID.
                bll.SetNumAdd(dr[0].ToString());
                log.Insert(new Web.Model.Admin.Arti_Related_File_Log(TableName, ClassID, NewArtiID, dr[0].ToString()));
            }
        }

        /// <summary>
        /// 删除本次编辑上传却未被任何内容引用的文件（地址以逗号分隔）
        /// </summary>
        public static void DelDarbage(string FileList, bool IsDelFile)
        {
            if (string.IsNullOrEmpty(FileList)) return;
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            // Splits on both commas and vertical bars.
            foreach (string url in FileList.Split(new char[] { ',', '|' }, global::System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Absolute addresses and paths containing ".." are skipped.
                if (url.Contains("://") || url.Contains("..")) continue;
                // The physical file is deleted only when IsDelFile is set and IsExist returns no
                // numeric id, so a URL with a record is kept.
                if (!fun.pnumeric(bll.IsExist(url)) && IsDelFile)
                {
                    Web.UI.File.DelFile(url);
                }
            }
        }

        /// <summary>
        /// 删除文件记录、引用日志与文件
        /// </summary>
        public static void Del(string FileID)
        {
            // FileID may list several ids separated by commas, such as "3,8"; anything besides
            // digits and commas is rejected.
            if (!fun.pnumeric(FileID.Replace(",", ""))) return;
            Web.BLL.Admin.Arti_Related_File bll = new Web.BLL.Admin.Arti_Related_File();
            foreach (string id in FileID.Split(','))
            {
                foreach (Web.Model.Admin.Arti_Related_File f in bll.ReadList(id))
                {
                    // Local files are deleted from disk first, while their URLs can still be read
                    // from the records.
                    if (f.FileUrl.Length > 0 && !f.FileUrl.Contains("://")) Web.UI.File.DelFile(f.FileUrl);
                }
            }
            // The records, then their log rows, are removed for the whole id list.
            bll.Del(FileID);
            new Web.BLL.Admin.Arti_Related_File_Log().DelFileID(FileID);
        }
    }
}
