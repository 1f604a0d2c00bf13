/*
 * Edits an existing block layout chosen by layoutid. The layout is read through ReadID and used
 * only when the ID it carries equals the requested one. With action=save, the record as read here
 * is passed to SaveLayout. Otherwise the class view and the ReadLayout editor are written from the
 * stored model, type, class, category type and ID. Every path ends the response.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Web.BLL.Admin.Content;

namespace VelbeVio.Admin.Content.Model_Layout
{
    /// <summary>
    /// 修改布局类
    /// </summary>
    public class Modi : Web.UI.Permissions
    {
        protected string action = "";
        protected string layoutid = "0";
        protected Web.Model.Admin.Content.Model_Layout mlModel = new Web.Model.Admin.Content.Model_Layout();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            layoutid = Fetch.getpost("layoutid");
            if (fun.pnumeric(layoutid))
            {
                mlModel = new Web.BLL.Admin.Content.Model_Layout().ReadID(layoutid);
                if (mlModel.ID.Equals(layoutid))
                {
                    if (action.Equals("save"))
                    {
                        // layoutid is overwritten with SaveLayout's result. "-1" reports a clash,
                        // while the grid reload on success uses mlModel.ID.
                        layoutid = Web.UI.Admin.Content.Model_Layout.SaveLayout(mlModel);
                        if (layoutid == "-1")
                        {
                            WindowsReturn.WindowsReturnAlert("存在此范围的布局设置。");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, "成功：布局设置成功。");
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flexLayout", mlModel.ID, true));
                        }
                    }
                    else
                    {
                        // ReadLayout gets the layout's own ID as its last argument, while Add
                        // passes "0".
                        Response.Write("<div class=\"Rtop\" style=\"margin:0px;padding:0px;\" id=\"TabListLayout\">");
                        Response.Write(Web.UI.Admin.Content.Model_Field_Class.ReadClassViewString(mlModel));
                        Response.Write("</div>");
                        Response.Write("<div style=\"padding:10px;-moz-user-select: none;text-align:left;\" id=\"DiagDivArray\">");
                        Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout(mlModel.ModelID, mlModel.Type, false, mlModel.ClassID, mlModel.CateType, "", mlModel.ID));
                        Response.Write("</div>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
