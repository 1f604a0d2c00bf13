/*
 * Returns script that reloads a flexigrid table by element id, optionally with a page and a record
 * id. The int-page and ID-only overloads forward to the string-page version.
 */
namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// 刷新列表：$('#grid').flexReload(page,'id'); page为空时null，id为要选中的记录
    /// </summary>
    public class GridReload
    {
        public static string flexReload(string GridID, bool IsScript)
        {
            return JsArg.Script("$('#" + GridID + "').flexReload();", IsScript);
        }

        public static string flexReload(string GridID, string ID, bool IsScript)
        {
            return flexReload(GridID, ID, "", IsScript);
        }

        public static string flexReload(string GridID, string ID, int Page, bool IsScript)
        {
            return flexReload(GridID, ID, Page.ToString(), IsScript);
        }

        public static string flexReload(string GridID, string ID, string Page, bool IsScript)
        {
            // Example: GridID "flexNews", ID "7", Page "" gives
            // $('#flexNews').flexReload(null,'7');
            return JsArg.Script("$('#" + GridID + "').flexReload(" + (string.IsNullOrEmpty(Page) ? "null" : Page) + ",'" + ID + "');", IsScript);
        }
    }
}
