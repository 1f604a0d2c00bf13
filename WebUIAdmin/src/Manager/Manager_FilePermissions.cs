/*
 * Reads, saves and renders a role's permission bits for each admin menu file, leaving storage to
 * the BLL Manager_FilePermissions. ViewList builds one checkbox per file and bit, each with the
 * value "fileID_bit". Update parses those posted values back into one combined bit mask per file
 * before saving and logging. MenuClass reads the same data to filter menus.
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
    /// 角色的菜单文件权限(Manager_FilePermissions：RoleID、FileID、Pvalue)
    /// </summary>
    public class Manager_FilePermissions
    {
        /// <summary>
        /// One shared BLL instance serves all calls.
        /// </summary>
        private static readonly Web.BLL.Admin.Manager.Manager_FilePermissions bll = new Web.BLL.Admin.Manager.Manager_FilePermissions();

        /// <summary>
        /// 这些角色的文件权限：[FileID],[AllUrl],[Pvalue]
        /// </summary>
        public static DataTable ReadRoleFiles(string roleIds)
        {
            return bll.ReadRoleFiles(roleIds);
        }

        /// <summary>
        /// 保存角色的文件权限；checkedIds为选中的“文件ID_权限位”，逗号分隔
        /// </summary>
        public static string Update(string roleId, string checkedIds)
        {
            // Bits for the same file are ORed together, so "5_1,5_8,6_2" gives file 5 → 9 and file
            // 6 → 2.
            Dictionary<int, int> values = new Dictionary<int, int>();
            foreach (string item in checkedIds.Split(','))
            {
                string[] pair = item.Split('_');
                // Malformed or non-numeric items are skipped, so an empty string leaves the
                // dictionary empty.
                if (pair.Length == 2 && fun.pnumeric(pair[0]) && fun.pnumeric(pair[1]))
                {
                    int file = int.Parse(pair[0]), value;
                    values.TryGetValue(file, out value);
                    values[file] = value | int.Parse(pair[1]);
                }
            }
            if (!bll.Update(roleId, values))
            {
                // The returned strings are array-like status pairs, where '1' means success and
                // '0' means failure.
                return "['0','错误：权限保存失败。']";
            }
            // The log entry is written only after a successful save.
            Log.Add(2, TablePrefix.GetTableName("Manager_FilePermissions"));
            return "['1','权限保存成功。']";
        }

        /// <summary>
        /// 删除这些角色的文件权限
        /// </summary>
        public static void DeleteRoles(string roleIds)
        {
            bll.DeleteRoles(roleIds);
        }

        /// <summary>
        /// 角色权限表单：每个菜单文件一行，每个权限位一个复选框(name为chk_3，值为“文件ID_权限位”)
        /// </summary>
        public static string ViewList(string roleId)
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            DataTable dt = ReadRoleFiles(roleId);
            foreach (DataRow dr in dt.Rows)
            {
                // An empty Pvalue counts as 0 through fun.IsZero. A later row for the same file
                // overwrites an earlier one here instead of being ORed.
                values[dr["FileID"].ToString()] = int.Parse(fun.IsZero(dr["Pvalue"].ToString()));
            }
            dt.Dispose();
            StringBuilder sb = new StringBuilder("<table class=\"RolePermissions\">");
            dt = bll.ReadFileList();
            foreach (DataRow dr in dt.Rows)
            {
                string id = dr["ID"].ToString();
                int value;
                // Files with no stored row show every box unchecked.
                values.TryGetValue(id, out value);
                sb.Append("<tr><td>" + dr["Name"] + "</td><td>" + dr["FileName"] + "</td><td>");
                for (int n = 0; n < AdminFileType.TypeList.Count; n++)
                {
                    int bit = AdminFileType.TypeList[n].FileValue;
                    // Every bit in TypeList gets a box here, including view and recycle.
                    sb.Append("<label><input type=\"checkbox\" name=\"chk_3\" value=\"" + id + "_" + bit + "\"" + ((value & bit) == bit ? " checked" : "") + " />" + AdminFileType.TypeText[n] + "</label> ");
                }
                sb.Append("</td></tr>");
            }
            dt.Dispose();
            return sb.Append("</table>").ToString();
        }
    }
}
