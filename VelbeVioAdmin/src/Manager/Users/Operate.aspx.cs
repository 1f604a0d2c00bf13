/*
 * Toggles a user's lock state over AJAX. For a numeric posted UserID it writes back SetLock's
 * non-empty result, alerts when the result is empty, and ends the response in every case.
 */
using System;

using Base.Page;
using Base.Fun;

using VelbeVio.Window;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Manager.Users
{
    public class Operate : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string Id = Fetch.post("UserID");
            if (fun.pnumeric(Id))
            {
                Web.UI.Admin.Manager.Users u = new Web.UI.Admin.Manager.Users();
                string islock = u.SetLock(Id);
                if (islock.Length > 0)
                {
                    Response.Write(islock);
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：修改锁定状态失败。");
                }
            }
            Response.End();
        }

    }
}
