/*
 * Builds a client CreateWindow(...) call from an M_CreateWindow model. Arguments are written in
 * the order of the signature in the class summary, and the otherSave slot is always written as
 * null.
 */
using VelbeVio.Window.Model;

namespace VelbeVio.Window
{
    /// <summary>
    /// 弹出窗口脚本
    /// CreateWindow(url,title,returnUrl|fn,w,h,formName,otherSave,parentName,messageTitle,message,showFn,postReturnFn,htmlFn,htmlCon,postFn,drag)
    /// </summary>
    public class CreateWindow
    {
        public static string ReturnFunction(M_CreateWindow m, bool IsScript)
        {
            // A _ReturnUrl that begins with "function" is written unquoted, as a JavaScript
            // function. Any other value is quoted as a URL string.
            string returnUrl = m._ReturnUrl.StartsWith("function") ? JsArg.Raw(m._ReturnUrl) : JsArg.Str(m._ReturnUrl);
            return Merger.Null("CreateWindow(" + JsArg.Str(m._Url) + JsArg.Str(m._Title) + returnUrl + JsArg.Raw(m._W) + JsArg.Raw(m._H)
                + JsArg.Str(m._FormName) + "null," + JsArg.Str(m.ParentName) + JsArg.Str(m.MessageTitle) + JsArg.Str(m.Message)
                + JsArg.Raw(m.ShowFunction) + JsArg.Raw(m.PostReturnFunction) + JsArg.Raw(m.HtmlFunction) + JsArg.Str(m.HtmlCon)
                + JsArg.Raw(m.PostFunction) + JsArg.Bool(m.Drag), IsScript);
        }
    }
}
