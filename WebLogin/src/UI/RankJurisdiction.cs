/*
 * Builds the member-centre menu HTML and the rank-permission editor, and saves a rank's
 * permissions. Menu items sit on three depths read through DAL.UserMenu: 0 for top items, 1 for
 * directories and 2 for sub-items, each tied to its parent by parentID. ReadMenu works bottom-up.
 * It keeps a sub-item only when the login holds a permission whose menuID matches it and the
 * item's UserType list allows the member. It then keeps a directory or top item only when
 * something below it survived. View works top-down to draw checkboxes, and Update stores the
 * posted checkbox values as the rank's permission rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using WebLogin.Model;
using WebLogin.DAL;
using Base.Fun;
using System.Collections.Generic;

namespace WebLogin.UI
{
    /// <summary>
    /// 控制层
    /// </summary>
    public class RankJurisdiction
    {
        #region 页面展现
        /// <summary>
        /// 菜单
        /// </summary>
        public static void ReadMenu(Model.Login LoginModel, ref StringBuilder oneMenu, ref StringBuilder twoMenu)
        {
            // A login with no permission rows gets no menu, and both builders are left unchanged.
            if (LoginModel.UserMenu.Count > 0)
            {
                WebLogin.DAL.UserMenu UserMenu = new DAL.UserMenu();
                List<Model.UserMenu> OneMenu = UserMenu.ReadList("0");//顶部菜单 
                List<Model.UserMenu> TwoMenu = UserMenu.ReadList("1");//目录
                List<Model.UserMenu> ThreeMenu = UserMenu.ReadList("2");//子菜单
                Dictionary<string, StringBuilder> TargetTwoDict = new Dictionary<string, StringBuilder>();
                Dictionary<string, StringBuilder> TargetThreeDict = new Dictionary<string, StringBuilder>();
                // TargetThreeID and TargetTwoID collect the parent IDs that received children as a
                // comma-wrapped list such as ",5,9,". A test for ",5," then matches 5 but not 15.
                StringBuilder TargetTwoID = new StringBuilder();
                StringBuilder TargetThreeID = new StringBuilder();
                TargetThreeID.Append(",");
                TargetTwoID.Append(",");
                foreach (Model.UserMenu um3 in ThreeMenu)
                {
                    // An empty UserType means the item is visible to every member type. Otherwise
                    // the list is wrapped in commas for an exact match: "1,3" becomes ",1,3,",
                    // which contains ",3," but not ",13,".
                    if (um3.UserType.Length == 0 || ("," + um3.UserType + ",").Contains("," + LoginModel.UserType + ","))
                    {
                        // Permission rows point at menu items by menuID, which DAL.UserMenu.Insert
                        // sets equal to the item's ID.
                        if (LoginModel.UserMenu.Find(rj => rj.menuID == um3.id) != null)
                        {
                            if (!TargetThreeDict.ContainsKey(um3.parentID))
                            {
                                TargetThreeDict.Add(um3.parentID, new StringBuilder());
                                TargetThreeID.Append(um3.parentID + ",");
                            }
                            // Sub-items are grouped by their parent directory. An isframe of "1"
                            // opens the link in the frame named mainframe; any other value opens
                            // it in a new window.
                            TargetThreeDict[um3.parentID].Append("<li><a href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(um3.url) + "\"" + (um3.isframe.Equals("1") ? " target=\"mainframe\"" : " target=\"_blank\"") + ">" + System.Web.HttpUtility.HtmlEncode(um3.title) + "</a></li>");
                        }
                    }
                }
                // A length of 1 is just the leading comma, meaning no sub-item passed, so no
                // directory can be shown.
                if (TargetThreeID.Length > 1)
                {
                    foreach (Model.UserMenu two in TwoMenu)
                    {
                        if (TargetThreeID.ToString().Contains("," + two.id + ","))
                        {
                            if (two.UserType.Length == 0 || ("," + two.UserType + ",").Contains("," + LoginModel.UserType + ","))
                            {
                                if (!TargetTwoDict.ContainsKey(two.parentID))
                                {
                                    TargetTwoDict.Add(two.parentID, new StringBuilder());
                                    TargetTwoID.Append(two.parentID + ",");
                                }
                                // TargetThreeDict[two.id] exists because the test above found
                                // two.id among the collected parents.
                                TargetTwoDict[two.parentID].Append("<h2>" + System.Web.HttpUtility.HtmlEncode(two.title) + "</h2><ul>" + TargetThreeDict[two.id] + "</ul>");
                            }
                        }
                    }
                }
                if (TargetTwoID.Length > 1)
                {
                    foreach (Model.UserMenu one in OneMenu)
                    {
                        if (TargetTwoID.ToString().Contains("," + one.id + ","))
                        {
                            if (one.UserType.Length == 0 || ("," + one.UserType + ",").Contains("," + LoginModel.UserType + ","))
                            {
                                // The top link has an empty href and carries the item ID in
                                // data_id. Its hidden group of directories uses the id menugroup_
                                // plus the same ID, so the page can pair the two.
                                oneMenu.Append("<li><a href=\"\" data_id=\"" + one.id + "\">" + System.Web.HttpUtility.HtmlEncode(one.title) + "</a></li>");
                                twoMenu.Append("<div class=\"menu-group\" style=\"display:none;\" id=\"menugroup_" + one.id + "\">" + TargetTwoDict[one.id] + "</div>");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 在权限中--不存在添加  存在更新
        /// </summary>
        public static void Update(string UserRankID)
        {
            // These are the posted values of the checkboxes drawn by View, split on commas below.
            string UserRankMenuID = Fetch.getpost("UserRankMenuID");
            DAL.RankJurisdiction rjBll = new DAL.RankJurisdiction();
            List<Model.RankJurisdiction> lrj = rjBll.ReadList(UserRankID);
            if (UserRankMenuID.Length > 0)
            {
                // Stored rows are reused in order rather than matched by menu item. Each posted ID
                // overwrites the next stored row, extra IDs are inserted, and leftover rows are
                // deleted. For example, stored rows 10, 11 and 12 with "4,7" posted: rows 10 and
                // 11 are updated and row 12 is deleted.
                string[] ss = UserRankMenuID.Split(new char[] { ',' });
                Model.RankJurisdiction rjModel = new Model.RankJurisdiction();
                rjModel.userRankID = UserRankID;
                foreach (string s in ss)
                {
                    rjModel.menuID = s;
                    if (lrj.Count > 0)
                    {
                        rjModel.id = lrj[0].id;
                        rjBll.Update(rjModel);
                        lrj.RemoveAt(0);
                    }
                    else
                    {
                        rjBll.Insert(rjModel);
                    }
                }
            }
            // This also runs when nothing was posted, and then every stored row for the rank is
            // deleted.
            if (lrj.Count > 0)
            {
                foreach (Model.RankJurisdiction rj in lrj)
                {
                    rjBll.Delete(rj.id);
                }
            }
        }

        /// <summary>
        /// 构建菜单
        /// </summary>
        public static string View(string UserRankID)
        {
            StringBuilder sb = new StringBuilder();
            DAL.UserMenu rMu = new DAL.UserMenu();
            List<Model.UserMenu> OneMenu = rMu.ReadList("0");//顶部菜单 
            List<Model.UserMenu> TwoMenu = rMu.ReadList("1");//目录
            List<Model.UserMenu> ThreeMenu = rMu.ReadList("2");//子菜单
            DAL.RankJurisdiction rrj = new DAL.RankJurisdiction();
            List<Model.RankJurisdiction> UserMenuRank = new List<Model.RankJurisdiction>();
            // When fun.pnumeric rejects the rank ID, no permissions are read and no checkbox
            // starts checked.
            if (fun.pnumeric(UserRankID))
            {
                UserMenuRank = rrj.ReadList(UserRankID);
            }
            if (OneMenu.Count > 0)
            {
                sb.Append("<table class=\"table StyleView\"  width=\"100%\" height=\"100%\">");
                // The loop variable two walks depth-0 items and one walks depth-1 items. Only
                // depth-2 items get checkboxes, and their values are the menu IDs that Update
                // later stores.
                foreach (Model.UserMenu two in OneMenu)
                {
                    sb.Append("  <tr>");
                    sb.Append("    <th align=\"right\">" + System.Web.HttpUtility.HtmlEncode(two.title) + "</th>");
                    sb.Append("    <td align=\"left\">");
                    foreach (Model.UserMenu one in TwoMenu)
                    {
                        // Children are found by rescanning the whole list for each parent, so a
                        // directory with no sub-items still shows an empty fieldset.
                        if (one.parentID != two.id) continue;
                        sb.Append("<fieldset style=\"padding:5px;margin:5px;\"><legend>" + System.Web.HttpUtility.HtmlEncode(one.title) + "</legend>");
                        sb.Append("<ul>");
                        foreach (Model.UserMenu three in ThreeMenu)
                        {
                            if (three.parentID != one.id) continue;
                            sb.Append("<li style=\"float:left;width:49%;\"><input type=\"checkbox\" name=\"UserRankMenuID\" id=\"UserRankMenuID_" + three.id + "\""
                                + ((UserMenuRank.Count > 0 && UserMenuRank.Find(rj => rj.menuID == three.id) != null) ? " checked=\"checked\"" : "")
                                + " value=\"" + three.id + "\"/><label for=\"UserRankMenuID_" + three.id + "\">" + System.Web.HttpUtility.HtmlEncode(three.title) + "</label></li>");
                        }
                        sb.Append("</ul>");
                        sb.Append("</fieldset>");
                    }
                    sb.Append("</td>");
                    sb.Append("  </tr>");
                }
                sb.Append("</table>");
            }
            return sb.ToString();
        }
        #endregion

    }
}
