using System.Data;
using Base.Conn;
using Base.Fun;
using Base.Log;
using Web.BLL;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台菜单文件(Manager_MenuFiles：ID、Mcid、FileName、Url、AllUrl、Ishow、Issys、Key)
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// 后台目录下的完整地址：~/开头的Url或目录从后台根算起，否则接在分类(及上级分类)目录后；没有参数时加?action=view
        /// </summary>
        public static string GetAllUrl(string mcid, string url)
        {
            string path = url;
            MenuClass menu = new MenuClass();
            for (Web.Model.Admin.Manager.MenuClass c = menu.View(mcid); !path.StartsWith("~/") && c.Id.Length > 0; c = menu.View(c.Pid))
            {
                if (c.DirectoryName.Length > 0)
                {
                    path = c.DirectoryName.TrimEnd('/') + "/" + path;
                }
            }
            path = "/" + (path.StartsWith("~/") ? path.Substring(2) : path);
            return path.Contains("?") ? path : path + "?action=view";
        }

        public bool Add(ref Web.Model.Admin.Manager.MenuFiles model)
        {
            Database db = new Database();
            object id = db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] ([Mcid],[FileName],[Url],[AllUrl],[Ishow],[Issys],[Key]) VALUES (@Mcid,@FileName,@Url,@AllUrl,@Ishow,@Issys,@Key)",
                db.CreateParameter("@Mcid", int.Parse(fun.IsZero(model.Mcid)), DbType.Int32),
                db.CreateParameter("@FileName", model.FileName, DbType.String),
                db.CreateParameter("@Url", model.Url, DbType.String),
                db.CreateParameter("@AllUrl", GetAllUrl(model.Mcid, model.Url), DbType.String),
                db.CreateParameter("@Ishow", int.Parse(fun.IsZero(model.Ishow)), DbType.Int32),
                db.CreateParameter("@Issys", int.Parse(fun.IsZero(model.Issys)), DbType.Int32),
                db.CreateParameter("@Key", model.Key ?? "", DbType.String));
            db.Dispose();
            bool ok = id != null && fun.pnumeric(id.ToString());
            if (ok)
            {
                Log.Add(1, TablePrefix.GetTableName("Manager_MenuFiles"));
            }
            return ok;
        }

        /// <summary>
        /// 分类下同名菜单文件数
        /// </summary>
        public int GetFileNameCount(string mcid, string fileName)
        {
            Database db = new Database();
            object count = db.GetValue("SELECT COUNT(*) FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] WHERE [Mcid]=@Mcid AND [FileName]=@FileName", db.CreateParameter("@Mcid", int.Parse(fun.IsZero(mcid)), DbType.Int32), db.CreateParameter("@FileName", fileName, DbType.String));
            db.Dispose();
            return count == null ? 0 : int.Parse(count.ToString());
        }
    }
}
