/*
 * Builds a client GridDel(...) call from an M_GridDel model. The grid value becomes a jQuery
 * object for selectors and a quoted ID otherwise.
 */
using VelbeVio.Window.List.Grid.Model;

namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// 删除选中记录：GridDel(grid|id,url,parentName,classID)
    /// </summary>
    public class GridDel
    {
        public static string ReturnFunction(M_GridDel m, bool IsScript)
        {
            return Merger.Null("GridDel(" + JsArg.Grid(m._gridList) + JsArg.Str(m._Url) + JsArg.Str(m.ParentName) + JsArg.Str(m.ClassID), IsScript);
        }
    }
}
