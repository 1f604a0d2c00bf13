/*
 * Defines the admin permission bits and helpers for reading them. Each TypeList entry pairs a
 * power-of-two value with a name and a flag for whether it can be removed per column or topic.
 * TypeText holds the display labels in the same order, so the two lists must stay aligned by
 * index.
 */
using System.Collections.Generic;
using System.Text;
using Web.Model;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台文件权限类型(权限位)；FilePermissions为true的类型可按栏目/专题移除
    /// </summary>
    public class AdminFileType
    {
        /// <summary>
        /// Menu filtering in MenuClass tests this bit.
        /// </summary>
        public const int View = 1;

        public static readonly List<AdminFileTypeValue> TypeList = new List<AdminFileTypeValue>
        {
            new AdminFileTypeValue(View, "view", false),
            new AdminFileTypeValue(2, "operate", true),
            new AdminFileTypeValue(4, "add", true),
            new AdminFileTypeValue(8, "modi", true),
            new AdminFileTypeValue(16, "del", true),
            new AdminFileTypeValue(32, "audit", true),
            new AdminFileTypeValue(64, "order", true),
            new AdminFileTypeValue(128, "push", true),
            new AdminFileTypeValue(256, "layout", true),
            new AdminFileTypeValue(512, "recycle", false)
        };

        public static readonly string[] TypeText = { "查看", "操作", "添加", "修改", "删除", "审核", "排序", "推送", "排版", "回收站" };

        /// <summary>
        /// 类型名的权限位，未知为0
        /// </summary>
        public static int GetValue(string name)
        {
            // Names are matched exactly and case-sensitively.
            AdminFileTypeValue t = TypeList.Find(p => p.FileName == name);
            return t == null ? 0 : t.FileValue;
        }

        public static bool Has(int value, string name)
        {
            int bit = GetValue(name);
            // Unknown names give 0 and are never granted. For example, value 10 has "operate" (2)
            // and "modi" (8) but not "add" (4).
            return bit > 0 && (value & bit) == bit;
        }

        /// <summary>
        /// 栏目/专题权限：allowed中有的可移除类型各出一个复选框，current中有的为选中
        /// </summary>
        public string CategorySpecailRoles(int allowed, int current, int i, string roleId, string inputPrefix, string disabledAttr, string extraAttr)
        {
            StringBuilder sb = new StringBuilder();
            for (int n = 0; n < TypeList.Count; n++)
            {
                AdminFileTypeValue t = TypeList[n];
                // A box appears only for removable types that are also in allowed; view and
                // recycle never get one.
                if (t.FilePermissions && (allowed & t.FileValue) == t.FileValue)
                {
                    // The id joins prefix, role and bit, so prefix "c_", role 3 and bit 8 give
                    // c_3_8. All boxes for one role share the name prefix+role.
                    string id = inputPrefix + roleId + "_" + t.FileValue;
                    sb.Append("<input type=\"checkbox\" name=\"" + inputPrefix + roleId + "\" id=\"" + id + "\" value=\"" + t.FileValue + "\"" + ((current & t.FileValue) == t.FileValue ? " checked" : "") + disabledAttr + extraAttr + " /><label for=\"" + id + "\">" + TypeText[n] + "</label>");
                }
            }
            return sb.ToString();
        }
    }
}
