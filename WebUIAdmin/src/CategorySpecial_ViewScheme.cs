/*
 * Saves and renders view schemes for categories or specials, keyed by Type and ClassID. ReadData
 * renders the form fields Title_{Type}, Depth_{Type}, ParentID_{Type} and Default_{Type}, and
 * Update reads them back: it deletes the scheme when the title is blank and otherwise updates or
 * inserts it. ReadSelect lists the schemes usable at a position in the tree as select options,
 * preselecting the first default.
 */
using Base;
using Base.Fun;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin;
using Web.Model.Admin;

namespace Web.UI.Admin
{
    /// <summary>
    /// 栏目专题 - 方案 0906 ADD
    /// </summary>
    public class CategorySpecial_ViewScheme
    {
        #region 保存
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(string Type,string ClassID)
        {
            Web.BLL.Admin.CategorySpecial_ViewScheme Cmd = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            Cmd.Delete(Type, ClassID);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static void Update(string Type,string ClassID)
        {
            Web.BLL.Admin.CategorySpecial_ViewScheme Cmd = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            Web.Model.Admin.CategorySpecial_ViewScheme info = new Web.Model.Admin.CategorySpecial_ViewScheme();
            info.Type = Type;
            info.ClassID = ClassID;
            // A title that is empty after fun.NoCon removes the scheme instead of saving one with
            // no name.
            info.Title = fun.NoCon(Fetch.getpost("Title_" + Type));
            if (string.IsNullOrEmpty(info.Title))
            {
                Cmd.Delete(Type, ClassID);
                return;
            }
            // Depth holds the ticked level checkboxes as the comma-joined string the browser
            // posts.
            info.Depth = Fetch.getpost("Depth_" + Type);
            info.ParentID = fun.IsZero(Fetch.getpost("ParentID_" + Type));
            info.Default = fun.IsZero(Fetch.getpost("Default_" + Type));

            // When Update returns 0 the scheme is inserted instead, so the same call serves both
            // first save and later edits.
            if (Cmd.Update(info) == 0)
            {
                Cmd.Insert(info); 
            }
        }
        #endregion

        #region 读取
        /// <summary>
        /// 读取 selected 编辑中使用
        /// </summary>
        public static string ReadSelect(string Type, string CateType, string ParentID)
        {
            StringBuilder strText = new StringBuilder();
           
            // With no specific ParentID (failing fun.pnumeric or "0"), the query uses depth 0 and
            // path "0". Otherwise the depth is the parent's depth plus one and the path is the
            // parent's path followed by the parent, e.g. parent 5 at depth 1 under path "2" gives
            // depth 2 and path "2,5".
            int Deptn = 0;
            string Pid = "0";
            //栏目专题编号为指定ID
            if (fun.pnumeric(ParentID) && !ParentID.Equals("0"))
            {
                if (Type.Equals("0"))//栏目
                {
                    Deptn = int.Parse(fun.IsZero(Category.GetDepth(ParentID))) + 1;
                    Pid = Category.GetParentPath(ParentID) + "," + ParentID;
                }
                else
                {
                    Deptn = int.Parse(fun.IsZero(Special.GetDepth(ParentID))) + 1;
                    Pid = Special.GetParentPath(ParentID) + "," + ParentID;
                }
            }

            strText.Append("<option value=\"\">请选择栏目显示方案</option>");

            Web.BLL.Admin.CategorySpecial_ViewScheme Cmd = new Web.BLL.Admin.CategorySpecial_ViewScheme();
            List<Web.Model.Admin.CategorySpecial_ViewScheme> infolist = Cmd.ReadList(Type, CateType, Pid, Deptn.ToString());

            string strSelected = "";
            bool isSelected = false;
            foreach (Web.Model.Admin.CategorySpecial_ViewScheme info in infolist)
            {
                // Only the first scheme marked Default gets the selected attribute; strSelected is
                // cleared after that option is written, and isSelected stays true, so later
                // defaults are ignored.
                if (!isSelected && info.Default.Equals("1"))
                {
                    isSelected = true;
                    strSelected = " selected=\"Selected\"";
                }
                strText.Append("<option" + strSelected + " value=\"" + info.ClassID + "\">" + info.Title + "</option>");
                if (isSelected) strSelected = "";
            }
            return strText.ToString();
        }

        /// <summary>
        /// 读取 编辑/添加使用
        /// </summary>
        /// <param name="ClassID">编辑中为以下参数</param>
        /// <param name="Type"></param>
        /// <param name="CateParentID">添加时判断使用</param>
        /// <returns></returns>
        public static string ReadData(string Type, string ClassID,string CateParentID)
        {
            StringBuilder strText = new StringBuilder();
            //读取数据
            string Title = "";
            string Depth = "";
            string ParentID = "";
            string Default = "";

            int thisDepth = 0;//本ID级别
            string Pid = "";//上级路径ID

            List<CategorySpecialClassID> Cate = new List<CategorySpecialClassID>();//取得所有级别分类下的ID
            Web.BLL.Admin.Category CateID = new Web.BLL.Admin.Category();
            // When editing, the stored scheme, if any, fills the fields and the depth is the ID's
            // own. When adding under CateParentID, the depth is one below that parent. Either way
            // Pid ends with the relevant ID and ReadList_Depth supplies the scope options.
            if (fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.CategorySpecial_ViewScheme Cmd = new Web.BLL.Admin.CategorySpecial_ViewScheme();
                Web.Model.Admin.CategorySpecial_ViewScheme info = Cmd.Read(Type, ClassID);
                if (info != null)
                {
                    Title = info.Title;
                    Depth = info.Depth;
                    ParentID = info.ParentID;
                    Default = info.Default;
                }
                if (Type.Equals("0"))//栏目
                {
                    thisDepth = int.Parse(fun.IsZero(Category.GetDepth(ClassID)));
                    Pid = Category.GetParentPath(ClassID) + "," + ClassID;
                    Cate = CateID.ReadList_Depth(Pid);
                }
                else
                {
                    thisDepth = int.Parse(fun.IsZero(Special.GetDepth(ClassID)));
                    Pid = Special.GetParentPath(ClassID) + "," + ClassID;
                    Web.BLL.Admin.Special SpecialID = new Web.BLL.Admin.Special();
                    Cate = SpecialID.ReadList_Depth(Pid);
                }
            }
            else if (fun.pnumeric(CateParentID))//栏目专题编号为指定ID
            {
                if (Type.Equals("0"))//栏目
                {
                    thisDepth = int.Parse(fun.IsZero(Category.GetDepth(CateParentID))) + 1;
                    Pid = Category.GetParentPath(CateParentID) + "," + CateParentID;
                    Cate = CateID.ReadList_Depth(Pid);
                }
                else
                {
                    thisDepth = int.Parse(fun.IsZero(Special.GetDepth(CateParentID))) + 1;
                    Pid = Special.GetParentPath(CateParentID) + "," + CateParentID;
                    Web.BLL.Admin.Special SpecialID = new Web.BLL.Admin.Special();
                    Cate = SpecialID.ReadList_Depth(Pid);
                }
            }

            // Levels 0 to three below the current depth are offered, e.g. thisDepth 1 draws
            // checkboxes 0 to 4, labelled 1 to 5.
            int DepthCount = thisDepth + 3;//遍历级数

            //显示级数
            strText.Append("<br/><table class=\"table StyleView\" width=\"100%\">");
            strText.Append("<tr>");
            strText.Append("<th align=\"center\" colspan=\"2\"><b>存为栏目显示方案</b></th>");
            strText.Append("</tr>");
            strText.Append("<tr>");
            strText.Append("<th align=\"right\" width=\"120\">名称：</th>");
            strText.Append("<td align=\"left\"><input type=\"text\" name=\"Title_" + Type + "\" value=\"" + Title + "\" size=\"50\" /></td>");
            strText.Append("</tr>");
            strText.Append("<tr>");
            strText.Append("<th align=\"right\" width=\"120\">可用级别：</th>");
            strText.Append("<td align=\"left\">");
            for (int i = 0; i <= DepthCount; i++)
            {
                // The current level is shown checked but disabled; browsers do not post disabled
                // inputs, so that level is absent from the posted Depth list.
                strText.Append("<input type=\"checkbox\" name=\"Depth_" + Type + "\" value=\"" + i + "\" " + ((i == thisDepth) ? " disabled=\"disabled\" checked=\"checked\"" : ("," + Depth + ",").Contains("," + i + ",") ? " checked=\"checked\"" : "") + "/>" + (i + 1) + "级栏目");
            }
            strText.Append("</td>");
            strText.Append("</tr>");
            strText.Append("<tr>");
            strText.Append("<th align=\"right\" width=\"120\">可用范围：</th>");
            // Value 0 is the global scope, and the stored ParentID is preselected when it equals
            // one of the listed IDs.
            strText.Append("<td align=\"left\"><select name=\"ParentID_" + Type + "\"><option value=\"0\">全局</option>");
            foreach (CategorySpecialClassID info in Cate)
            {
                // Each option is indented by four non-breaking spaces per level of info.Depth,
                // which must parse as an integer.
                strText.Append("<option value=\"" + info.ClassID + "\"" + ((ParentID.Equals(info.ClassID)) ? " selected=\"selected\"" : "") + ">" + fun.RepeatString("&nbsp;&nbsp;&nbsp;&nbsp;", int.Parse(info.Depth)) + "└" + info.ClassName + "</option>");
            }
            strText.Append("</select></td>");
            strText.Append("</tr>");
            strText.Append("<tr>");
            strText.Append("<th align=\"right\" width=\"120\">默认选中：</th>");
            strText.Append("<td align=\"left\"><input type=\"checkbox\" name=\"Default_" + Type + "\"" + ((Default.Equals("1")) ? " checked=\"checked\"" : "") + " value=\"1\" size=\"50\" /></td>");
            strText.Append("</tr>");
            strText.Append("</table>");

            return strText.ToString();
        }
        #endregion
    }
}
