/*
 * Builds the text of a client-side AjaxFun(...) call from an M_AjaxFun model. Each argument goes
 * through JsArg, so empty values become null, and the finished list is handed to Merger.Null
 * together with IsScript.
 */
using VelbeVio.Window.Model;

namespace VelbeVio.Window
{
    /// <summary>
    /// 异步提交脚本
    /// AjaxFun(url,data,content,fn,parentNode,window,errorFn,alertX,alertY,noScript,noError)
    /// Data为"#id"时提交该元素内的输入值：ReadInputValue('id')
    /// </summary>
    public class AjaxFun
    {
        public static string ReturnFunction(M_AjaxFun m, bool IsScript)
        {
            // A Data value such as "#box" becomes ReadInputValue('box'), so the browser reads the
            // inputs inside that element when the call runs. Any other value is sent as a fixed
            // quoted string.
            string data = m.Data.StartsWith("#") ? "ReadInputValue('" + m.Data.Substring(1) + "')," : JsArg.Str(m.Data);
            return Merger.Null("AjaxFun(" + JsArg.Str(m._Url) + data + JsArg.Str(m.Content.Trim()) + JsArg.Raw(m._Function)
                + JsArg.Str(m.ParentNode) + JsArg.Str(m.Window) + JsArg.Raw(m.ErrorFunction) + JsArg.Raw(m.Alert_X) + JsArg.Raw(m.Alert_Y)
                + JsArg.Bool(m.NoScript) + JsArg.Bool(m.NoError), IsScript);
        }
    }
}
