/*
 * Finds the model for the layout list page. When classid is numeric, the model ID and banner are
 * taken from the class, which replaces any posted modelID. The model type, name and action are
 * then loaded. Without a numeric model ID, the request ends with an error.
 */
using System;
using Base.Fun;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Web.BLL.Admin.Content;

namespace VelbeVio.Admin.Content.Model_Layout
{
    /// <summary>
    /// 方块布局列表类
    /// </summary>
    public class Lists : Web.UI.Permissions
    {
        protected string modelID = "";
        protected string modelName = "";
        protected string className = "";
        protected string action = "";
        protected string catetype = "0";
        protected string classid = "0";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            catetype = fun.IsZero(Fetch.getpost("type"));
            classid = fun.IsZero(Fetch.getpost("classid"));
            if (fun.pnumeric(classid))
            {
                // A type of "0" reads from Category, and any other type reads from Special. For
                // example, type=1 with classid=8 uses Special.GetSpecialBannerNoa("8") and
                // Special.GetModelId("8").
                if (catetype.Equals("0"))
                {
                    className = Web.UI.Admin.Category.GetClassBanner(classid);
                    modelID = Web.UI.Admin.Category.GetModelId(classid);
                }
                else
                {
                    className = Web.UI.Admin.Special.GetSpecialBannerNoa(classid);
                    modelID = Web.UI.Admin.Special.GetModelId(classid);
                }
            }
            if (fun.pnumeric(modelID))
            {
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                modelName = Web.UI.Admin.Content.Model.GetModelName(modelID);
                action = Fetch.getpost("action");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
