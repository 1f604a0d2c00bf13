/*
 * Admin handling of site-info field descriptions. View lists the "WebSiteInfo" fields from
 * FieldMessage as an editing table, filling each with its saved description or a default. Add
 * saves one WordName/Title pair: it updates the record whose id ReadIsBeing_ID returns when that
 * id is numeric, and inserts otherwise. Add1 and Add2, whose summaries place them before and after
 * the save, call SetIsBeingValue and Delete_IsBeing on the shared business object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.Fun;
using Web.BLL;
namespace Web.UI.Admin.Tem
{
    public class WebSiteInfo
    {
        private Web.BLL.Admin.Tem.WebSiteInfo WSIBLL = new Web.BLL.Admin.Tem.WebSiteInfo();
        /// <summary>
        /// 修改前操作
        /// </summary>
        /// <returns></returns>
        public bool Add1()
        {
            // Always returns true, whatever SetIsBeingValue does.
            bool b = true;
            WSIBLL.SetIsBeingValue();
            return b;
        }
        /// <summary>
        /// 添加操作
        /// </summary>
        /// <returns></returns>
        public bool Add(Web.Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            bool b = true;
            // A pair with an empty WordName or Title is skipped and still reported as success.
            if (WSIModel.WordName.Length > 0 && WSIModel.Title.Length > 0)
            {
                WSIModel.Id = WSIBLL.ReadIsBeing_ID();
                if (fun.pnumeric(WSIModel.Id))
                {
                    if (WSIBLL.Update(WSIModel) == 0)
                    {
                        b = false;
                    }
                }
                else
                {
                    // An insert counts as failed when the returned model's Id isn't numeric.
                    if (!fun.pnumeric(WSIBLL.Insert(WSIModel).Id))
                    {
                        b = false;
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// 修改后操作
        /// </summary>
        /// <returns></returns>
        public bool Add2()
        {
            bool b = true;
            WSIBLL.Delete_IsBeing();
            return b;
        }
        public List<Web.Model.Admin.Tem.WebSiteInfo> ViewData()
        {
            return WSIBLL.ReadList();
        }
        /// <summary>
        /// 展示已配置
        /// </summary>
        /// <returns></returns>
        public string View()
        {
            StringBuilder showhtml = new StringBuilder();
            int isshowtext = 0;
            Web.BLL.Admin.FieldMessage bll = new BLL.Admin.FieldMessage();
            List<Base.DataBase.Model.Word> fmlist = bll.ReadList("WebSiteInfo");
            List<Web.Model.Admin.Tem.WebSiteInfo> wsilist = WSIBLL.ReadList();
            int fmcount = fmlist.Count;
            if (fmcount > 0)
            {
                // RowsCount is the total field count, including hidden ColStat fields. Because isi
                // also counts every field, input indices skip hidden ones: fields A (ColStat) and
                // B give RowsCount 2 and inputs Word_1/Title_1.
                showhtml.Append("<table class=\"StyleView\" border=\"0\" cellspacing=\"0\" scellpadding=\"0\"><input type=\"hidden\" name=\"RowsCount\" value=\"" + fmcount.ToString() + "\" />");
                string strValue = "";
                int isi = 0;
                foreach (Base.DataBase.Model.Word fm in fmlist)
                {
                    if (!fm.ColStat)
                    {
                        // A saved description shows the true icon. Otherwise the default from
                        // ReadDataDescription is shown with the false icon.
                        Web.Model.Admin.Tem.WebSiteInfo tbm = wsilist.Find(w => w.WordName == fm.ColName);
                        if (tbm != null)
                        {
                            strValue = tbm.Title;
                            isshowtext = 1;
                        }
                        else
                        {
                            strValue = bll.ReadDataDescription("WebSiteInfo", fm.ColName, "");
                            isshowtext = 0;
                        }
                        showhtml.Append("<tr><th width=\"80px;\" align=\"right\"><img src=\"images/icon/" + (isshowtext == 1 ? "true" : "false") + ".png\">字段名称：</th><td align=\"left\"><input type=\"hidden\" name=\"Word_" + isi.ToString() + "\" value=\"" + fm.ColName + "\" size=\"50\" />" + fm.ColName + "</td><th width=\"80px;\" align=\"right\">字段描述：</th><td align=\"left\"><input type=\"text\" name=\"Title_" + isi.ToString() + "\" id=\"Title_" + isi.ToString() + "\" value=\"" + strValue + "\" size=\"50\" maxlength=\"50\" class=\"validate[length[0,50]]\"></td></tr>");
                    }
                    isi++;
                }
                showhtml.Append("</table>");
            }
            return showhtml.ToString();
        }
    }
}
