/*
 * Deletes the content models named in a comma-separated id list and shows whether it worked. The
 * response always ends, with no output when the list is rejected.
 */
using System;
using System.Web;

namespace VelbeVio.Admin.Content.Model
{
    using Web.UI;

    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string idlist = Base.Fun.Fetch.getpost("id");
            // Removing the commas and testing the rest lets only digits and commas through. For
            // example, "3,5,8" is tested as "358", and an empty list writes nothing.
            if (Base.Fun.fun.pnumeric(idlist.Replace(",", "")))
            {
                bool Result = Web.UI.Admin.Content.Model.Del(idlist);
                if (Result)
                {
                    Window.WindowsReturn.WindowsReturnAlert(true, "删除成功！");
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("删除失败！");
                }
            }
            Response.End();
        }
    }
}
