/*
 * Prepares what a content list page needs for one model: page size and upload URLs from site
 * settings, the outer tab script, the page number, the grid's row buttons and extra menu, and the
 * sort column and order. Page_Load fills the protected fields in sequence. The button and menu
 * strings and the stored default sort are built only when action is view; other requests take
 * sortname and sortorder from the request. Permission flags such as IsDel, IsPush, IsModi,
 * IsRecycle and IsAdd decide which actions appear, and the search filter and ID-descending
 * fallback apply on both paths.
 */
using System;
using System.Web;
using VelbeVio.Window;
using Web.UI.Admin.System;
using Base.Conn;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 列表页面
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        #region 公用变量
        /// <summary>
        /// These protected strings carry Page_Load's results and hold their defaults (Type and
        /// modelID 0, PageSize 15) until the request and site settings are read.
        /// </summary>
        protected string action = "", page = "", SearchStr = "", sortname = "", sortorder = "", TabA = "";
        protected string Type = "0";
        protected string modelID = "0";
        protected string PageSize = "15";
        protected string UploadUrl = "";
        protected string UploadWebUrl = "";
        protected string WebPathUrl = "";
        /// <summary>
        /// MoreString collects comma-joined JavaScript menu item objects; onrowchecked collects one
        /// JavaScript property whose string value holds the row action links.
        /// </summary>
        protected System.Text.StringBuilder MoreString = new System.Text.StringBuilder();
        protected System.Text.StringBuilder onrowchecked = new System.Text.StringBuilder();
        #endregion

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 系统变量
            modelID = Base.Fun.Fetch.getpost("modelID");

            Web.Model.Admin.System.SiteInfo SInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();

            //获取每页显示的条数
            PageSize = SInfo.PageSize;
            if (SInfo.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = SInfo.UpFilePath;
                UploadWebUrl = SInfo.PicDomainUrl;
            }
            Type = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Type"));

            //外部选项卡
            Web.UI.Admin.Content.Model model=new Web.UI.Admin.Content.Model();
            // modelID is passed by ref, so ViewA may replace the value read from the request
            // before everything below uses it.
            TabA = model.ViewA(Type, ref modelID, false);

            // The page number is read with Fetch.post only and falls back to 1 when it fails the
            // numeric check.
            page = Base.Fun.Fetch.post("page");
            if (false == Base.Fun.fun.pnumeric(page))
            {
                page = "1";
            }
            #endregion

            #region 排序
            action = Fetch.getpost("action");
            if (action.Equals("view"))
            {
                // When GetDirectory returns "/", the preview URL is made absolute with the site's
                // WebUrl; otherwise a root-relative path is used.
                if (true == Management.GetDirectory().Equals("/"))
                {
                    WebPathUrl = SInfo.WebUrl + "TemResolve/ViewContent.aspx";
                }
                else
                {
                    WebPathUrl = "/TemResolve/ViewContent.aspx";
                }

                #region 功能按钮
                // The buttons embed modelID in script, so in view mode a non-numeric model id
                // stops the page with an alert.
                if (false == fun.pnumeric(modelID))
                {
                    WindowsReturn.WindowsReturnAlert("错误：获取模型ID错误。");
                    Response.End();
                }

                // The prefix onrowchecked:" is 14 characters long, so the later Length > 20 tests
                // mean a link is already present and a | separator must go first.
                onrowchecked.Append("onrowchecked:\"");

                if (IsDel)
                {
                    // Quotes are written as \" because each link sits inside the double-quoted
                    // JavaScript string opened above.
                    onrowchecked.Append("<a href=\\\"\\\" onclick=\\\"GridDel($('#flex1'),'ArtiList/Del.aspx?Type=" + Type + "&ModelID=" + modelID + "');return false;\\\">删除</a>");
                }
                if (IsPush)
                {
                    onrowchecked.Append((onrowchecked.Length > 20 ? " | " : "") + "<a href=\\\"\\\" onclick=\\\"TSClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">推送.</a>");
                    onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"TSSpecial('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">推送[A].</a>");
                }
                if (IsModi)
                {
                    onrowchecked.Append((onrowchecked.Length > 20 ? " | " : "") + "<a href=\\\"\\\" onclick=\\\"MoveClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + ");return false;\\\">移动.</a>");
                }

                //更多功能
                if (IsPush)
                {
                    MoreString.Append("{ text: '推送到...', ico: 'images/icon/page_copy.png', cmd: function() { TSClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                    MoreString.Append(",{ text: '推送链接到...', ico: 'images/icon/page_link.png', cmd: function() { TSSpecial('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                }
                if (IsModi)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ text: '移动到...', ico: 'images/icon/chart_org_inverted.png', cmd: function() { MoveClass('ArtiList','" + Type + "',0,$('#flex1')," + modelID + "); }}");
                }
                // The recycle bin entry appears only with IsRecycle and when GetModelName gives a
                // non-empty result for the model's isdel field.
                if (true == IsRecycle && Web.UI.Admin.Content.Model_Field.GetModelName(modelID, "isdel", "").Length > 0)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '回收站', ico: 'images/icon/bin.png', cmd: function() { AjaxFun('ArtiList/Recycle.aspx', 'action=view&Type=" + Type + "&modelID=" + modelID + "', ' ', '.Rnr');}}");
                }
                // The My documents toggle is added for every user; when unselected (j false) it
                // reloads the grid with velbevio_ismy=1, otherwise with no extra filter.
                MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '我的文档',selected:false, cmd: function(j) {var objGrid=$('#flex1'); if(!j){objGrid.flexReload(null,null,null,'velbevio_ismy=1');}else{objGrid.flexReload(null,null,null,'');}; }}");

                if (true == IsAdd && Web.UI.Admin.Content.Model_Field.GetModelName(modelID, "keyword", "").Length > 0)
                {
                    MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ line: true },{ text: '提取关键词', ico: 'images/icon/text_list_numbers.png', cmd: function(j) { AjaxFun('ArtiList/Add_KeyWords.aspx', 'Type=" + Type + "&modelID=" + modelID + "', '正在提取关键词，请稍候......'); }}");
                    // The row version reads the selected id with GridReadID and goes on a new line
                    // after <br/>, not after a | separator.
                    onrowchecked.Append("<br/><a href=\\\"\\\" title=\\\"提取关键词\\\" onclick=\\\"var ID = GridReadID($('#flex1'));if (ID) {AjaxFun('ArtiList/Add_KeyWords.aspx', 'Type=" + Type + "&modelID=" + modelID + "&ID='+ID, '正在提取关键词，请稍候......');};return false;\\\">提取关键词</a>");
                }

                // Closes the string value and adds the comma separating this property from
                // whatever follows it.
                onrowchecked.Append("\",");
                #endregion

                #region 默认排序
                // Reads the user's stored list view for this model (ListType 1, IsType 3) to get a
                // default sort.
                Web.UI.Admin.Content.Model_View BLL = new Web.UI.Admin.Content.Model_View();
                Web.Model.Admin.Content.Model_View View = new Web.Model.Admin.Content.Model_View();
                View.Type = Type;
                View.ListType = "1";
                View.UserID = UserID;
                View.ClassID = modelID;
                View.IsType = "3";
                View = BLL.View(View);
                // View.Field holds a field id; only a numeric one is resolved to the field's
                // column name.
                if (Base.Fun.fun.pnumeric(View.Field))
                {
                    Web.Model.Admin.Content.Model_Field MFInfo = Web.UI.Admin.Content.Model_Field.GetInfo(modelID, View.Field);
                    sortname = MFInfo.FieldName;
                }

                // The stored Width value doubles as the sort direction: 0 means ascending,
                // anything else descending.
                if (View.Width.Equals("0"))
                {
                    sortorder = "asc";
                }
                else
                {
                    sortorder = "desc";
                }
                #endregion
            }
            else
            {
                // Outside view mode the sort comes straight from the request.
                sortname = Fetch.getpost("sortname");
                sortorder = Fetch.getpost("sortorder");
            }
            #endregion

            #region 权限功能搜索

            SearchStr = Web.UI.Admin.Arti.SearchStr(modelID, Type);

            // With no sort column from either path, sorting falls back to ID descending, replacing
            // any requested order.
            if (0 == sortname.Length)
            {
                sortname = "ID";
                sortorder = "desc";
            }
            #endregion
        }
    }
}
