/*
 * For a numeric ID, writes whatever SetIsClose returns for that content keyword straight into the
 * response. Any other ID yields an empty response.
 */
using System;
using Base.Fun;
using Web.UI;


namespace VelbeVio.Admin.Sys.ContentKeywords
{
    /// <summary>
    /// 操作
    /// </summary>
    public class Operate : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");
            if (fun.pnumeric(id))
            {
                var contK = new Web.UI.Admin.System.ContentKeyword();
                Response.Write(contK.SetIsClose(id));
            }
            Response.End();
        }
    }
}
