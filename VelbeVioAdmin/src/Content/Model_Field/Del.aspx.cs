/*
 * Deletes one field of a model when both id and ModelID pass fun.pnumeric. It shows a success or
 * failure alert. If either check fails, nothing is written before the response ends.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Web.Model.Admin.Content;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Plus;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 删除字段处理类
    /// </summary>
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            string ModelID = Fetch.getpost("ModelID");
            if (fun.pnumeric(ID) && fun.pnumeric(ModelID))
            {
                // The alert chosen depends only on the bool returned by Model_Field.Del.
                bool result = Web.UI.Admin.Content.Model_Field.Del(ModelID, ID);
                if (result)
                {
                    WindowsReturn.WindowsReturnAlert(true, "删除成功！");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("删除失败！");
                }
            }
            Response.End();
        }
    }
}
