/*
 * Merges one category into another, for super administrators only. On a save post with two numeric
 * IDs it writes the result of Category.Merge and then runs the category hook file for the merge.
 * Anyone else gets a permission alert.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 栏目合并
    /// </summary>
    public partial class Modi_Merge : Permissions
    {
        #region 变量
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (SuperAdmin)
            {
                string action = Fetch.getpost("action");
                // Without action "save" the page renders normally and nothing is merged.
                if (action.Equals("save"))
                {
                    string YClassid = Fetch.post("YClassid");
                    string MClassid = Fetch.post("MClassid");

                    if (fun.pnumeric(YClassid) && fun.pnumeric(MClassid))
                    {
                        Web.UI.Admin.Category BllCategory = new Web.UI.Admin.Category();
                        // The inherited permission flags are passed to Merge as they are, and its
                        // return text becomes the response body.
                        Response.Write(BllCategory.Merge(YClassid, MClassid, IsAdd, IsModi, IsDel, IsOperate, IsOrder));
                        string filename = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                        if (filename.Length > 0)
                        {
                            // The hook runs only when a file name is configured for "Category". It
                            // receives action "merge" and YClassid as ClassID.
                            Web.UI.Admin.Content.Model.RunFileName(filename + "?action=merge&Type=0&ClassID=" + YClassid);
                        }
                        Response.End();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                Response.End();
            }
        }
        #endregion
    }
}
