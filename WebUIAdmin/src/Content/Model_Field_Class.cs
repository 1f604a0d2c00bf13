/*
 * Builds the admin tab-bar markup for a model layout's field classes (form sections), supplies the
 * class list used elsewhere, and deletes or saves the classes through the business-layer
 * Model_Field_Class. Both readers query by layout ID only when fun.pnumeric accepts it. When no
 * classes come back, they fall back to the same two default tabs, 基本信息 and 高级设置. Save rebuilds a
 * layout's whole class set from an XML string.
 */
using Base.Fun;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Web.Model.Admin.Content;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Xml;
namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 表单布局类型
    /// </summary>
    public class Model_Field_Class
    {
        /// <summary>
        /// 显示分类
        /// </summary>
        public static string ReadClassViewString(Web.Model.Admin.Content.Model_Layout mlModel)
        {
            Web.BLL.Admin.Content.Model_Field_Class bll = new Web.BLL.Admin.Content.Model_Field_Class();
            List<Web.Model.Admin.Content.Model_Field_Class> ls = new List<Web.Model.Admin.Content.Model_Field_Class>();
            // ls starts empty, so a layout ID that fun.pnumeric rejects renders the default tabs
            // below instead of querying.
            if (fun.pnumeric(mlModel.ID))
            {
                ls = bll.ReadClass(mlModel.ID);
            }
            StringBuilder sb = new StringBuilder();
            // System layouts also get a role selector with a 【全局】 option of value 0. They also
            // carry their window height, width and move settings as hidden inputs for the setup
            // dialog.
            if (Model_Layout.IsSystemLayout(mlModel.Type))
            {
                sb.Append("<span style=\"float:right;padding:5px 10px 0 0;\"><select name=\"roleid\" id=\"layoutroleid\" style=\"width:150px;\"><option value=\"0\">【全局】</option>" + Manager.Roles.GetOptionList(mlModel.RoleID) + "</select></span>");
                sb.Append("<span style=\"float:right;padding:5px 10px 0 0;\">");
                sb.Append("<input type=\"hidden\" value=\"" + mlModel.WinHeight + "\" name=\"winheight\" id=\"winheight\"/>");
                sb.Append("<input type=\"hidden\" value=\"" + mlModel.WinWidth + "\" name=\"winwidth\" id=\"winwidth\"/>");
                sb.Append("<input type=\"hidden\" value=\"" + mlModel.WinMove + "\" name=\"winmove\" id=\"winmove\"/>");
                sb.Append("<img src=\"images/icon/example.png\" style=\"cursor:pointer\" onclick=\"diagTabSetup();\" />");
                sb.Append("</span>");
            }
            // The add-tab icon is emitted for every layout, whether or not it is a system layout.
            sb.Append("<span style=\"float:right;padding:5px 10px 0 0;\"><img src=\"images/icon/addNew.png\" style=\"cursor:pointer\" onclick=\"diagTabCreate();\" /></span>");
            int i = 0;
            if (ls.Count > 0)
            {
                foreach (Web.Model.Admin.Content.Model_Field_Class clsModel in ls)
                {
                    // The running index i gives each link the id suffix and is passed to
                    // ShowArtiBar with the total count. For three classes this yields
                    // itemLink_Layout_0 to _2 and calls like ShowArtiBar(1,3,'_Layout_'). Only
                    // index 0 gets class dq. The delete icon appears only where IsSys equals "0",
                    // and titles are HTML-encoded.
                    sb.Append("<a href=\"\" id=\"itemLink_Layout_" + i.ToString() + "\" onclick=\"return false;\"" + (i == 0 ? " class=\"dq\"" : "") + "><img src=\"images/tab/modi.png\" onclick=\"return diagTabModi(this);\" alt=\"修改\" valign=\"middle\" /><span onclick=\"ShowArtiBar(" + i.ToString() + "," + ls.Count.ToString() + ",'_Layout_');\">" + HttpUtility.HtmlEncode(clsModel.Title) + "</span>" + (clsModel.IsSys.Equals("0") ? "<img src=\"images/tab/Del.png\" alt=\"删除\" onclick=\"return diagTabDel(this);\" valign=\"middle\" />" : "") + "</a>");
                    i++;
                }
            }
            else
            {
                // This fallback hard-codes a count of 2 and, like the stored case, leaves the
                // first tab without a delete icon.
                sb.Append("<a href=\"\" id=\"itemLink_Layout_0\" onclick=\"return false;\" class=\"dq\"><img src=\"images/tab/modi.png\" onclick=\"return diagTabModi(this);\" alt=\"修改\" valign=\"middle\" /><span onclick=\"ShowArtiBar(0,2,'_Layout_');\">基本信息</span></a>");
                sb.Append("<a href=\"\" id=\"itemLink_Layout_1\" onclick=\"return false;\"><img src=\"images/tab/modi.png\" onclick=\"return diagTabModi(this);\" alt=\"修改\" valign=\"middle\" /><span onclick=\"ShowArtiBar(1,2,'_Layout_');\">高级设置</span><img src=\"images/tab/Del.png\" alt=\"删除\" onclick=\"return diagTabDel(this);\" valign=\"middle\" /></a>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 读取类型列
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string Type, string ClassID, string ModelID, string LayoutID)
        {
            List<Web.Model.Admin.Content.Model_Field_Class> ls = new List<Web.Model.Admin.Content.Model_Field_Class>();
            if (fun.pnumeric(LayoutID))
            {
                Web.BLL.Admin.Content.Model_Field_Class bll = new Web.BLL.Admin.Content.Model_Field_Class();
                ls = bll.ReadClass(LayoutID);
            }
            // This branch covers both a rejected LayoutID and a layout with no stored rows.
            if (ls.Count == 0)
            {
                //基本类型
                ls.Add(new Web.Model.Admin.Content.Model_Field_Class("1", "基本信息", "1", LayoutID));
                // These two entries match the default tabs that ReadClassViewString renders when
                // no classes exist.
                ls.Add(new Web.Model.Admin.Content.Model_Field_Class("0", "高级设置", "0", LayoutID));
            }
            return ls;
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        public static void Del_ID(string LayoutID)
        {
            Web.BLL.Admin.Content.Model_Field_Class bll = new Web.BLL.Admin.Content.Model_Field_Class();
            bll.Del_ID(LayoutID);
        }
        /// <summary>
        /// 增加编辑方法
        /// </summary>
        public static void Save(string LayoutID, string ModelString)
        {
            Web.BLL.Admin.Content.Model_Field_Class bll = new Web.BLL.Admin.Content.Model_Field_Class();
            if (fun.pnumeric(LayoutID))
            {
                // Existing classes are removed first, so the posted XML replaces the stored set
                // rather than adding to it.
                bll.Del_ID(LayoutID);
                XmlHelper xml = new XmlHelper("", ModelString);
                // n is the number of ModelLayout/Title/Name nodes, and each node becomes one class
                // in document order.
                int n = xml.GetNodeListLength("ModelLayout/Title/Name");
                for (int i = 0; i < n; i++)
                {
                    // The first argument counts down with n-i-1. With three names, the first gets
                    // "2" and the last gets "0". The third argument is "1" only for the first
                    // name.
                    bll.Insert(new Web.Model.Admin.Content.Model_Field_Class((n - i - 1).ToString(), xml.GetValue("ModelLayout/Title/Name", i), i == 0 ? "1" : "0", LayoutID));
                }
                // The XML helper is disposed only on the numeric path, the only one that creates
                // it.
                xml.Dispose();
            }
        }
    }
}
