/*
 * Builds the admin menu as HTML table rows for a three-level tree table. View fetches three lists
 * of menu items and walks them depth first, writing each first-level item, then its children, then
 * each child's own children, so every row comes right after its parent. ToTreeDataTable renders
 * one row, links it to its parent through id and class names, and adds add, edit and delete cells
 * according to the three flags.
 */
using System.Collections.Generic;
using Base.Fun;
using System.Text;

namespace WebLogin.UI {
    /// <summary>
    /// 树表
    /// </summary>
    public class UserMenu {
        /// <summary>
        /// 读取管理菜单
        /// </summary>
        /// <param name="IsAdd">是否显示</param>
        public static string View(bool IsAdd, bool IsModi, bool IsDel) {
            StringBuilder sb = new StringBuilder();
            DAL.UserMenu umDAL = new DAL.UserMenu();
            // Children are matched to parents by comparing parentID with the parent's id; an item
            // in the second or third list whose parent is not in the level above is never written.
            List<Model.UserMenu> ListLevel1 = umDAL.ReadList("0");
            List<Model.UserMenu> ListLevel2 = umDAL.ReadList("1");
            List<Model.UserMenu> ListLevel3 = umDAL.ReadList("2");
            // With no first-level items the result is an empty string.
            if (ListLevel1.Count > 0) {
                foreach (Model.UserMenu m1 in ListLevel1) {
                    sb.Append(ToTreeDataTable(m1, IsAdd, IsModi, IsDel));
                    List<Model.UserMenu> ListLevel2Temp = ListLevel2.FindAll(delegate(Model.UserMenu um) {
                        return um.parentID == m1.id;
                    });
                    foreach (Model.UserMenu m2 in ListLevel2Temp) {
                        sb.Append(ToTreeDataTable(m2, IsAdd, IsModi, IsDel));
                        List<Model.UserMenu> ListLevel3Temp = ListLevel3.FindAll(delegate(Model.UserMenu um) {
                            return um.parentID == m2.id;
                        });
                        foreach (Model.UserMenu m3 in ListLevel3Temp) {
                            sb.Append(ToTreeDataTable(m3, IsAdd, IsModi, IsDel));
                        }
                    }
                }
            }
            return sb.ToString();
        }
        private static string ToTreeDataTable(Model.UserMenu um, bool IsAdd, bool IsModi, bool IsDel) {
            StringBuilder sb = new StringBuilder();
            // Rows with a numeric parentID get a child-of-node class naming the parent's row id
            // and a 37px indent per depth; e.g. depth "2", id 7, parentID 3 gives id node-2-7,
            // class child-of-node-1-3 and 74px padding.
            if (fun.pnumeric(um.parentID)) {
                sb.Append("<tr align=\"center\" id=\"node-" + um.depth + "-" + um.id + "\" class=\"child-of-node-" + (int.Parse(um.depth) - 1) + "-" + um.parentID + "\" Depth=\"" + um.depth + "\">\n");
                sb.Append("<td align=\"left\"  style=\"padding-left: " + int.Parse(um.depth) * 37 + "px\">");
            }
            else {
                sb.Append("<tr align=\"center\" id=\"node-" + um.depth + "-" + um.id + "\" Depth=\"" + um.depth + "\">\n");
                sb.Append("<td align=\"left\">");
            }
            // Depth "2" is the leaf level, shown as a file and never given an add link.
            sb.Append("<span class=\"" + (um.depth == "2" ? "file" : "folder") + "\">" + System.Web.HttpUtility.HtmlEncode(um.title) + "</span></td>\n");
            sb.Append("<td align=\"left\">&nbsp;" + System.Web.HttpUtility.HtmlEncode(um.url) + "</td>");
            // The open-mode cell stays empty when the item has no URL; otherwise isframe "1" means
            // it opens in the right pane and any other value means a new window.
            sb.Append("<td>&nbsp;" + (um.url.Length > 0 ? um.isframe.Equals("1") ? "右侧打开" : "新开窗口" : "") + "</td>");
            if ((um.depth != "2") && IsAdd) {
                // Adding under a depth-1 item uses a 230-high window and a page icon; under other
                // items the window is 140 high with a folder icon.
                sb.Append("<td><a href=\"#\" onclick=\"CreateWindow('User/Menu/Add.aspx?ParentID=" + um.id + "', '添加下级','User/Menu/Add.aspx?action=save',400, " + (um.depth == "1" ? "230" : "140") + ",'MenuAdd');return false;\" ><img src='images/icon/" + (um.depth == "1" ? "page" : "folder") + "_add.png' /></a></td>\n");
            }
            else {
                // A disabled action still emits an empty cell, so every row keeps the same
                // columns.
                sb.Append("<td>&nbsp;</td>\n");
            }
            if (IsModi) {
                sb.Append("<td><a href=\"#\" onclick=\"GridModiy('" + um.id + "', 'User/Menu/Modi.aspx','修改', 'User/Menu/Modi.aspx?action=save', 400, " + (um.depth == "2" ? "230" : "140") + ", 'MenuModi');return false\" ><img src='images/icon/" + (um.depth == "2" ? "page" : "folder") + "_edit.png' /></a></td>\n");
            }
            else {
                sb.Append("<td>&nbsp;</td>\n");
            }
            if (IsDel) {
                sb.Append("<td><a href=\"#\" onclick=\"GridDel('" + um.id + "','User/Menu/Del.aspx');return false;\" ><img src='images/icon/" + (um.depth == "2" ? "page" : "folder") + "_delete.png' /></a></td>\n");
            }
            else {
                sb.Append("<td>&nbsp;</td>\n");
            }
            sb.Append("</tr>\n");
            return sb.ToString();
        }
    }
}
