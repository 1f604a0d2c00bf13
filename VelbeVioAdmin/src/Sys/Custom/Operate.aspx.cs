/*
 * Toggles an option group's closed state: a stored isclose of "1" becomes "0", and any other value
 * becomes "1". The new value is saved through SetIsClose and written as the whole response. A bad
 * id or an id mismatch gives an empty response.
 */
using System;
using Base.Fun;
using Web.BLL.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom
{
    /// <summary>
    /// 操作
    /// </summary>
    public class Operate : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.BLL.Admin.System.Custom bll = new Web.BLL.Admin.System.Custom();
                Web.Model.Admin.System.Custom model = bll.Read(id);
                if (model.id.Equals(id))
                {
                    string isclose = "1";
                    if (model.isclose.Equals("1"))
                    {
                        isclose = "0";
                    }
                    bll.SetIsClose(id, isclose);
                    Response.Write(isclose);
                }
            }
            Response.End();
        }
    }
}
