/*
 * Adds a block layout for a model, with its type taken from the posted Type cast to TypeLayout.
 * With action=save, it saves a new Model_Layout with ID "0". It then either reports that a layout
 * for this range exists or reloads the flexLayout grid at the returned ID. Otherwise it writes two
 * divs: the class view for the type, and the layout editor from ReadLayout. The response always
 * ends at the bottom.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;

namespace VelbeVio.Admin.Content.Model_Layout
{
    /// <summary>
    /// 方块布局类
    /// </summary>
    public class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string ModelID = "";
        protected string catetype = "";
        protected string classid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ModelID = Fetch.getpost("ModelID");
            catetype = fun.IsZero(Fetch.getpost("catetype"));
            classid = fun.IsZero(Fetch.getpost("classid"));
            // Type is parsed before the ModelID check, so int.Parse also runs for requests that
            // end with the parameter error.
            Web.Model.Admin.Content.Model_Layout.TypeLayout modeltype = (Web.Model.Admin.Content.Model_Layout.TypeLayout)(int.Parse(fun.IsZero(Fetch.getpost("Type"))));
            if (fun.pnumeric(ModelID))
            {
                if (action.Equals("save"))
                {
                    string result = Web.UI.Admin.Content.Model_Layout.SaveLayout(new Web.Model.Admin.Content.Model_Layout("0", ModelID, modeltype));
                    // SaveLayout signals a clash with "-1", and any other return value is used as
                    // the new layout's ID.
                    if (result == "-1")
                    {
                        WindowsReturn.WindowsReturnAlert("存在此范围的布局设置。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(true, "成功：布局设置成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flexLayout", result, true));
                    }
                }
                else
                {
                    Response.Write("<div class=\"Rtop\" style=\"margin:0px;padding:0px;\" id=\"TabListLayout\">");
                    Response.Write(Web.UI.Admin.Content.Model_Field_Class.ReadClassViewString(new Web.Model.Admin.Content.Model_Layout(modeltype)));
                    Response.Write("</div>");
                    Response.Write("<div style=\"padding:10px;-moz-user-select: none;text-align:left;\" id=\"DiagDivArray\">");
                    Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout(ModelID, modeltype, false, classid, catetype, "", "0"));
                    Response.Write("</div>");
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
