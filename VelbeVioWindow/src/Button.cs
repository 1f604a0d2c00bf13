/*
 * Returns the HTML for one toolbar button. The id attribute is left out when ID is empty, and
 * double quotes in OnClick become &quot; inside the attribute.
 */
namespace VelbeVio.Window
{
    /// <summary>
    /// 工具栏按钮
    /// </summary>
    public class Button
    {
        public static string CreateButton(string ID, string Icon, string OnClick, string Text)
        {
            return "<input type=\"button\"" + (string.IsNullOrEmpty(ID) ? "" : " id=\"" + ID + "\"") + " icon=\"icon-" + Icon + "\" value=\"" + Text
                + "\" onclick=\"" + (OnClick ?? "").Replace("\"", "&quot;") + "\" />";
        }
    }
}
