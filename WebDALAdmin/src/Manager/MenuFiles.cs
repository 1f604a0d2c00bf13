/*
 * Admin menu files in Manager_MenuFiles: Mcid is the menu class, AllUrl the full address under the
 * admin directory that page permissions are matched against.
 */
using System;
using System.Data;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// Each method opens its own Database in a using block, so the connection is disposed even when
    /// the statement throws, and no state is kept between calls.
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// The prefixed name is looked up on every access and placed into the SQL inside brackets,
        /// while every value goes in as a parameter.
        /// </summary>
        private static string Table { get { return TablePrefix.GetTableName("Manager_MenuFiles"); } }

        /// <summary>
        /// 添加，返回带ID的实体(失败时ID为空)
        /// </summary>
        public Web.Model.Admin.Manager.MenuFiles Insert(Web.Model.Admin.Manager.MenuFiles model)
        {
            using (Database db = new Database())
            {
                // Mcid, Ishow and Issys go through fun.IsZero and int.Parse before being bound as
                // Int32, and null text fields are sent as empty strings rather than nulls.
                object id = db.GetNewID("Insert into [" + Table + "]([Mcid],[FileName],[Url],[AllUrl],[Ishow],[Issys],[Key]) values(@Mcid,@FileName,@Url,@AllUrl,@Ishow,@Issys,@Key)",
                    db.CreateParameter("@Mcid", int.Parse(fun.IsZero(model.Mcid)), DbType.Int32), db.CreateParameter("@FileName", model.FileName ?? "", DbType.String),
                    db.CreateParameter("@Url", model.Url ?? "", DbType.String), db.CreateParameter("@AllUrl", model.AllUrl ?? "", DbType.String),
                    db.CreateParameter("@Ishow", int.Parse(fun.IsZero(model.Ishow)), DbType.Int32), db.CreateParameter("@Issys", int.Parse(fun.IsZero(model.Issys)), DbType.Int32),
                    db.CreateParameter("@Key", model.Key ?? "", DbType.String));
                // The ID is set only when GetNewID returns a value that fun.pnumeric accepts;
                // otherwise it becomes the empty string, which tells the caller the insert failed,
                // and the same model object is returned either way.
                model.ID = id != null && fun.pnumeric(id.ToString()) ? id.ToString() : "";
            }
            return model;
        }

        /// <summary>
        /// 分类下同名菜单文件数
        /// </summary>
        public int GetFileNameCount(string Mcid, string FileName)
        {
            using (Database db = new Database())
            {
                // count(*) always yields one row, so the result is 0 when this Mcid has no file
                // with that FileName; a null FileName is matched as the empty string.
                return Convert.ToInt32(db.GetValue("Select count(*) From [" + Table + "] Where [Mcid]=@Mcid and [FileName]=@FileName", db.CreateParameter("@Mcid", int.Parse(fun.IsZero(Mcid)), DbType.Int32), db.CreateParameter("@FileName", FileName ?? "", DbType.String)));
            }
        }
    }
}
