/*
 * GetList picks the mode by the posted form, so one page address serves both the list markup and
 * its data. _Grid must be set before either mode runs, while _Navi and Search may be null. Column
 * cell functions are built by ColModel and Operate. These assemble HTML containing placeholder
 * tokens, escape it as a JavaScript string, and then swap the tokens for concatenation with the
 * row id and cell value.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Base.Conn;
using Base.Page;
using VelbeVio.Window.List.Model;

namespace VelbeVio.Window.List
{
    /// <summary>
    /// 列表（flexigrid）。同一地址两种用法：
    /// 首次加载返回HTML（标题、搜索区SearchInputValue_{id}、工具栏、表格与flexigrid脚本）；
    /// 列表以POST提交page、rp、sortname、sortorder、rowid(要选中的记录)与搜索值时，返回JSON {page,total,rows}
    /// </summary>
    public class ListGrid
    {
        /// <summary>
        /// Single control characters stand for the row id, the cell value and the
        /// ShowTrueOrFalse(value) result. JsArg.Quote leaves them unchanged, so they are replaced
        /// after quoting and the inserted '+id+' text is not escaped.
        /// </summary>
        private const string TokenID = "\u0001", TokenValue = "\u0002", TokenBool = "\u0003";
        /// <summary>
        /// Used as the table element id, inside the ListGrid_ and SearchInputValue_ ids, and in the
        /// reload and delete script.
        /// </summary>
        private string gridid = "";

        public ListGrid(string GridID)
        {
            gridid = GridID;
        }

        public string GetGridID
        {
            get { return gridid; }
        }

        public Navigation _Navi { get; set; }
        public RibbonSearch Search { get; set; }
        /// <summary>工具栏按钮HTML</summary>
        public string Html { get; set; } = "";
        /// <summary>
        /// Must be set before GetList, because both ReadData and ReadHtml read it without a null
        /// check.
        /// </summary>
        public Model.Grid _Grid { get; set; }

        /// <summary>是否为列表的数据请求</summary>
        public bool GetIsReadData()
        {
            // Only the presence of rp is tested, so a posted empty rp still counts as a data
            // request.
            return HttpContext.Current.Request.Form["rp"] != null;
        }

        public string GetList()
        {
            // No column callback is given, so DataTable2Json receives null.
            return GetList(null);
        }

        public string GetList(Json.ColumnsType Columns, params object[] obj)
        {
            // obj is captured by ReadData and passed to the Columns callback on each call.
            return GetIsReadData() ? ReadData(Columns, obj) : ReadHtml();
        }

        private int PageSize()
        {
            int size;
            // Example: "20" gives 20, while "", "abc", "0" or "-5" give 15. ReadHtml writes the
            // same value as rp, so the script and the query agree.
            return int.TryParse(_Grid.PageSize, out size) && size > 0 ? size : 15;
        }

        private string ReadData(Json.ColumnsType Columns, object[] obj)
        {
            Model.Grid g = _Grid;
            int size = PageSize(), rowid;
            Dividepage dp = new Dividepage();
            // When SetPageNum is on and rowid parses as an int, the page holding that record is
            // looked up first. Otherwise dp.Page is not set here.
            if (g.SetPageNum && int.TryParse(HttpContext.Current.Request.Form["rowid"], out rowid))
                dp.Page = int.Parse(PageNum.GetPage(g._Table_Index, rowid.ToString(), g._Table_OrderBy, g._Table_TableName, g._Table_Filter, size));
            // The page size and the table settings are copied from _Grid unchanged.
            dp.PageSize = size;
            dp.TableName = g._Table_TableName;
            dp.OrderBy = g._Table_OrderBy;
            dp.Index = g._Table_Index;
            dp.Field = g._Table_Field;
            dp.Filter = g._Table_Filter;
            // dp.Page and dp.TotalRow are read after getrows and become the page and total in the
            // JSON.
            DataTable dt = dp.getrows();
            // The wrapper ignores the callback's last argument and passes obj in its place.
            string json = Json.DataTable2Json(dp.Page, dp.TotalRow, dt, Columns == null ? null
                : new Json.ColumnsType((i, dr, name, value, db, o) => Columns(i, dr, name, value, db, obj)));
            // The table is disposed after it has been turned into text, and the pager after it.
            dt.Dispose();
            dp.Dispose();
            return json;
        }

        private string ReadHtml()
        {
            Model.Grid g = _Grid;
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"ListGrid\" id=\"ListGrid_" + gridid + "\">");
            // A null _Navi or an empty name gives no title div.
            if (_Navi != null && _Navi._NavigationName.Length > 0)
                sb.Append("<div class=\"ListGridTitle\">" + _Navi._NavigationName + "</div>");
            sb.Append("<div class=\"ListGridSearch\" id=\"SearchInputValue_" + gridid + "\">");
            if (Search != null)
            {
                // The search button appears only when search HTML exists, while OtherButtonHtml is
                // appended either way. The button passes the search div id and the table selector
                // to FormListSearch.
                if (Search._Html.Length > 0)
                    sb.Append(Search._Html + "<input type=\"button\" icon=\"icon-search\" value=\"搜索\" onclick=\"FormListSearch('SearchInputValue_" + gridid + "','#" + gridid + "');\" />");
                sb.Append(Search.OtherButtonHtml);
            }
            sb.Append("</div>");
            if (Html.Length > 0)
                sb.Append("<div class=\"ListGridButton\">" + Html + "</div>");
            sb.Append("<table id=\"" + gridid + "\" style=\"display:none;\"></table></div>");

            List<string> cols = new List<string>();
            foreach (GridHeader h in g._ColModel)
                cols.Add(ColModel(h, g.WinDrag));
            int n;
            // url and sortname are escaped. Width and Height are written as numbers only when they
            // parse as int, otherwise as 'auto'. Example: "600" gives width:600 and "90%" gives
            // width:'auto'.
            sb.Append("<script type=\"text/javascript\">$('#" + gridid + "').flexigrid({url:'" + JsArg.Quote(g._Url) + "',dataType:'json',colModel:[" + string.Join(",", cols)
                + "],sortname:'" + JsArg.Quote(g.SortName) + "',sortorder:'" + (g.SortOrder ? "desc" : "asc") + "',usepager:true,useRp:false,rp:" + PageSize()
                + ",showcheckbox:" + Js(g.ShowCheckBox) + ",showToggleBtn:" + Js(g.ShowToggleBtn) + ",autoSize:" + Js(g.IsSetupAutoWidth) + ",winDrag:" + Js(g.WinDrag)
                + ",width:" + (int.TryParse(g.Width, out n) ? g.Width : "'auto'") + ",height:" + (int.TryParse(g.Height, out n) ? g.Height : "'auto'") + "});</script>");
            return sb.ToString();
        }

        private static string Js(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// 一列：{display,name,width,sortable,align,Field,minWidth,close,noSize,autoSize,hide,process}
        /// </summary>
        private string ColModel(GridHeader h, bool drag)
        {
            // A non-empty ColumnOperate replaces Process, so a column that has both uses the
            // generated function.
            string process = h.ColumnOperate.Length > 0 ? Operate(h, drag) : h.Process;
            // Keys are added only when they differ from the plugin call's usual form: close:false
            // when Close is false, and hide:true when Hide is set or Show is false.
            return "{display:'" + JsArg.Quote(h._Display) + "',name:'" + JsArg.Quote(h._Name) + "',width:" + h._Width + ",sortable:" + Js(h.Sortable)
                + ",align:'" + h.Align + "'" + (h.Field.Length > 0 ? ",Field:'" + JsArg.Quote(h.Field) + "'" : "") + (h.MinWidth > 0 ? ",minWidth:" + h.MinWidth : "")
                + (h.Close ? "" : ",close:false") + (h.NoSize ? ",noSize:true" : "") + (h.IsAutoSize ? ",autoSize:true" : "")
                + (h.Hide || !h.Show ? ",hide:true" : "") + (process.Length > 0 ? ",process:" + process : "") + "}";
        }

        /// <summary>
        /// ColumnOperate 生成单元格函数 function(value,id){...}
        /// </summary>
        private string Operate(GridHeader h, bool drag)
        {
            // cell starts as the plain value token. Because of the else, code 5 wins over code 2
            // when both are present.
            string op = h.ColumnOperate, cell = TokenValue;
            List<string> links = new List<string>();
            if (op.Contains("5"))
                cell = "<input type=\"hidden\" name=\"OrderID\" value=\"" + TokenID + "\" /><input type=\"text\" name=\"OrderID\" style=\"width:40px;\" value=\"" + TokenValue + "\" />";
            else if (op.Contains("2"))
                cell = h.ColumnOperateUrl.Length == 0 ? TokenBool : "<a href=\"#\" title=\"" + h.ColumnOperateMessage + "\" onclick=\"AjaxFun('" + h.ColumnOperateUrl + "','id="
                    + TokenID + "',null,function(){$('#" + gridid + "').flexReload(null,'" + TokenID + "');});return false;\">" + TokenBool + "</a>";
            // The view call passes null for returnUrl. With drag on, seven nulls pad out to the
            // drag slot, which is set to 1.
            if (op.Contains("6") && h.ColumnOperateViewUrl.Length > 0)
                links.Add(Link("GridModiy('" + TokenID + "','" + h.ColumnOperateViewUrl + "','" + h.ColumnOperateViewMessage + "',null," + Num(h.ColumnOperateViewWinWidth)
                    + "," + Num(h.ColumnOperateViewWinHeight) + (drag ? ",null,null,null,null,null,null,null,1" : "") + ")", "查看"));
            if (op.Contains("3") && h.ColumnOperateModiUrl.Length > 0)
            {
                string modi = "GridModiy('" + TokenID + "','" + h.ColumnOperateModiUrl + "','" + h.ColumnOperateModiMessage + "','" + h.ColumnOperateModiSaveUrl + "',"
                    + Num(h.ColumnOperateModiWinWidth) + "," + Num(h.ColumnOperateModiWinHeight) + ",'" + h.ColumnOperateModiIDName + "'" + (drag ? ",null,null,null,null,null,null,1" : "") + ")";
                // In a named column the edit link wraps the cell itself, while an unnamed column
                // gets a separate 修改 link.
                if (h._Name.Length > 0)
                    cell = Link(modi, cell);
                else
                    links.Add(Link(modi, "修改"));
            }
            if (op.Contains("4") && h.ColumnOperateDelUrl.Length > 0)
                links.Add(Link("GridDel('" + TokenID + "','" + h.ColumnOperateDelUrl + "',null,'" + (gridid.StartsWith("flex") ? gridid.Substring(4) : gridid) + "')", "删除"));
            // Example: ColumnOperate "34" on an unnamed column gives "修改 | 删除" with no cell. A
            // named column shows the cell, a space, and then any links.
            string html = h._Name.Length > 0 ? cell + (links.Count > 0 ? " " : "") + string.Join(" | ", links) : string.Join(" | ", links);
            // After escaping, each id token becomes '+id+', which closes the JavaScript string,
            // joins the runtime id and reopens the string.
            return "function(value,id){return '" + JsArg.Quote(html).Replace(TokenID, "'+id+'").Replace(TokenValue, "'+value+'").Replace(TokenBool, "'+ShowTrueOrFalse(value)+'") + "';}";
        }

        private static string Link(string js, string text)
        {
            return "<a href=\"#\" onclick=\"" + js + ";return false;\">" + text + "</a>";
        }

        private static string Num(string value)
        {
            // An empty window width or height becomes null in the generated GridModiy call.
            return string.IsNullOrEmpty(value) ? "null" : value;
        }
    }
}
