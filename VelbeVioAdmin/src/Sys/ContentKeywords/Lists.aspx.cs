/*
 * Writes the content keyword listing built by ContentKeyword.View, passing the page's add, modify,
 * operate and delete permission flags, then ends the response.
 */
using System;
using Web.UI;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    /// <summary>
    /// 列举内容关键字
    /// </summary>
    public class Lists : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           var contentKeyword=new Web.UI.Admin.System.ContentKeyword();
            Response.Write(contentKeyword.View(IsAdd,IsModi,IsOperate,IsDel));
            Response.End();
        }
    }
}
