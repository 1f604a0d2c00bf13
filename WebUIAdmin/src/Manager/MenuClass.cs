/*
 * Manages admin menu classes and builds the top and left menus from them. Storage goes through the
 * BLL MenuClass. ReadMenu loads the shown menu rows and, for users who are not super admins, drops
 * files whose combined role bits lack View. ReadTopBanner keeps only top classes that still have a
 * visible file, and ReadLeft groups one top class's rows into dl blocks. TopID takes a row's Pid
 * as its top class, so only two class levels are handled.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Base.Conn;
using Base.Fun;
using Base.Log;
using Web.BLL;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台菜单分类(Manager_MenuClass：Id、Pid(0为顶级)、Name、DirectoryName、Ishow、Issys、Key)
    /// </summary>
    public class MenuClass
    {
        private static readonly Web.BLL.Admin.Manager.MenuClass bll = new Web.BLL.Admin.Manager.MenuClass();

        /// <summary>
        /// 插件菜单(顶级，目录Plus)的ID
        /// </summary>
        public static string GetPlusID()
        {
            return bll.GetPlusID();
        }

        public static string GetKeyID(string key)
        {
            return bll.GetKeyID(key);
        }

        public bool DirectoryNameIsExist(string directoryName)
        {
            // The name exists when the BLL returns a non-empty ID for it.
            return bll.GetDirectoryNameID(directoryName).Length > 0;
        }

        /// <summary>
        /// 分类，没有时各项为空
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass View(string id)
        {
            Web.Model.Admin.Manager.MenuClass model = bll.View(id);
            // A missing class gives a model with every field empty rather than null.
            if (model == null)
            {
                model = new Web.Model.Admin.Manager.MenuClass();
                model.Id = model.Pid = model.Name = model.DirectoryName = model.Ishow = model.Issys = model.Key = "";
            }
            return model;
        }

        public bool Add(ref Web.Model.Admin.Manager.MenuClass model)
        {
            // Success means the model returned by Insert has an ID; the ref model itself is not
            // replaced.
            if (bll.Insert(model).Id.Length == 0)
            {
                return false;
            }
            Log.Add(1, TablePrefix.GetTableName("Manager_MenuClass"));
            return true;
        }

        /// <summary>
        /// 改名(分类与同Key的菜单文件)；目录不改，已生成的文件在原目录
        /// </summary>
        public bool PathModiName(string name, string directoryName, string key)
        {
            // Returns true when at least one row changed.
            return bll.UpdateNameOnKey(name, key) > 0;
        }

        /// <summary>
        /// 删除Key或目录为keyOrPath的分类，连同其下级分类、菜单文件与文件权限
        /// </summary>
        public void PathDel(string keyOrPath)
        {
            // The log entry is written only when something was deleted.
            if (bll.DeleteOnKeyOrPath(keyOrPath) > 0)
            {
                Log.Add(3, TablePrefix.GetTableName("Manager_MenuClass"));
            }
        }

        /// <summary>
        /// 当前用户可见的菜单：分类(Ishow=1)与其中有查看权限的菜单文件(Ishow=1)，[Id],[Pid],[Name],[FileName],[AllUrl]
        /// </summary>
        private static DataTable ReadMenu()
        {
            DataTable dt = bll.ReadMenuList();
            // Super admins see every row.
            if (!Users.UserSuperAdmin())
            {
                Dictionary<string, int> values = new Dictionary<string, int>();
                // Bits from all of the user's roles are ORed per file, so one role granting View
                // is enough.
                DataTable rf = Manager_FilePermissions.ReadRoleFiles(Users.GetUserInfo().RoleIDS);
                foreach (DataRow dr in rf.Rows)
                {
                    int value;
                    values.TryGetValue(dr["FileID"].ToString(), out value);
                    values[dr["FileID"].ToString()] = value | int.Parse(fun.IsZero(dr["Pvalue"].ToString()));
                }
                rf.Dispose();
                // Rows are removed from the end so the remaining indexes stay valid. Files with no
                // permission row, or without the View bit, are dropped.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    int value;
                    if (!values.TryGetValue(dt.Rows[i]["FileID"].ToString(), out value) || (value & AdminFileType.View) == 0)
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 顶级分类ID：分类本身是顶级则为自己，否则为其上级
        /// </summary>
        private static string TopID(DataRow dr)
        {
            // A row with Pid 0 and Id 4 maps to 4, and a row with Pid 4 also maps to 4.
            return dr["Pid"].ToString() == "0" ? dr["Id"].ToString() : dr["Pid"].ToString();
        }

        /// <summary>
        /// 顶部菜单：当前用户有可见菜单文件的顶级分类；selectId为选中项(空为第一项)
        /// </summary>
        public static string ReadTopBanner(string selectId)
        {
            DataTable menu = ReadMenu();
            List<string> tops = new List<string>();
            foreach (DataRow dr in menu.Rows)
            {
                string top = TopID(dr);
                if (!tops.Contains(top)) tops.Add(top);
            }
            menu.Dispose();
            StringBuilder sb = new StringBuilder();
            DataTable dt = bll.ReadTopList();
            foreach (DataRow dr in dt.Rows)
            {
                string id = dr["Id"].ToString();
                if (tops.Contains(id))
                {
                    // With no selection, the first item emitted is marked on, because sb is still
                    // empty at that point.
                    bool on = selectId == id || (string.IsNullOrEmpty(selectId) && sb.Length == 0);
                    // Clicking an item loads Left.aspx with that id into .l_nav through AjaxFun.
                    sb.Append("<li id=\"TopMenu_" + id + "\"" + (on ? " class=\"on\"" : "") + "><a href=\"#\" onclick=\"AjaxFun('Left.aspx','id=" + id + "','','.l_nav');return false;\">" + dr["Name"] + "</a></li>");
                }
            }
            dt.Dispose();
            return sb.ToString();
        }

        /// <summary>
        /// 左侧菜单：顶级分类id下的分组(它自己与各下级分类)及其可见菜单文件，链接为后台目录下的AllUrl
        /// </summary>
        public static string ReadLeft(string id)
        {
            DataTable menu = ReadMenu();
            StringBuilder sb = new StringBuilder();
            // A null group means no dl element is open yet.
            string group = null, dir = Management.GetDirectory();
            foreach (DataRow dr in menu.Rows)
            {
                if (TopID(dr) != id)
                {
                    continue;
                }
                // A new dl starts whenever the class Id changes, so rows of one class must come
                // together from ReadMenuList.
                if (group != dr["Id"].ToString())
                {
                    sb.Append((group == null ? "" : "</dl>") + "<dl><dt>" + dr["Name"] + "</dt>");
                    group = dr["Id"].ToString();
                }
                // AllUrl is placed under the admin directory, so dir "/admin/" and "/sys/a.aspx"
                // give "/admin/sys/a.aspx".
                sb.Append("<dd><a href=\"" + dir + dr["AllUrl"].ToString().TrimStart('/') + "\">" + dr["FileName"] + "</a></dd>");
            }
            menu.Dispose();
            // The last dl is closed only if one was opened.
            return sb.Append(group == null ? "" : "</dl>").ToString();
        }
    }
}
