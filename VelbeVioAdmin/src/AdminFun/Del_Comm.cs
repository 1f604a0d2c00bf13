/*
 * Handles a posted request to remove quick-bar entries. Only entries owned by the logged-in user
 * whose IDs appear in the comma-separated ID value are deleted, and the result comes back as an
 * alert.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using VelbeVio.Window;
    using Web.UI.Admin.Manager;

    /// <summary>
    /// 从快捷栏删除：ID（可多个，逗号分隔）中属于当前用户的快捷项
    /// </summary>
    public class Del_Comm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request that is not a self-referred POST gets no alert and falls through to
            // Response.End with an empty body.
            if (fun.IsSelfRefer() && fun.ispost())
            {
                if (!Users.CheckLogin())
                {
                    WindowsReturn.WindowsReturnAlert();
                }
                else
                {
                    string ids = "";
                    foreach (Web.Model.Admin.Manager.FastBar FBModel in new Web.BLL.Admin.Manager.FastBar().ReadList(Users.GetUserInfo().UserID))
                    {
                        // Both sides are wrapped in commas so only whole IDs match. With ID
                        // "3,12", entry 1 does not match ",3,12," but entry 12 does.
                        if (("," + Fetch.post("ID") + ",").Contains("," + FBModel.ID + ",")) ids += (ids.Length > 0 ? "," : "") + FBModel.ID;
                    }
                    if (ids.Length == 0)
                    {
                        WindowsReturn.WindowsReturnAlert("错误：没有选择快捷项。");
                    }
                    else
                    {
                        FastBar.Del(ids);
                        WindowsReturn.WindowsReturnAlert(true, "已从快捷栏删除。");
                    }
                }
            }
            Response.End();
        }
    }
}
