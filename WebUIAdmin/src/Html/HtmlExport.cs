/*
 * Exports a template group as Template.zip inside the group's own folder. The group, its templates
 * and each template's blocks are copied into a DataSet named Template. That DataSet is written
 * with its schema as Template.xml into the folder, and the whole folder is then zipped.
 * HtmlImports reads the same manifest name, tables and columns, so both sides must change
 * together.
 */
using System.Data;
using System.IO;
using System.IO.Compression;
using Base.Fun;

namespace Web.UI.Html
{
    /// <summary>
    /// 模板组导出：模板组目录打包为 Template.zip，内含 Template.xml（模板组、模板、区块与所用数据表简称）
    /// </summary>
    public class HtmlExport
    {
        /// <summary>
        /// Manifest file name shared with HtmlImports.
        /// </summary>
        public const string Manifest = "Template.xml";

        /// <summary>
        /// 导出模板组，返回压缩包物理路径（失败返回空）
        /// </summary>
        public string ReadSortName(string ClassID)
        {
            Web.Model.Admin.Tem.Class c = new Web.UI.Admin.Tem.Class().View(ClassID);
            // An unknown ClassID gives an empty path.
            if (c == null) return "";
            string dir = Management.RealDirectory("Template/" + c.Path + "/");
            DataSet ds = new DataSet("Template");
            DataTable tc = ds.Tables.Add("Class");
            foreach (string col in new string[] { "Title", "Path", "ShortName" }) tc.Columns.Add(col);
            // The data table is recorded by its short name rather than its local ID, so an import
            // can match it on another site.
            tc.Rows.Add(c.Title, c.Path, Web.UI.Admin.Tem.Mdb.GetShortName(c.MdbId));
            DataTable tl = ds.Tables.Add("List");
            foreach (string col in new string[] { "Id", "Title", "Path", "IsSys", "ListID", "FileName", "IsNoClassCss" }) tl.Columns.Add(col);
            DataTable tt = ds.Tables.Add("Tem");
            foreach (string col in new string[] { "Id", "Title", "Listid", "Html", "Css", "Label", "IsJs" }) tt.Columns.Add(col);
            Web.DAL.Admin.Tem.Tem temDAL = new Web.DAL.Admin.Tem.Tem();
            foreach (Web.Model.Admin.Tem.List l in new Web.DAL.Admin.Tem.List().ReadClassList(ClassID))
            {
                tl.Rows.Add(l.Id, l.Title, l.Path, l.Issys, l.ListID, l.FileName, l.IsNoClassCss);
                foreach (Web.Model.Admin.Tem.Tem t in temDAL.ReadList_IDTitle(l.Id))
                {
                    // The list call returns only IDs and titles, so each block is read again in
                    // full and skipped if it no longer exists.
                    Web.Model.Admin.Tem.Tem m = temDAL.Read(t.Id);
                    if (m != null) tt.Rows.Add(m.Id, m.Title, l.Id, m.Html, m.Css, m.Label, m.IsJs);
                }
            }
            // The zip is built in a temp file because its final location is inside the folder
            // being zipped.
            string zip = dir + "Template.zip", tmp = Path.GetTempFileName();
            try
            {
                // Any old zip is removed first so it does not get packed into the new one.
                Base.IO.File.DelFileNoDir(zip);
                ds.WriteXml(dir + Manifest, XmlWriteMode.WriteSchema);
                // GetTempFileName creates an empty file, and CreateFromDirectory throws if its
                // destination already exists, so the file is deleted first.
                System.IO.File.Delete(tmp);
                ZipFile.CreateFromDirectory(dir, tmp);
                System.IO.File.Move(tmp, zip);
            }
            catch (System.Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                zip = "";
            }
            finally
            {
                // The manifest is removed from the folder on both success and failure; afterwards
                // it exists only inside the zip.
                System.IO.File.Delete(dir + Manifest);
                ds.Dispose();
            }
            return zip;
        }
    }
}
