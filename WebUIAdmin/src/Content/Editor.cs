/*
 * Builds the extra Word-import button markup shown after an editor.
 */
namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 编辑器附加功能
    /// </summary>
    public class Editor
    {
        /// <summary>
        /// 开启Word导入时，在编辑器id后加“导入Word”按钮(上传的Word由AdminFun/WordToHtml.aspx转为HTML)
        /// </summary>
        public static string AddFunction(bool openWord, string id)
        {
            // Returns "" when Word import is off; id goes into the onclick unencoded.
            return openWord ? "<div style=\"clear:both;\"><input type=\"button\" value=\"导入Word\" onclick=\"EditorWordImport('" + id + "');\" icon=\"icon-page_word\" /></div>" : "";
        }
    }
}
