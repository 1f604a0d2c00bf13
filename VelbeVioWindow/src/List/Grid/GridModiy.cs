/*
 * Builds a client GridModiy(...) call from an M_GridModiy model in the argument order of the class
 * summary. The otherSave slot is always null.
 */
using VelbeVio.Window.List.Grid.Model;

namespace VelbeVio.Window.List.Grid
{
    /// <summary>
    /// 修改选中记录的弹出窗口
    /// GridModiy(grid|id,url,title,returnUrl,w,h,formName,otherSave,parentName,messageTitle,message,showFn,postReturnFn,drag,selected,postFn,cancelEvent)
    /// </summary>
    public class GridModiy
    {
        public static string ReturnFunction(M_GridModiy m, bool IsScript)
        {
            // The selected slot is inverted: SelectEd true writes null and false writes 0. The
            // drag slot takes its value from Diag.
            return Merger.Null("GridModiy(" + JsArg.Grid(m._gridList) + JsArg.Str(m._Url) + JsArg.Str(m._Title) + JsArg.Str(m._ReturnUrl)
                + JsArg.Raw(m._W) + JsArg.Raw(m._H) + JsArg.Str(m._FormName) + "null," + JsArg.Str(m.ParentName) + JsArg.Str(m.MessageTitle)
                + JsArg.Str(m.Message) + JsArg.Raw(m.ShowFunction) + JsArg.Raw(m.PostReturnFunction) + JsArg.Bool(m.Diag)
                + (m.SelectEd ? "null," : "0,") + JsArg.Raw(m.PostFunction) + JsArg.Raw(m.CancelEvent), IsScript);
        }
    }
}
