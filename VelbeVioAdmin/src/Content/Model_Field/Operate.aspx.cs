/*
 * Switches one of three settings on a field of a model, chosen by action: isdisable, baseinfo or
 * list. It reports the bool result as a success or failure alert.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 自定义字段操作类
    /// </summary>
    public class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("id");
            string ModelID = Fetch.getpost("ModelID");
            string action = Fetch.getpost("action");
            bool result = false;
            if (fun.pnumeric(ID) && fun.pnumeric(ModelID))
            {
                // An unknown action leaves result false, so it is reported as a failure. If the
                // IDs fail the check, nothing is written and the response is not ended here.
                switch (action)
                {
                    case "isdisable":
                        result = Web.UI.Admin.Content.Model_Field.SetIsDisable(ModelID, ID);
                        break;
                    case "baseinfo":
                        result = Web.UI.Admin.Content.Model_Field.SetBaseInfo(ModelID, ID);
                        break;
                    case "list":
                        result = Web.UI.Admin.Content.Model_Field.SetIsList(ModelID, ID);
                        break;
                }
                if (result)
                {
                    WindowsReturn.WindowsReturnAlert(true, "设置成功！");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("设置失败！");
                }
                Response.End();
            }
        }
    }
}
