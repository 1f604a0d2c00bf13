/*
 * Handles a posted request to add a shortcut to the current user's quick bar. Only self-referred
 * POSTs are processed. The three fields are read through fun.NoCon, then login and the required
 * fields are checked, and the entry is stored under the logged-in user's ID. Every path ends the
 * response.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using VelbeVio.Window;
    using Web.UI.Admin.Manager;

    /// <summary>
    /// 添加到快捷栏：Name、Url(后台目录下的地址)、Parameter，属于当前用户
    /// </summary>
    public class Add_Comm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any other request goes straight to Response.End with an empty body.
            if (fun.IsSelfRefer() && fun.ispost())
            {
                Web.Model.Admin.Manager.FastBar FBModel = new Web.Model.Admin.Manager.FastBar();
                FBModel.Name = fun.NoCon(Fetch.post("Name"));
                FBModel.Url = fun.NoCon(Fetch.post("Url"));
                FBModel.Parameter = fun.NoCon(Fetch.post("Parameter"));
                // The fields are read before the login check, but nothing is stored unless the
                // check passes.
                if (!Users.CheckLogin())
                {
                    WindowsReturn.WindowsReturnAlert();
                }
                else if (FBModel.Name.Length == 0 || FBModel.Url.Length == 0)
                {
                    // An empty Url also lands here; "Name" is passed along with the message.
                    WindowsReturn.WindowsReturnAlert("请填写名称和地址。", "Name");
                }
                else
                {
                    // The user's ID is parsed from a string, so a non-numeric value throws here.
                    FBModel.UserID = int.Parse(Users.GetUserInfo().UserID);
                    new FastBar().Add(FBModel);
                    WindowsReturn.WindowsReturnAlert(true, "已添加到快捷栏。");
                }
            }
            // Ends the response after whichever reply was written, so the page itself never
            // renders.
            Response.End();
        }
    }
}
